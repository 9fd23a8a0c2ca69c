// Stand-in for DevExpress DetailReportBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class DetailReportBand : XtraReportBase
    {
        public override BandKind BandKind => BandKind.DetailReport;
        public int Level { get; set; }
    }
}
