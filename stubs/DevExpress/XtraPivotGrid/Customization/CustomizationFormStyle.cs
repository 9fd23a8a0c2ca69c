// Stand-in for DevExpress CustomizationFormStyle: only the members this code calls.
namespace DevExpress.XtraPivotGrid.Customization
{
    public enum CustomizationFormStyle { Simple, Excel2007 }
}
