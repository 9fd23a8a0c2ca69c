// Stand-in for DevExpress FilterControlEventArgs: only the members this code calls.
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid.Views.Base
{
    public class FilterControlEventArgs : System.EventArgs
    {
        public FilterControlEventArgs(FilterControl filterControl) { FilterControl = filterControl; }
        public FilterControl FilterControl { get; }
        public bool ShowFilterEditor { get; set; } = true;
    }
    public delegate void FilterControlEventHandler(object sender, FilterControlEventArgs e);
}
