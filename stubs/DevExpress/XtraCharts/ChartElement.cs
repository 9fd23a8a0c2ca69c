// Stand-in for DevExpress ChartElement: only the members this code calls.
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
    /// <summary>Base of the chart's parts; designer code wraps them in BeginInit/EndInit.</summary>
    public class ChartElement : ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public virtual object Clone() => MemberwiseClone();
        public virtual void Assign(ChartElement obj) { }
    }
}
