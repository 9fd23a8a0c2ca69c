// Stand-in for DevExpress UserCustomizationForm: only the members this code calls.
namespace DevExpress.XtraLayout.Customization
{
    public class UserCustomizationForm : DevExpress.XtraEditors.XtraForm
    {
    }
}
