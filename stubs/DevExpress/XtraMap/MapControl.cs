// Stand-in for DevExpress MapControl: only the members this code calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Map;
using DevExpress.Utils;

namespace DevExpress.XtraMap
{
    /// <summary>
    /// A map that keeps its layers, items, centre and zoom and draws none of them (tiles need a
    /// network). Screen and map coordinates convert linearly around CenterPoint, at 256 * 2^zoom
    /// pixels for the whole 360 degrees (or for InitialMapSize units on a cartesian map).
    /// </summary>
    public class MapControl : Control, ISupportInitialize
    {
        double zoomLevel = 1;
        CoordPoint centerPoint = new GeoPoint();
        public MapControl() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
        public void BeginInit() { }
        public void EndInit() { }
        public void SuspendRender() { }
        public void ResumeRender() { }
        public Collection<LayerBase> Layers { get; } = new Collection<LayerBase>();
        public Collection<MapLegendBase> Legends { get; } = new Collection<MapLegendBase>();
        public MiniMap MiniMap { get; set; } = new MiniMap();
        public object ImageList { get; set; }
        public Size InitialMapSize { get; set; } = new Size(512, 512);
        public MapCoordinateSystem CoordinateSystem { get; set; } = new GeoMapCoordinateSystem();
        public bool EnableScrolling { get; set; } = true;
        public bool EnableZooming { get; set; } = true;
        public ToolTipController ToolTipController { get; set; }
        public event MapItemClickEventHandler MapItemClick;

        public CoordPoint CenterPoint { get => centerPoint; set { centerPoint = value; OnViewportChanged(); } }
        public double ZoomLevel { get => zoomLevel; set { zoomLevel = value; OnViewportChanged(); } }
        public void SetCenterPoint(CoordPoint point, bool animated) => CenterPoint = point;
        void OnViewportChanged() { foreach (ImageLayer layer in Layers.OfType<ImageLayer>()) layer.OnViewportChanged(zoomLevel); }

        double PixelsPerUnit => 256 * Math.Pow(2, zoomLevel) / (CoordinateSystem is CartesianMapCoordinateSystem ? InitialMapSize.Width : 360.0);
        public MapPoint CoordPointToScreenPoint(CoordPoint point) =>
            new MapPoint(Width / 2.0 + (point.GetX() - centerPoint.GetX()) * PixelsPerUnit, Height / 2.0 - (point.GetY() - centerPoint.GetY()) * PixelsPerUnit);
        public CoordPoint ScreenPointToCoordPoint(MapPoint point) =>
            CoordinateSystem.CreatePoint(centerPoint.GetX() + (point.X - Width / 2.0) / PixelsPerUnit, centerPoint.GetY() - (point.Y - Height / 2.0) / PixelsPerUnit);
        public CoordPoint ScreenPointToCoordPoint(Point point) => ScreenPointToCoordPoint(new MapPoint(point.X, point.Y));
        public MapHitInfo CalcHitInfo(Point point) => new MapHitInfo(point);

        public void ExportToImage(string fileName, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                bitmap.Save(fileName, format);
            }
        }
        /// <summary>The print preview is a renderer of its own; nothing to show here.</summary>
        public void ShowRibbonPrintPreview() { }
    }
}
