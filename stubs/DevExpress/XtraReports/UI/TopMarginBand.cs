// Stand-in for DevExpress TopMarginBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class TopMarginBand : Band
    {
        public override BandKind BandKind => BandKind.TopMargin;
    }
}
