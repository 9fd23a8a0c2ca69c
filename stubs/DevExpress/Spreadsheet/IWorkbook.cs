// Stand-in for DevExpress IWorkbook: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public interface IWorkbook
    {
        WorksheetCollection Worksheets { get; }
        DefinedNameCollection DefinedNames { get; }
        DocumentSettings DocumentSettings { get; }
        IRangeProvider Range { get; }
        StyleCollection Styles { get; }
        void LoadDocument(string fileName);
        void SaveDocument(string fileName);
        void Protect(string password, bool lockStructure, bool lockWindows);
        void Unprotect(string password);
        void BeginUpdate();
        void EndUpdate();
    }
}
