// Stand-in for DevExpress BarItemLink: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
    }
}
