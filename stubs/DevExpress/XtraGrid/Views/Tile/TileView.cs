// Stand-in for DevExpress TileView: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Tile
{
    public class TileView : ColumnView
    {
        public TileView() { }
        public TileView(GridControl ownerGrid) : base(ownerGrid) { }
        public TileViewAppearances Appearance { get; } = new TileViewAppearances();
        public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();
        public TileViewColumns ColumnSet { get; } = new TileViewColumns();
        public TileViewItemElementCollection TileTemplate { get; } = new TileViewItemElementCollection();
        public ContextItemCollection ContextButtons { get; } = new ContextItemCollection();
        public ContextItemCollectionOptions ContextButtonOptions { get; } = new ContextItemCollectionOptions();
        public object Images { get; set; }
        protected override BaseHitInfo CalcHitInfoCore(Point pt)
        {
            var hi = new TileViewHitInfo { HitPoint = pt, View = this };
            var ht = GridControl?.HitTest(pt);
            if (ht != null && ht.RowIndex >= 0) { hi.RowHandle = GetVisibleRowHandle(ht.RowIndex); hi.InItem = true; }
            return hi;
        }
        public new TileViewHitInfo CalcHitInfo(Point pt) => (TileViewHitInfo)CalcHitInfoCore(pt);
        /// <summary>
        /// Nothing in this stub raises these events, while the real TileView raises them when tiles
        /// are clicked, drawn or their context buttons are shown or clicked.
        /// </summary>
        public event TileViewItemClickEventHandler ItemClick, ItemDoubleClick, ItemRightClick;
        public event TileViewItemCustomizeEventHandler ItemCustomize;
        public event TileViewContextButtonCustomizeEventHandler ContextButtonCustomize;
        public event ContextItemClickEventHandler ContextButtonClick;
    }
}
