// Stand-in for DevExpress SecondaryAxisX: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public class SecondaryAxisX : AxisXBase
    {
        public SecondaryAxisX() { }
        public SecondaryAxisX(string name) { Name = name; }
        public int AxisID { get; set; }
    }
}
