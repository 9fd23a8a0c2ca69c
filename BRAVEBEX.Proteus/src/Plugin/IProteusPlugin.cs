namespace BRAVEBEX.Proteus.Plugin
{
    /// <summary>
    /// Marks a plugin class that the repository creates an instance of (see Configuration.Plugin.Instance).
    /// </summary>
    public interface IProteusPlugin
    {
    }
}
