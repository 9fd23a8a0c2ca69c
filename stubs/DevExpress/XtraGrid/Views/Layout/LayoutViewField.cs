// Stand-in for DevExpress LayoutViewField: only the members this code calls.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewField
    {
        public string Name { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Text { get; set; } = "";
        public GridColumn Column { get; set; }
    }
}
