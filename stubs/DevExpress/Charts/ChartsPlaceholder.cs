// Stand-in for DevExpress Charts: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.Charts
{
    public static class ChartsPlaceholder { }
}
