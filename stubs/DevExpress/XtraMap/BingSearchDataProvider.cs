// Stand-in for DevExpress BingSearchDataProvider: only the members this code calls.
namespace DevExpress.XtraMap
{
    public class BingSearchDataProvider : InformationDataProviderBase
    {
        public string BingKey { get; set; } = "";
        public bool ShowSearchPanel { get; set; } = true;
    }
}
