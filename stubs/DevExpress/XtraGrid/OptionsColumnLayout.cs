// Stand-in for DevExpress OptionsColumnLayout: only the members this code calls.
namespace DevExpress.XtraGrid
{
    public class OptionsColumnLayout
    {
        // Keep view columns missing from a restored layout.
        public bool AddNewColumns { get; set; } = true;
        // Drop layout columns missing from the view.
        public bool RemoveOldColumns { get; set; } = true;
        public bool StoreLayout { get; set; } = true;
        public bool StoreAppearance { get; set; }
        public bool StoreAllOptions { get; set; }
    }
}
