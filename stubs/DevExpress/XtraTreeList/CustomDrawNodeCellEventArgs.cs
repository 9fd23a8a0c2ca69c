// Stand-in for DevExpress CustomDrawNodeCellEventArgs: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public class CustomDrawNodeCellEventArgs : System.EventArgs
    {
        public DevExpress.Utils.AppearanceObject Appearance { get; set; } = new DevExpress.Utils.AppearanceObject();
        public string CellText { get; set; }
        public Columns.TreeListColumn Column { get; set; }
        public Nodes.TreeListNode Node { get; set; }
    }
}
