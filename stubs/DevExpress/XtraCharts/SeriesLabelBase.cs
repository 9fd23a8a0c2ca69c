// Stand-in for DevExpress SeriesLabelBase: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    public class SeriesLabelBase : ChartElement
    {
        public Color BackColor { get; set; } = Color.Empty;
        public Color TextColor { get; set; } = Color.Empty;
        public Font Font { get; set; } = new Font("Tahoma", 8F);
        public CustomBorder Border { get; } = new CustomBorder();
        public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
        public DefaultBoolean LineVisibility { get; set; } = DefaultBoolean.Default;
        public ResolveOverlappingMode ResolveOverlappingMode { get; set; } = ResolveOverlappingMode.Default;
        public string TextPattern { get; set; } = "";
    }
}
