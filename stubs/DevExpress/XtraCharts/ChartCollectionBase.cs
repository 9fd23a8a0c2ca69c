// Stand-in for DevExpress ChartCollectionBase: only the members this code calls.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraCharts
{
    /// <summary>List base of the chart's collections (series, points, lines, strips, titles...).</summary>
    public class ChartCollectionBase<T> : Collection<T>
    {
        public void AddRange(T[] items) { foreach (T item in items) Add(item); }
        public T[] ToArray() => this.ToList().ToArray();
    }
}
