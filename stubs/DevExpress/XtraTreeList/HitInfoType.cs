// Stand-in for DevExpress HitInfoType: only the members this code calls.
namespace DevExpress.XtraTreeList
{
    public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, Column, RowIndicator, Row }
}
