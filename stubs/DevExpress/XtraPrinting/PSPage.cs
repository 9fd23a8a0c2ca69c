// Stand-in for DevExpress PSPage: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PSPage : Page
    {
    }
}
