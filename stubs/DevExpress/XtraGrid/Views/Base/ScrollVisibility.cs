// Stand-in for DevExpress ScrollVisibility: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Always, Auto }
}
