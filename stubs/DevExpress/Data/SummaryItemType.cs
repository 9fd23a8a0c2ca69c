// Stand-in for DevExpress SummaryItemType: only the members this code calls.
namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}
