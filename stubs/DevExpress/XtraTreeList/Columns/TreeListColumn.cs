// Stand-in for DevExpress TreeListColumn: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        int visibleIndex = -1;
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex => TreeList == null ? -1 : TreeList.Columns.IndexOf(this);
        public int VisibleIndex { get => visibleIndex; set { visibleIndex = value; TreeList?.RefreshView(); } }
        public bool Visible { get => visibleIndex >= 0; set { if (value != Visible) VisibleIndex = value ? (TreeList?.VisibleColumns.Count ?? 0) : -1; } }
    }
}
