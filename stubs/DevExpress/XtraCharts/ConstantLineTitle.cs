// Stand-in for DevExpress ConstantLineTitle: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class ConstantLineTitle : Title
    {
        public ConstantLineTitleAlignment Alignment { get; set; } = ConstantLineTitleAlignment.Near;
        public bool ShowBelowLine { get; set; }
    }
}
