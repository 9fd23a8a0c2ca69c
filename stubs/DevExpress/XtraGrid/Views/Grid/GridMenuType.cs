// Stand-in for DevExpress GridMenuType: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMenuType { User, Summary, Column, Group, Row }
}
