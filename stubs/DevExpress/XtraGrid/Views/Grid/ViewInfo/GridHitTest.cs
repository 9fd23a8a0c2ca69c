// Stand-in for DevExpress GridHitTest: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnFilterButton, ColumnPanel, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, RowDetail, RowDetailIndicator, EmptyRow, GroupPanel, GroupPanelColumn, Footer, CellButton, CustomizationForm, FilterPanel, VScrollBar, HScrollBar, MasterTabPageHeader, RowFooter, ViewCaption }
}
