// Stand-in for DevExpress LayoutViewOptionsCustomization: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutViewOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ShowGroupCardCaptions { get; set; } = true;
    }
}
