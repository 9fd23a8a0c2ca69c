// Stand-in for DevExpress SelectionChangedEventArgs: only the members this code calls.
using System.ComponentModel;

namespace DevExpress.Data
{
    public class SelectionChangedEventArgs : System.EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, -1) { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
