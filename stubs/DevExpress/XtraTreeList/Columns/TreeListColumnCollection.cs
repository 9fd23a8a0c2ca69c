// Stand-in for DevExpress TreeListColumnCollection: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        readonly TreeList owner;
        public TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) { foreach (var c in this) if (c.FieldName == fieldName) return c; return null; }
        public new TreeListColumn Add(TreeListColumn column) { base.Add(column); return column; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        protected override void InsertItem(int index, TreeListColumn item) { item.TreeList = owner; base.InsertItem(index, item); owner.RefreshView(); }
        protected override void RemoveItem(int index) { this[index].TreeList = null; base.RemoveItem(index); owner.RefreshView(); }
    }
}
