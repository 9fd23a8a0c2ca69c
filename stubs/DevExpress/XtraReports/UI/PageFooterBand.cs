// Stand-in for DevExpress PageFooterBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class PageFooterBand : Band
    {
        public override BandKind BandKind => BandKind.PageFooter;
    }
}
