// Stand-in for DevExpress ToolTipItem: only the members this code calls.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ToolTipItem : BaseToolTipItem
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public Image Image { get; set; }
        public int LeftIndent { get; set; }
        public string Text { get; set; } = "";
    }
}
