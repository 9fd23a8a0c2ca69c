using Proteus;

namespace BRAVEBEX.Proteus.Plugin
{
    /// <summary>
    /// Application plug-ins (the tools) get the main form of their workspace through Initialize.
    /// </summary>
    public interface IProteusApplicationPlugin : IProteusPlugin
    {
        void Initialize(MainForm pMainForm);
    }
}
