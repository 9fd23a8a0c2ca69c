// Stand-in for DevExpress GridColumnCollection: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : Collection<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public ColumnView View => view;
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn ColumnByName(string columnName) => this.FirstOrDefault(c => c.Name == columnName);
        /// <summary>
        /// Here AddField also makes the column visible at the last position, unlike DevExpress,
        /// where AddField adds a hidden column and only AddVisible shows it.
        /// </summary>
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName, Name = "col" + fieldName }; Add(c); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName) => AddField(fieldName);
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddField(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }

        // Places the column at the given visible position (int.MaxValue: last; negative: hidden) and renumbers.
        internal void MoveVisible(GridColumn column, int index)
        {
            var order = this.Where(c => c.VisibleIndex >= 0 && c != column).OrderBy(c => c.VisibleIndex).ToList();
            if (index >= 0) order.Insert(index > order.Count ? order.Count : index, column);
            else column.SetVisibleIndexCore(-1);
            for (int i = 0; i < order.Count; i++) order[i].SetVisibleIndexCore(i);
        }
        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            item.View = view;
            int vi = item.VisibleIndex;
            item.SetVisibleIndexCore(-1);
            if (vi >= 0) MoveVisible(item, vi);
            if (item.PendingSortOrder != ColumnSortOrder.None) view.SortInfo.SetColumnSort(item, item.PendingSortOrder, -1);
            view.ColumnsChanged();
        }
        protected override void RemoveItem(int index)
        {
            var c = this[index];
            c.VisibleIndex = -1;
            view.SortInfo.SetColumnSort(c, ColumnSortOrder.None, -1);
            base.RemoveItem(index);
            c.View = null;
            view.ColumnsChanged();
        }
        protected override void ClearItems()
        {
            foreach (var c in this) c.View = null;
            base.ClearItems();
            view.SortInfo.Clear();
            view.ColumnsChanged();
        }
    }
}
