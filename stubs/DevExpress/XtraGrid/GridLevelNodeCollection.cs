// Stand-in for DevExpress GridLevelNodeCollection: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridLevelNodeCollection : Collection<GridLevelNode>
    {
        readonly GridLevelNode owner;
        public GridLevelNodeCollection(GridLevelNode owner) { this.owner = owner; }
        public GridLevelNode this[string relationName] => this.FirstOrDefault(n => n.RelationName == relationName);
        public GridLevelNode Add(string relationName, BaseView template) { var n = new GridLevelNode { RelationName = relationName, LevelTemplate = template }; Add(n); return n; }
        public void AddRange(GridLevelNode[] nodes) { foreach (var n in nodes) Add(n); }
        protected override void InsertItem(int index, GridLevelNode item) { item.Parent = owner; base.InsertItem(index, item); }
    }
}
