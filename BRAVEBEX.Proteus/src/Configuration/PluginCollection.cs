using System.ComponentModel;

namespace BRAVEBEX.Proteus.Configuration
{
    /// <summary>
    /// A collection of Proteus Plugins implemented as a BindingList to support direct editing in a PropertyGrid
    /// </summary>
    public class PluginCollection : BindingList<Plugin>
    {
    }
}
