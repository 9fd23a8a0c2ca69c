// Stand-in for DevExpress PropertyString: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public class PropertyString
    {
    }
}
