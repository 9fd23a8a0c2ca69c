// Stand-in for DevExpress BaseView: only the members this code calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        GridControl grid; object dataSource; bool hasOwnSource;
        protected int updateCount;

        [Browsable(false)]
        public GridControl GridControl
        {
            get => grid;
            set
            {
                if (grid == value) return;
                grid = value;
                if (value != null && !value.ViewCollection.Contains(this)) value.ViewCollection.Add(this);
                DataSourceChangedCore();
            }
        }
        // A detail view gets its own rows; other views show the grid's data source.
        public object DataSource { get => hasOwnSource ? dataSource : grid?.DataSource; set { dataSource = value; hasOwnSource = true; DataSourceChangedCore(); } }
        internal string DataMember => hasOwnSource ? "" : grid?.DataMember ?? "";
        internal virtual void DataSourceChangedCore() { }

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public virtual string ViewCaption { get; set; } = "";
        protected virtual string ViewName => GetType().Name;
        public string BaseInfoName => ViewName;
        public bool IsVisible => grid != null && grid.Visible;
        public virtual bool IsDefaultState => true;
        public bool IsLoading { get; private set; }
        /// <summary>
        /// This stub always returns null, unlike DevExpress, which returns the view's ViewInfo
        /// object with its computed layout.
        /// </summary>
        public virtual BaseViewInfo GetViewInfo() => null;
        // Used by view constructors: no data is read before the view is complete.
        protected void SetGridControlCore(GridControl value) => grid = value;

        public void BeginInit() => IsLoading = true;
        public void EndInit() => IsLoading = false;
        public virtual void BeginUpdate() => updateCount++;
        public virtual void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) LayoutChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void BeginDataUpdate() => BeginUpdate();
        public virtual void EndDataUpdate() { RefreshData(); EndUpdate(); }
        public virtual void BeginSelection() { }
        public virtual void EndSelection() { }
        public virtual void LayoutChanged() { }
        public virtual void RefreshData() { }
        public virtual void PopulateColumns() { }
        public virtual object GetRow(int rowHandle) => null;
        public virtual int RowCount => 0;
        public virtual void Invalidate() { }
        public void Focus() => grid?.Focus();
        public BaseHitInfo CalcHitInfo(Point pt) => CalcHitInfoCore(pt);
        public BaseHitInfo CalcHitInfo(int x, int y) => CalcHitInfoCore(new Point(x, y));
        protected virtual BaseHitInfo CalcHitInfoCore(Point pt) => new BaseHitInfo { HitPoint = pt, View = this };

        public void SaveLayoutToStream(Stream stream) => SaveLayoutToStream(stream, null);
        public virtual void SaveLayoutToStream(Stream stream, OptionsLayoutBase options) { }
        public void RestoreLayoutFromStream(Stream stream) => RestoreLayoutFromStream(stream, null);
        public virtual void RestoreLayoutFromStream(Stream stream, OptionsLayoutBase options) { }
        public void SaveLayoutToXml(string xmlFile) => SaveLayoutToXml(xmlFile, null);
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options) { using (var s = File.Create(xmlFile)) SaveLayoutToStream(s, options); }
        public void RestoreLayoutFromXml(string xmlFile) => RestoreLayoutFromXml(xmlFile, null);
        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options) { using (var s = File.OpenRead(xmlFile)) RestoreLayoutFromStream(s, options); }
        /// <summary>
        /// This does nothing in this stub, unlike DevExpress, which writes the view's layout under
        /// the given registry path.
        /// </summary>
        public void SaveLayoutToRegistry(string path) { }
        /// <summary>
        /// This does nothing in this stub, unlike DevExpress, which reads and applies a layout
        /// saved under that registry path.
        /// </summary>
        public void RestoreLayoutFromRegistry(string path) { }

        public event EventHandler Click, DoubleClick, GotFocus, LostFocus;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler Layout;
        internal void OnMouse(int kind, MouseEventArgs e) => (kind == 0 ? MouseDown : kind == 1 ? MouseUp : MouseMove)?.Invoke(this, e);
        internal void OnClick(EventArgs e, bool dbl) => (dbl ? DoubleClick : Click)?.Invoke(this, e);
        internal void OnKey(KeyEventArgs down, KeyPressEventArgs press) { if (down != null) KeyDown?.Invoke(this, down); if (press != null) KeyPress?.Invoke(this, press); }
    }
}
