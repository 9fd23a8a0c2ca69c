/*
 * Histogram refresh modes, numbered from 1 to 4, so the default value 0 is unnamed.
 */
namespace BRAVEBEX.Proteus.Configuration.Layout
{
    public enum HistogramRefreshType
    {
        Manual = 1,
        AutoZoom,
        WorkSchedule,
        EntireProject
    }
}
