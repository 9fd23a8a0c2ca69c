// Stand-in for DevExpress TaskLinkOptions: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class TaskLinkOptions : ChartElement
    {
        public int ArrowHeight { get; set; } = 5;
        public int ArrowWidth { get; set; } = 7;
        public int Thickness { get; set; } = 2;
        public Color Color { get; set; } = Color.Empty;
        public TaskLinkColorSource ColorSource { get; set; }
        public bool Visible { get; set; } = true;
    }
}
