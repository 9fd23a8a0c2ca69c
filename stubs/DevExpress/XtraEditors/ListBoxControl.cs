// Stand-in for DevExpress ListBoxControl: only the members this code calls.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors
{
    public class ListBoxControl : ListBox
    {
        public ListBoxControl() { Items = new ListBoxItemCollection(this); }
        public new ListBoxItemCollection Items { get; }
    }
}
