// Stand-in for DevExpress BaseLayoutItemCustomizationOptions: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class BaseLayoutItemCustomizationOptions
    {
        public ItemDragDropMode AllowDrag { get; set; }
    }
}
