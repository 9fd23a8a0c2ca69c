// Stand-in for DevExpress BarItemLinkCollection: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarItemLinkCollection : System.Collections.ObjectModel.Collection<BarItemLink>
    {
        public BarItemLink Add(BarItem item) { var l = new BarItemLink(item); Add(l); return l; }
    }
}
