// Stand-in for DevExpress NavigatorButton: only the members this code calls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public class NavigatorButton
    {
        readonly BindingNavigator navigator;
        internal readonly ToolStripItem Item;
        internal NavigatorButton(BindingNavigator navigator, ToolStripItem item, NavigatorButtonType type) { this.navigator = navigator; Item = item; ButtonType = type; }
        public NavigatorButtonType ButtonType { get; }
        // a disabled add/delete button is taken from the navigator, which would enable it again
        public bool Enabled
        {
            get => Item.Enabled;
            set
            {
                Item.Enabled = value;
                if (ButtonType == NavigatorButtonType.Append) navigator.AddNewItem = value ? Item : null;
                if (ButtonType == NavigatorButtonType.Remove) navigator.DeleteItem = value ? Item : null;
            }
        }
    }
}
