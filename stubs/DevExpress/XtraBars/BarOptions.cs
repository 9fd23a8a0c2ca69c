// Stand-in for DevExpress BarOptions: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        public bool AllowRename { get; set; }
        public bool MultiLine { get; set; }
    }
}
