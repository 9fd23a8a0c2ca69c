// Stand-in for DevExpress PageHeaderBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class PageHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.PageHeader;
    }
}
