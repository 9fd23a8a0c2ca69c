// Stand-in for DevExpress SecondaryAxisY: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisY : AxisYBase
    {
        public SecondaryAxisY() { }
        public SecondaryAxisY(string name) { Name = name; }
        public int AxisID { get; set; }
    }
}
