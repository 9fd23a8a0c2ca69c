using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Security
{
    /// <summary>
    /// Licensed features as single bits, with preset bundles built by OR-ing them together.
    /// </summary>
    public enum ProteusLicense
    {
        None                    = 0,
        GanttChart              = 1,
        Histogram               = 2,
        PivotTable              = 4,
        UpdateData              = 8,
        WatchdogAlerts          = 16,
        ReportWizard            = 32,
        ShadowData              = 512,
        DataPublication         = 1024,
        Completion              = 2048,
        /// <summary>
        /// 512|2|4 gives 518. Professional adds 8 and 16 to give 542, and Enterprise sums to 3646.
        /// GanttChart (1) is in none of these bundles.
        /// </summary>
        BasicLicense            = ShadowData | Histogram | PivotTable,
        ProfessionalLicense     = ShadowData | Histogram | PivotTable | UpdateData | WatchdogAlerts,
        EnterpriseLicense       = Completion | DataPublication | ShadowData | ReportWizard | WatchdogAlerts | UpdateData | PivotTable | Histogram
    }
}
