// Stand-in for DevExpress StyleCollection: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class StyleCollection
    {
        readonly Workbook workbook;
        internal StyleCollection(Workbook workbook) { this.workbook = workbook; }
        public Style this[BuiltInStyleId id] => new Style(workbook.X, id.ToString());
        public Style this[string name] => new Style(workbook.X, name);
    }
}
