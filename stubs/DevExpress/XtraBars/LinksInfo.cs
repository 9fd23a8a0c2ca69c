// Stand-in for DevExpress LinksInfo: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class LinksInfo : System.Collections.ObjectModel.Collection<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] items) { foreach (var i in items) Add(i); }
        // The links the persisted entries stand for.
        internal void CopyTo(BarItemLinkCollection links)
        {
            foreach (var i in this) links.Add(new BarItemLink(i.Item) { BeginGroup = i.BeginGroup });
        }
    }
}
