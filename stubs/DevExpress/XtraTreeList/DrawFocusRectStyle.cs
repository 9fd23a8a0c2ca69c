// Stand-in for DevExpress DrawFocusRectStyle: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
}
