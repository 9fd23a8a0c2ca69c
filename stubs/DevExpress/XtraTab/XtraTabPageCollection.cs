// Stand-in for DevExpress XtraTabPageCollection: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraTab
{
    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        readonly XtraTabControl owner;
        public XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        protected override void InsertItem(int index, XtraTabPage item) { base.InsertItem(index, item); owner.OnPageAdded(item); }
        protected override void RemoveItem(int index) { var p = this[index]; base.RemoveItem(index); owner.OnPageRemoved(p); }
        protected override void ClearItems() { var l = new System.Collections.Generic.List<XtraTabPage>(this); base.ClearItems(); foreach (var p in l) owner.OnPageRemoved(p); }
    }
}
