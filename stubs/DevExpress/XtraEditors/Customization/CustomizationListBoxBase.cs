// Stand-in for DevExpress CustomizationListBoxBase: only the members this code calls.
namespace DevExpress.XtraEditors.Customization
{
    public class CustomizationListBoxBase : ListBoxControl
    {
        public virtual void Populate() { }
    }
}
