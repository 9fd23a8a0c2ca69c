// Stand-in for DevExpress BaseEditDesigner: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraEditors.Design
{
    public class BaseEditDesigner
    {
    }
}
