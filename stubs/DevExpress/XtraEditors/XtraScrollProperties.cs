// Stand-in for the scroll properties of DevExpress XtraScrollableControl: only the members this code calls.
using System;
namespace DevExpress.XtraEditors
{
    // The value of one scroll bar, kept within Minimum..Maximum.
    public class XtraScrollProperties
    {
        readonly System.Windows.Forms.ScrollProperties scroll;
        internal XtraScrollProperties(System.Windows.Forms.ScrollProperties scroll) { this.scroll = scroll; }
        public int Value { get => scroll.Value; set => scroll.Value = Math.Max(scroll.Minimum, Math.Min(scroll.Maximum, value)); }
    }
}
