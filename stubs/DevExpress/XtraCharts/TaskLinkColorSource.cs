// Stand-in for DevExpress TaskLinkColorSource: only the members this code calls.
namespace DevExpress.XtraCharts
{
    public enum TaskLinkColorSource { OwnerColor, Specified }
}
