// Stand-in for DevExpress UnderlineType: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum UnderlineType { None, Single, Double, SingleAccounting, DoubleAccounting }
}
