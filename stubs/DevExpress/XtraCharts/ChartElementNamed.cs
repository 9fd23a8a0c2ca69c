// Stand-in for DevExpress ChartElementNamed: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class ChartElementNamed : ChartElement
    {
        public ChartElementNamed() { }
        public ChartElementNamed(string name) { Name = name; }
        public string Name { get; set; } = "";
        public override string ToString() => Name;
    }
}
