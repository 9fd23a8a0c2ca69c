// Stand-in for DevExpress GroupFooterBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class GroupFooterBand : Band
    {
        public override BandKind BandKind => BandKind.GroupFooter;
    }
}
