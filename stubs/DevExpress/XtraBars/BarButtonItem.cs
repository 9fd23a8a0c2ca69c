// Stand-in for DevExpress BarButtonItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public PopupControl DropDownControl { get; set; }
    }
}
