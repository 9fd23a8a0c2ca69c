namespace Proteus.Tools
{
    /// <summary>Where a filter change came from.</summary>
    public enum FilterSource { Undefined, ProtesTool }
}
