// Stand-in for DevExpress HiddenItemsCollection: only the members this code calls.
namespace DevExpress.XtraLayout
{
    // The items kept out of the layout; they are taken out of their groups.
    public class HiddenItemsCollection : Utils.BaseItemCollection
    {
        readonly LayoutControl owner;
        internal HiddenItemsCollection(LayoutControl owner) { this.owner = owner; }
        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.Detach();
            base.InsertItem(System.Math.Min(index, Count), item);
            item.hiddenIn = this;
            item.Owner = owner;
            owner.Adopt(item);
            owner.Changed();
        }
        protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); item.hiddenIn = null; owner.Changed(); }
    }
}
