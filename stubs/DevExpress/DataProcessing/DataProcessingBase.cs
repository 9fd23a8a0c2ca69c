// Stand-in for DevExpress DataProcessingBase: the code only imports this namespace (placeholder type).
namespace DevExpress.DataProcessing
{
    public class DataProcessingBase
    {
    }
}
