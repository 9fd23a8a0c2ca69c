// Stand-in for DevExpress BestFitMode: only the members this code calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
}
