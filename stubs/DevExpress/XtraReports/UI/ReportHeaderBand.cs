// Stand-in for DevExpress ReportHeaderBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class ReportHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.ReportHeader;
    }
}
