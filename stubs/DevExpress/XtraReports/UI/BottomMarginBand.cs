// Stand-in for DevExpress BottomMarginBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class BottomMarginBand : Band
    {
        public override BandKind BandKind => BandKind.BottomMargin;
    }
}
