// Stand-in for DevExpress GridOptionsHint: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsHint
    {
        public bool ShowColumnHeaderHints { get; set; } = true;
        public bool ShowCellHints { get; set; } = true;
        public bool ShowFooterHints { get; set; } = true;
    }
}
