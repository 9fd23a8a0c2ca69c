// Stand-in for DevExpress GridOptionsView: only the members this code calls.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        readonly GridView view; bool showFooter, columnAutoWidth = true;
        public GridOptionsView() { }
        internal GridOptionsView(GridView view) => this.view = view;
        // The footer and auto width show at once on the view's grid.
        void Changed() => view?.GridControl?.RefreshDisplay();
        /// <summary>
        /// Unlike DevExpress, where changing any view option updates the grid, setting this or the
        /// other plain properties here repaints nothing; only ShowFooter and ColumnAutoWidth call
        /// Changed.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowFooter { get => showFooter; set { showFooter = value; Changed(); } }
        public bool ShowAutoFilterRow { get; set; }
        public bool ColumnAutoWidth { get => columnAutoWidth; set { columnAutoWidth = value; Changed(); } }
        public bool RowAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowPreview { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
        public int GroupDrawMode { get; set; }
        public int AnimationType { get; set; }
        public bool ShowChildrenInGroupPanel { get; set; }
    }
}
