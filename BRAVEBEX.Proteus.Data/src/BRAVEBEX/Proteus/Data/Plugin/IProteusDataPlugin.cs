/*
 * Extends the plugin contract with an Initialize call taking the main data set.
 */
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Plugin;

namespace BRAVEBEX.Proteus.Data.Plugin
{
    public interface IProteusDataPlugin : IProteusPlugin
    {
        void Initialize(MainDataSet pMainDataSet);
    }
}
