// Stand-in for DevExpress DocumentServer: only the members this code calls (placeholder for the namespace the code imports).
namespace DevExpress.Docs
{
    public class DocumentServer
    {
    }
}
