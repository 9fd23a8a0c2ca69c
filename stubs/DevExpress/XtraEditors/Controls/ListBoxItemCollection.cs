// Stand-in for DevExpress ListBoxItemCollection: only the members this code calls.
using System.Collections;
using System.Windows.Forms;
namespace DevExpress.XtraEditors.Controls
{
    // the items of the plain ListBox underneath
    public class ListBoxItemCollection : IEnumerable
    {
        readonly ListBox owner;
        internal ListBoxItemCollection(ListBox owner) { this.owner = owner; }
        public int Count => owner.Items.Count;
        public object this[int index] { get => owner.Items[index]; set => owner.Items[index] = value; }
        public int Add(object item) => owner.Items.Add(item);
        public void Clear() => owner.Items.Clear();
        public void BeginUpdate() => owner.BeginUpdate();
        public void EndUpdate() => owner.EndUpdate();
        public IEnumerator GetEnumerator() => owner.Items.GetEnumerator();
    }
}
