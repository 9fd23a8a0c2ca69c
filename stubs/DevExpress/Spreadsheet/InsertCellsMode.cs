// Stand-in for DevExpress InsertCellsMode: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum InsertCellsMode { ShiftCellsDown, ShiftCellsRight, EntireRow, EntireColumn }
}
