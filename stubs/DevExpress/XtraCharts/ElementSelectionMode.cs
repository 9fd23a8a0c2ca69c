// Stand-in for DevExpress ElementSelectionMode: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum ElementSelectionMode { None, Single, Multiple, Extended }
}
