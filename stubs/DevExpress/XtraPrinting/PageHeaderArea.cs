// Stand-in for DevExpress PageHeaderArea: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PageHeaderArea : PageArea
    {
    }
}
