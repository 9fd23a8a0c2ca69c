// Stand-in for DevExpress PivotGridViewInfoData: only the members this code calls.
using DevExpress.XtraPivotGrid.Customization;
using DevExpress.XtraPivotGrid.Data;

namespace DevExpress.XtraPivotGrid.ViewInfo
{
    /// <summary>The pivot's view data; it makes the field list (customization) form.</summary>
    public class PivotGridViewInfoData : PivotGridData
    {
        public PivotGridViewInfoData(PivotGridControl pivotGrid) : base(pivotGrid) { }
        public virtual bool ShowCustomizationTree => true;
        protected virtual CustomizationForm CreateCustomizationForm(CustomizationFormStyle style) => new CustomizationForm(this, style);
        internal CustomizationForm NewCustomizationForm() => CreateCustomizationForm(CustomizationFormStyle.Simple);
    }
}
