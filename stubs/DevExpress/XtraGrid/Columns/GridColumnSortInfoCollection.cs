// Stand-in for DevExpress GridColumnSortInfoCollection: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        readonly ColumnView view;
        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public GridColumnSortInfo this[GridColumn column] => this.FirstOrDefault(s => s.Column == column);
        public void AddRange(GridColumnSortInfo[] sortInfos) { foreach (var s in sortInfos) Add(s); }
        /// <summary>
        /// This stub has the view re-sort after the clear and again after each added item, rather
        /// than once as in DevExpress.
        /// </summary>
        public void ClearAndAddRange(GridColumnSortInfo[] sortInfos) { Clear(); AddRange(sortInfos); }
        internal void SetColumnSort(GridColumn column, ColumnSortOrder order, int index)
        {
            var s = this[column];
            if (s != null) Items.Remove(s);
            if (order != ColumnSortOrder.None) Items.Insert(index < 0 || index > Count ? Count : index, new GridColumnSortInfo(column, order));
            view?.SortChanged();
        }
        protected override void InsertItem(int index, GridColumnSortInfo item)
        {
            var old = this[item.Column];
            if (old != null) { int i = IndexOf(old); Items.RemoveAt(i); if (i < index) index--; }
            base.InsertItem(index, item); view?.SortChanged();
        }
        protected override void RemoveItem(int index) { base.RemoveItem(index); view?.SortChanged(); }
        protected override void ClearItems() { base.ClearItems(); view?.SortChanged(); }
    }
}
