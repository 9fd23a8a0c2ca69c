// Stand-in for DevExpress BarStaticItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarStaticItem : BarItem
    {
        public System.Drawing.StringAlignment TextAlignment { get; set; }
    }
}
