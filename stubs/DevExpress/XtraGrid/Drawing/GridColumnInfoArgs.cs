// Stand-in for DevExpress GridColumnInfoArgs: only the members this code calls.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : ObjectInfoArgs
    {
        public GridColumnInfoArgs(GridColumn column) { Column = column; Caption = column?.GetTextCaption() ?? ""; }
        public GridColumn Column { get; }
        public string Caption { get; set; }
    }
}
