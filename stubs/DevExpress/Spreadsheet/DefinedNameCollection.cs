// Stand-in for DevExpress DefinedNameCollection: only the members this code calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // The names of a workbook or a worksheet, as ClosedXML's named ranges.
    public class DefinedNameCollection : IEnumerable<DefinedName>
    {
        readonly Workbook workbook;
        readonly IXLNamedRanges names;
        internal DefinedNameCollection(Workbook workbook, IXLNamedRanges names) { this.workbook = workbook; this.names = names; }
        public int Count => names.Count();
        public DefinedName Add(string name, string refersTo) { names.Add(name, refersTo.TrimStart('=')); return this[name]; }
        public bool Contains(string name) => names.Any(n => n.Name == name);
        public bool Remove(string name) { if (!Contains(name)) return false; names.Delete(name); return true; }
        public DefinedName this[string name] => this.FirstOrDefault(d => d.Name == name);
        public IEnumerator<DefinedName> GetEnumerator() => names.Select(n => new DefinedName(n.Name, "=" + string.Join(",", n.Ranges.Select(r => workbook.ToRange(r).GetReferenceA1(ReferenceElement.RowAbsolute | ReferenceElement.ColumnAbsolute | ReferenceElement.IncludeSheetName))))).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
