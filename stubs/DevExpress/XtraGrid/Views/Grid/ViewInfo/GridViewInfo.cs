// Stand-in for DevExpress GridViewInfo: only the members this code calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    // Row places as the on-screen table lays them out: group panel, header, then rows of the view's row height.
    public class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view) { }
        public new GridView View => (GridView)base.View;
        public virtual ScrollBarPresence HScrollBarPresence => ScrollBarPresence.Calculate;
        public virtual ScrollBarPresence VScrollBarPresence => ScrollBarPresence.Calculate;
        // Data rows start below the group panel and column headers and, when shown, the auto filter row (which RowsInfo lists first).
        int HeaderBottom => (View.Display != null && View.OptionsView.ShowGroupPanel ? View.GridControl.GroupPanel.Height : 0)
            + (View.ColumnPanelRowHeight > 0 ? View.ColumnPanelRowHeight : View.Display?.ColumnHeadersHeight ?? 23);
        internal int RowsTop => HeaderBottom + (View.OptionsView.ShowAutoFilterRow ? View.EffectiveRowHeight : 0);
        int IndicatorWidth => View.IndicatorWidth > 0 ? View.IndicatorWidth : View.Display?.RowHeadersWidth ?? 24;
        public List<GridRowInfo> RowsInfo
        {
            get
            {
                var rows = new List<GridRowInfo>();
                if (View?.GridControl == null) return rows;
                int h = View.EffectiveRowHeight, height = Math.Max(View.GridControl.ClientSize.Height, RowsTop + h), width = View.GridControl.ClientSize.Width;
                if (View.OptionsView.ShowAutoFilterRow) rows.Add(new GridRowInfo { RowHandle = GridControl.AutoFilterRowHandle, VisibleIndex = -1, Bounds = new Rectangle(0, HeaderBottom, width, h), DataBounds = new Rectangle(IndicatorWidth, HeaderBottom, Math.Max(0, width - IndicatorWidth), h) });
                for (int vi = View.TopVisibleIndex, y = RowsTop; vi < View.RowCount && y < height; vi++, y += h)
                    rows.Add(new GridRowInfo { RowHandle = View.GetVisibleRowHandle(vi), VisibleIndex = vi, Bounds = new Rectangle(0, y, width, h), DataBounds = new Rectangle(IndicatorWidth, y, Math.Max(0, width - IndicatorWidth), h) });
                return rows;
            }
        }
        public GridRowInfo GetGridRowInfo(int rowHandle) => RowsInfo.FirstOrDefault(r => r.RowHandle == rowHandle);
    }
}
