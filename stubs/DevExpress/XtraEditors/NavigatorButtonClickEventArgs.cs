// Stand-in for DevExpress NavigatorButtonClickEventArgs: only the members this code calls.
using System;
namespace DevExpress.XtraEditors
{
    public class NavigatorButtonClickEventArgs : EventArgs
    {
        public NavigatorButtonClickEventArgs(NavigatorButton button) { Button = button; }
        public NavigatorButton Button { get; }
        public bool Handled { get; set; }
    }
}
