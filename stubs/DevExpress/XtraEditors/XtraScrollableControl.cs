// Stand-in for DevExpress XtraScrollableControl: only the members this code calls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    // Scrolls its content; a scroll value set out of range is kept within it.
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
            HorizontalScroll = new XtraScrollProperties(base.HorizontalScroll);
            VerticalScroll = new XtraScrollProperties(base.VerticalScroll);
        }
        public new XtraScrollProperties HorizontalScroll { get; }
        public new XtraScrollProperties VerticalScroll { get; }
    }
}
