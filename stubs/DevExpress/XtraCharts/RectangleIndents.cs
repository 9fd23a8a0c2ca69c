// Stand-in for DevExpress RectangleIndents: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class RectangleIndents : ChartElement
    {
        public int Left { get; set; } = 5;
        public int Top { get; set; } = 5;
        public int Right { get; set; } = 5;
        public int Bottom { get; set; } = 5;
        public int All { get => Left; set => Left = Top = Right = Bottom = value; }
    }
}
