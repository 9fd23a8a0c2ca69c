// Stand-in for DevExpress FixedStyle: only the members this code calls.
namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
}
