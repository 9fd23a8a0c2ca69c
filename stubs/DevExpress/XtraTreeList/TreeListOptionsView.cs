// Stand-in for DevExpress TreeListOptionsView: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Setters only store; DevExpress's also raise change events.
    /// </summary>
    public class TreeListOptionsView
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
    }
}
