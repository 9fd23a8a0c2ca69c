using DevExpress.XtraReports.UI;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// The subreport control the designer's toolbox offers in place of XRSubreport.
    /// </summary>
    public class PSSubreportEx : XRSubreport
    {
    }
}
