// Stand-in for DevExpress BaseViewHitInfo: only the members this code calls.
namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseViewHitInfo
    {
        public BaseDocument Document { get; set; }
    }
}
