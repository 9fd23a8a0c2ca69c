// Stand-in for DevExpress ReferenceElement: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    [System.Flags]
    public enum ReferenceElement { None = 0, RowAbsolute = 1, ColumnAbsolute = 2, IncludeSheetName = 4 }
}
