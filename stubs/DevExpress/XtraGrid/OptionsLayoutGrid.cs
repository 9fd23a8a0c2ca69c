// Stand-in for DevExpress OptionsLayoutGrid: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraGrid
{
    public class OptionsLayoutGrid : OptionsLayoutBase
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
    }
}
