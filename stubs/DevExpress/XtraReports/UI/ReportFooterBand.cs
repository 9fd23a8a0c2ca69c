// Stand-in for DevExpress ReportFooterBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class ReportFooterBand : Band
    {
        public override BandKind BandKind => BandKind.ReportFooter;
    }
}
