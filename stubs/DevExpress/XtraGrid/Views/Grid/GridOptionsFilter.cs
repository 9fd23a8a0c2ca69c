// Stand-in for DevExpress GridOptionsFilter: only the members this code calls.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool UseNewCustomFilterDialog { get; set; }
        public int ColumnFilterPopupRowCount { get; set; } = 20;
        public bool ShowAllTableValuesInFilterPopup { get; set; }
        public bool AllowFilterIncrementalSearch { get; set; }
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
        /// <summary>
        /// An int here, where DevExpress types this property as the FilterEditorViewMode enum.
        /// </summary>
        public int DefaultFilterEditorView { get; set; }
        public int MRUFilterListCount { get; set; } = 10;
    }
}
