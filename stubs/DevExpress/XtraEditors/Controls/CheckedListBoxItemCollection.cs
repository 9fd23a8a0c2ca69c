// Stand-in for DevExpress CheckedListBoxItemCollection: only the members this code calls.
using System.Collections.ObjectModel;
namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        public void Add(object value) => base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value));
        public void AddRange(CheckedListBoxItem[] items) { foreach (var i in items) Add(i); }
        public void AddRange(object[] values) { foreach (var v in values) Add(v); }
    }
}
