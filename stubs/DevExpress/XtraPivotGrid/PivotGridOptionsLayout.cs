// Stand-in for DevExpress PivotGridOptionsLayout: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid
{
    public class PivotGridOptionsLayout : OptionsLayoutBase
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreDataSettings { get; set; }
    }
}
