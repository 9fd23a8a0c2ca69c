// Stand-in for DevExpress PageFooterArea: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PageFooterArea : PageArea
    {
    }
}
