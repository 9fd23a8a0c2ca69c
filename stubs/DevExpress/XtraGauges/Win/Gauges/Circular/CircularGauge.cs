// Stand-in for DevExpress CircularGauge: only the members this code calls.
using System.Drawing;
using DevExpress.XtraGauges.Base;
using DevExpress.XtraGauges.Core.Base;

namespace DevExpress.XtraGauges.Win.Gauges.Circular
{
    public class CircularGauge : IGauge
    {
        public string Name { get; set; } = "";
        public Rectangle Bounds { get; set; }
        public BaseChangeableList<ArcScaleComponent> Scales { get; } = new BaseChangeableList<ArcScaleComponent>();
        public BaseChangeableList<ArcScaleNeedleComponent> Needles { get; } = new BaseChangeableList<ArcScaleNeedleComponent>();
        public BaseChangeableList<ArcScaleBackgroundLayerComponent> BackgroundLayers { get; } = new BaseChangeableList<ArcScaleBackgroundLayerComponent>();
        public BaseChangeableList<ArcScaleEffectLayerComponent> EffectLayers { get; } = new BaseChangeableList<ArcScaleEffectLayerComponent>();
    }
}
