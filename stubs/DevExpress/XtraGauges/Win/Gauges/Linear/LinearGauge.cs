// Stand-in for DevExpress LinearGauge: only the members this code calls.
using System.Drawing;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;

namespace DevExpress.XtraGauges.Win.Gauges.Linear
{
    public class LinearGauge : IGauge
    {
        public string Name { get; set; } = "";
        public Rectangle Bounds { get; set; }
        public BaseChangeableList<LinearScaleComponent> Scales { get; } = new BaseChangeableList<LinearScaleComponent>();
        public BaseChangeableList<LinearScaleLevelComponent> Levels { get; } = new BaseChangeableList<LinearScaleLevelComponent>();
        public BaseChangeableList<LinearScaleBackgroundLayerComponent> BackgroundLayers { get; } = new BaseChangeableList<LinearScaleBackgroundLayerComponent>();
    }
}
