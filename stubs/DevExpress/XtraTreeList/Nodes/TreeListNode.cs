// Stand-in for DevExpress TreeListNode: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    // A node over a data record (bound list) or over its own values (AppendNode).
    public class TreeListNode
    {
        internal readonly TreeNode view = new TreeNode();
        internal object record;
        internal object[] values;
        CheckState checkState;
        bool expanded;
        internal TreeListNode(TreeList treeList, int id, TreeListNode parent)
        {
            TreeList = treeList; Id = id; ParentNode = parent;
            Nodes = new TreeListNodes(treeList, this);
            view.Tag = this;
        }
        public TreeList TreeList { get; }
        public int Id { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNodes Nodes { get; }
        public object Tag { get; set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool HasChildren => Nodes.Count > 0;
        public TreeListNode FirstNode => Nodes.FirstNode;
        public TreeListNode NextNode { get { var s = ParentNode?.Nodes ?? TreeList.Nodes; int i = s.IndexOf(this); return i >= 0 && i < s.Count - 1 ? s[i + 1] : null; } }
        public bool Expanded { get => expanded; set { expanded = value; TreeList.SyncNode(this); } }
        /// <summary>
        /// Setting false does nothing here, and setting true only focuses the node; in DevExpress
        /// this property adds the node to the selection or removes it.
        /// </summary>
        public bool Selected { get => TreeList.FocusedNode == this; set { if (value) TreeList.FocusedNode = this; } }
        public CheckState CheckState { get => checkState; set { checkState = value; TreeList.SyncNode(this); } }
        public bool Checked { get => checkState == CheckState.Checked; set => CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        public object this[object column] { get => GetValue(column); set => SetValue(column, value); }
        public object GetValue(object column) => TreeList.GetNodeValue(this, column);
        public void SetValue(object column, object value) => TreeList.SetNodeValue(this, column, value);
        /// <summary>
        /// Plain ToString of the value, without the column's format or editor that DevExpress
        /// applies.
        /// </summary>
        public string GetDisplayText(object column) { var v = GetValue(column); return v == null || v == System.DBNull.Value ? "" : v.ToString(); }
        internal void SetExpandedFromView(bool value) => expanded = value;
        internal void SetCheckStateFromView(CheckState value) => checkState = value;
    }
}
