// Stand-in for DevExpress BarBaseButtonItem: only the members this code calls.
namespace DevExpress.XtraBars
{
    public class BarBaseButtonItem : BarItem
    {
        public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }
        public bool Down { get; set; }
        public void Toggle() => Down = !Down;
    }
}
