// Stand-in for DevExpress ShowFilterPanelMode: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}
