// Stand-in for DevExpress BaseItemCollection: only the members this code calls.
using System.Collections.ObjectModel;

namespace DevExpress.XtraLayout.Utils
{
    // The items of a group (owner set) or a plain list of items.
    public class BaseItemCollection : Collection<BaseLayoutItem>
    {
        readonly LayoutGroup owner;
        public BaseItemCollection() { }
        internal BaseItemCollection(LayoutGroup owner) { this.owner = owner; }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public BaseLayoutItem FindByName(string name) { foreach (var i in this) if (i.Name == name) return i; return null; }
        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            if (owner != null) item.Detach();
            base.InsertItem(System.Math.Min(index, Count), item);
            if (owner != null) { item.parent = owner; owner.Owner?.Adopt(item); owner.Changed(); }
        }
        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (owner != null) { item.parent = null; owner.Changed(); }
        }
        protected override void ClearItems() { while (Count > 0) RemoveItem(Count - 1); }
    }
}
