// Stand-in for DevExpress PivotGridFieldOptions: only the members this code calls.
namespace DevExpress.XtraPivotGrid
{
    public class PivotGridFieldOptions
    {
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowEdit { get; set; } = true;
    }
}
