// Stand-in for DevExpress GridOptionsDetail: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
        public bool AllowZoomDetail { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
        public bool SmartDetailExpand { get; set; } = true;
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
        public bool AutoZoomDetail { get; set; }
    }
}
