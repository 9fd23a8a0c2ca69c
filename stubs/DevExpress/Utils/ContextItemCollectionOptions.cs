// Stand-in for DevExpress ContextItemCollectionOptions: only the members this code calls.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ContextItemCollectionOptions
    {
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public Color TopPanelColor { get; set; }
        public Color BottomPanelColor { get; set; }
        public Color FarPanelColor { get; set; }
        public Color NearPanelColor { get; set; }
        public Color CenterPanelColor { get; set; }
    }
}
