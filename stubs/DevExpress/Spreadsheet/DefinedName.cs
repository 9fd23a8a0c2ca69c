// Stand-in for DevExpress DefinedName: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class DefinedName
    {
        internal DefinedName(string name, string refersTo) { Name = name; RefersTo = refersTo; }
        public string Name { get; }
        public string RefersTo { get; }
    }
}
