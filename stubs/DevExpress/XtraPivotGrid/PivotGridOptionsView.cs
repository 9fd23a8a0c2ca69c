// Stand-in for DevExpress PivotGridOptionsView: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public class PivotGridOptionsView
    {
        public bool ShowFilterHeaders { get; set; } = true;
        public bool ShowColumnGrandTotals { get; set; } = true;
        public bool ShowRowGrandTotals { get; set; } = true;
    }
}
