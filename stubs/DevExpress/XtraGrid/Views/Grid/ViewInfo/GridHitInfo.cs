// Stand-in for DevExpress GridHitInfo: only the members this code calls.
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo : BaseHitInfo
    {
        public GridColumn Column { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridHitTest HitTest { get; set; }
        public bool InRow => HitTest == GridHitTest.Row || InRowCell || HitTest == GridHitTest.RowIndicator;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InDataRow => InRow && RowHandle >= 0;
        /// <summary>
        /// Any negative handle counts here, so auto filter and new item row hits read as group
        /// rows, unlike DevExpress.
        /// </summary>
        public bool InGroupRow => InRow && RowHandle < 0;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => InColumn || HitTest == GridHitTest.ColumnPanel;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn;
        public bool InFilterPanel => HitTest == GridHitTest.FilterPanel;
        public bool InFooter => HitTest == GridHitTest.Footer;
    }
}
