// Stand-in for DevExpress PrintSizeMode: only the members this code calls.
namespace DevExpress.XtraCharts.Printing
{
    public enum PrintSizeMode { None, Stretch, Zoom }
}
