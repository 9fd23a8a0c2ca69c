// Stand-in for DevExpress XRSerializer: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.XtraReports.Serialization
{
    public class XRSerializer
    {
    }
}
