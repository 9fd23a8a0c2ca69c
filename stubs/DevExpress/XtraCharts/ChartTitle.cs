// Stand-in for DevExpress ChartTitle: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class ChartTitle : Title
    {
        public ChartTitleDockStyle Dock { get; set; } = ChartTitleDockStyle.Top;
        public StringAlignment Alignment { get; set; } = StringAlignment.Center;
    }
}
