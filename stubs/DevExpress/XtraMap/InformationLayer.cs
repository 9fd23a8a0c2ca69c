// Stand-in for DevExpress InformationLayer: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class InformationLayer : LayerBase
    {
        public InformationDataProviderBase DataProvider { get; set; }
    }
}
