// Stand-in for DevExpress DataLayoutControl: only the members this code calls.
namespace DevExpress.XtraDataLayout
{
    public class DataLayoutControl : DevExpress.XtraLayout.LayoutControl
    {
    }
}
