// Stand-in for DevExpress DetailBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class DetailBand : Band
    {
        public override BandKind BandKind => BandKind.Detail;
    }
}
