// Stand-in for DevExpress LayoutViewOptionsView: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewOptionsView
    {
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowHeaderPanel { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
        public bool ShowFilterPanelMode { get; set; }
        public LayoutViewMode ViewMode { get; set; } = LayoutViewMode.SingleRecord;
    }
}
