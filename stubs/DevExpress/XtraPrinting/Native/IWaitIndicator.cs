// Stand-in for DevExpress IWaitIndicator: only the members this code calls.
namespace DevExpress.XtraPrinting.Native
{
    public interface IWaitIndicator
    {
        object TryShow(string description);
        bool TryHide(object token);
    }
}
