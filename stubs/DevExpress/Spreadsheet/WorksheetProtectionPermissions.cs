// Stand-in for DevExpress WorksheetProtectionPermissions: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    [System.Flags]
    public enum WorksheetProtectionPermissions { Default = 0, SelectLockedCells = 1, SelectUnlockedCells = 2, FormatCells = 4, FormatColumns = 8, FormatRows = 16, InsertColumns = 32, InsertRows = 64, InsertHyperlinks = 128, DeleteColumns = 256, DeleteRows = 512, Sort = 1024, AutoFilters = 2048, PivotTables = 4096, Objects = 8192, Scenarios = 16384 }
}
