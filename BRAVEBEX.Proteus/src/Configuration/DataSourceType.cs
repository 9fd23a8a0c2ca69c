/*
 * Names four kinds of data source; MainData, as the first member, is the default value.
 */
using System.Linq;

namespace BRAVEBEX.Proteus.Configuration
{
    public enum DataSourceType
    {
        MainData,
        PrePeriodized,
        Union,
        Lookup
    }
}
