// Stand-in for DevExpress ServiceModelClient: the code only imports this namespace (placeholder type).
namespace DevExpress.Data.Utils.ServiceModel
{
    public class ServiceModelClient
    {
    }
}
