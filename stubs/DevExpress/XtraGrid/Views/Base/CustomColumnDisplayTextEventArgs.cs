// Stand-in for DevExpress CustomColumnDisplayTextEventArgs: only the members this code calls.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class CustomColumnDisplayTextEventArgs : System.EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText, int listSourceRowIndex, int groupRowHandle) { Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = listSourceRowIndex; GroupRowHandle = groupRowHandle; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; }
        public int GroupRowHandle { get; }
        public bool IsForGroupRow => GroupRowHandle < 0;
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
}
