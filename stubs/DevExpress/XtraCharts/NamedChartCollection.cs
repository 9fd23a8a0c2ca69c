// Stand-in for DevExpress NamedChartCollection: only the members this code calls.
using System.Linq;

namespace DevExpress.XtraCharts
{
    /// <summary>Collection whose items carry a Name, found by it with the string indexer.</summary>
    public class NamedChartCollection<T> : ChartCollectionBase<T> where T : ChartElementNamed
    {
        public T this[string name] => this.FirstOrDefault(i => i.Name == name);
    }
}
