// Stand-in for DevExpress Units: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.Office.Utils
{
    public static class Units
    {
    }
}
