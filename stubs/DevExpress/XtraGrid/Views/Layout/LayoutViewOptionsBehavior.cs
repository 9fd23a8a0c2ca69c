// Stand-in for DevExpress LayoutViewOptionsBehavior: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowAddRows { get; set; }
        public bool AllowDeleteRows { get; set; }
    }
}
