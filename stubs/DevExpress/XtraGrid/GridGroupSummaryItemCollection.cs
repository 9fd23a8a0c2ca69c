// Stand-in for DevExpress GridGroupSummaryItemCollection: only the members this code calls.
using System.Collections.ObjectModel;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridGroupSummaryItemCollection : Collection<GridSummaryItem>
    {
        public GridGroupSummaryItem Add(SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat) { var i = new GridGroupSummaryItem(summaryType, fieldName, showInColumn, displayFormat); Add(i); return i; }
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) Add(i); }
        /// <summary>
        /// Both do nothing here; in DevExpress they batch change notifications.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
