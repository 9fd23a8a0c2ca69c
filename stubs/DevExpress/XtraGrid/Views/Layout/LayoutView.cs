// Stand-in for DevExpress LayoutView: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

namespace DevExpress.XtraGrid.Views.Layout
{
    // Cards over the same rows as a grid: every row is one card.
    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public LayoutView(GridControl ownerGrid) : base(ownerGrid) { }
        public LayoutViewCard TemplateCard { get; set; }
        public string CardCaptionFormat { get; set; } = "";
        public List<LayoutViewField> HiddenItems { get; } = new List<LayoutViewField>();
        public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();
        public LayoutViewOptionsCustomization OptionsCustomization { get; } = new LayoutViewOptionsCustomization();
        public LayoutViewOptionsBehavior OptionsBehavior { get; } = new LayoutViewOptionsBehavior();
        /// <summary>
        /// Any valid row handle counts as visible here, whereas DevExpress reports whether the card
        /// is currently displayed.
        /// </summary>
        public bool IsCardVisible(int rowHandle) => IsValidRowHandle(rowHandle);
        protected override BaseHitInfo CalcHitInfoCore(Point pt)
        {
            var hi = new LayoutViewHitInfo { HitPoint = pt, View = this };
            var ht = GridControl?.HitTest(pt);
            if (ht != null && ht.RowIndex >= 0) { hi.RowHandle = GetVisibleRowHandle(ht.RowIndex); hi.InCard = true; }
            return hi;
        }
        public event LayoutViewCustomCardLayoutEventHandler CustomCardLayout;
        public event EventHandler Layout;
    }
}
