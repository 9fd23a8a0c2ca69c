// Stand-in for DevExpress GroupHeaderBand: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class GroupHeaderBand : Band
    {
        public override BandKind BandKind => BandKind.GroupHeader;
    }
}
