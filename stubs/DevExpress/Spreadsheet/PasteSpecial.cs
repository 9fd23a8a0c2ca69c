// Stand-in for DevExpress PasteSpecial: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    [System.Flags]
    public enum PasteSpecial { Values = 1, Formulas = 3, NumberFormats = 4, Borders = 8, Formats = 28, ColumnWidths = 32, Comments = 64, All = 127, WithoutBorders = 119 }
}
