// Stand-in for DevExpress SecondaryAxisYCollection: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisYCollection : NamedChartCollection<SecondaryAxisY>
    {
        readonly XYDiagram2D diagram;
        internal SecondaryAxisYCollection(XYDiagram2D diagram) { this.diagram = diagram; }
        protected override void InsertItem(int index, SecondaryAxisY item) { base.InsertItem(index, item); item.Diagram = diagram; }
    }
}
