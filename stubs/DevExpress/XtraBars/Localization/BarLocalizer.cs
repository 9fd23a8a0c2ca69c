// Stand-in for DevExpress BarLocalizer: only the members this code calls (the code names its namespace only).
namespace DevExpress.XtraBars.Localization
{
    public class BarLocalizer { }
}
