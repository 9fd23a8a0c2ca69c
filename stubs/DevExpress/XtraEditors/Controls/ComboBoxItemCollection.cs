// Stand-in for DevExpress ComboBoxItemCollection: only the members this code calls.
using System.Collections;
using System.Collections.ObjectModel;
namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : Collection<object>
    {
        public new int Add(object item) { base.Add(item); return Count - 1; }
        public void AddRange(ICollection items) { foreach (var i in items) Add(i); }
    }
}
