// Stand-in for DevExpress DiagonalBorderType: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum DiagonalBorderType { None, Up, Down, UpAndDown }
}
