// Stand-in for DevExpress MapItemTitleOptions: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class MapItemTitleOptions
    {
        public VisibilityMode Visibility { get; set; } = VisibilityMode.Auto;
        public string Pattern { get; set; } = "";
    }
}
