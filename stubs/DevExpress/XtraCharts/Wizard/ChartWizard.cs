// Stand-in for DevExpress ChartWizard: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraCharts.Wizard
{
    /// <summary>The end-user chart designer: nothing to show here, it closes unchanged.</summary>
    public class ChartWizard
    {
        public ChartWizard(object chartControl) { ChartControl = chartControl; }
        public object ChartControl { get; }
        public DialogResult ShowDialog() => DialogResult.Cancel;
    }
}
