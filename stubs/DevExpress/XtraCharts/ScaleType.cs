// Stand-in for DevExpress ScaleType: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum ScaleType { Qualitative, Numerical, DateTime, Auto }
}
