// Stand-in for DevExpress InformationDataProviderBase: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class InformationDataProviderBase { }
}
