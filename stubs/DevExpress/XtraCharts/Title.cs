// Stand-in for DevExpress Title: only the members this code calls.
using System.Drawing;

namespace DevExpress.XtraCharts
{
    public class Title : ChartElement
    {
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Tahoma", 8F);
        public Color TextColor { get; set; } = Color.Empty;
        public bool Visible { get; set; } = true;
        public bool Antialiasing { get; set; } = true;
    }
}
