// Stand-in for DevExpress XRLabel: only the members this code calls.
namespace DevExpress.XtraReports.UI
{
    public class XRLabel : XRControl
    {
        public bool Multiline { get; set; }
        public bool WordWrap { get; set; } = true;
    }
}
