// Stand-in for DevExpress SecondaryAxisXCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisXCollection : NamedChartCollection<SecondaryAxisX>
    {
        readonly XYDiagram2D diagram;
        internal SecondaryAxisXCollection(XYDiagram2D diagram) { this.diagram = diagram; }
        protected override void InsertItem(int index, SecondaryAxisX item) { base.InsertItem(index, item); item.Diagram = diagram; }
    }
}
