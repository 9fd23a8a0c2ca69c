// Stand-in for the scroll properties of DevExpress XtraScrollableControl: only the members this code calls.
using System;
namespace DevExpress.XtraEditors
{
    // The value of one scroll bar, kept within Minimum..Maximum.
    public class XtraScrollProperties
    {
        readonly System.Windows.Forms.ScrollProperties gScroll;
        internal XtraScrollProperties(System.Windows.Forms.ScrollProperties pScroll) { gScroll = pScroll; }
        public int Value { get => gScroll.Value; set => gScroll.Value = Math.Max(gScroll.Minimum, Math.Min(gScroll.Maximum, value)); }
    }
}
