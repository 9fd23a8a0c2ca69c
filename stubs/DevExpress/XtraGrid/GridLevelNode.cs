// Stand-in for DevExpress GridLevelNode: only the members this code calls.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public GridLevelNode() { Nodes = new GridLevelNodeCollection(this); }
        public string RelationName { get; set; } = "";
        public BaseView LevelTemplate { get; set; }
        public GridLevelNodeCollection Nodes { get; }
        public GridLevelNode Parent { get; internal set; }
        public bool IsRootLevel => Parent == null;
        public bool HasChildren => Nodes.Count > 0;
    }
}
