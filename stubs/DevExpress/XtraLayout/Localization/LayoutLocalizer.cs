// Stand-in for DevExpress LayoutLocalizer: only the members this code calls (the code names its namespace only).
namespace DevExpress.XtraLayout.Localization
{
    public class LayoutLocalizer { }
}
