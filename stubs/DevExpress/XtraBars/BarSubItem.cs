// Stand-in for DevExpress BarSubItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarSubItem : BarItem
    {
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
    }
}
