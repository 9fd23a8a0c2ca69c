// Stand-in for DevExpress BaseEditViewInfo: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseEditViewInfo
    {
    }
}
