// Stand-in for DevExpress RibbonForm: only the members this code calls.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
    }
}
