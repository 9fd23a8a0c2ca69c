// Stand-in for DevExpress CellValueChangedEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(Columns.TreeListColumn column, Nodes.TreeListNode node, object value) : base(node) { Column = column; Value = value; }
        public Columns.TreeListColumn Column { get; }
        public object Value { get; }
    }
}
