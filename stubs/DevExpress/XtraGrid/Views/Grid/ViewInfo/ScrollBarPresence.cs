// Stand-in for DevExpress ScrollBarPresence: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum ScrollBarPresence { Calculate, Visible, Hidden }
}
