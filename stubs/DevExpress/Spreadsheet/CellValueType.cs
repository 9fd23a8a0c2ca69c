// Stand-in for DevExpress CellValueType: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum CellValueType { None, Boolean, Error, Numeric, DateTime, Text, Unknown }
}
