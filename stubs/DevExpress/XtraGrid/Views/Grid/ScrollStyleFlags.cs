// Stand-in for DevExpress ScrollStyleFlags: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum ScrollStyleFlags { None = 0, LiveHorzScroll = 1, LiveVertScroll = 2, Default = 3 }
}
