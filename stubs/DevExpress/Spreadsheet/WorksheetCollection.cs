// Stand-in for DevExpress WorksheetCollection: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        readonly Workbook workbook;
        readonly List<Worksheet> list = new List<Worksheet>();
        Worksheet active;
        internal WorksheetCollection(Workbook workbook) { this.workbook = workbook; }
        internal void Reload() { list.Clear(); list.AddRange(workbook.X.Worksheets.Select(s => new Worksheet(workbook, s))); active = list.FirstOrDefault(); }
        /// <summary>
        /// The active sheet is kept only in this object, never in the ClosedXML workbook, so a
        /// saved file does not take the sheet set here; DevExpress saves it with the document.
        /// </summary>
        public Worksheet ActiveWorksheet { get => active != null && list.Contains(active) ? active : list.FirstOrDefault(); set => active = value; }
        public int Count => list.Count;
        public Worksheet this[int index] => list[index];
        public Worksheet this[string name] => list.FirstOrDefault(w => w.Name == name) ?? throw new ArgumentException("No worksheet named " + name);
        public Worksheet Add() { int i = list.Count + 1; while (Contains("Sheet" + i)) i++; return Add("Sheet" + i); }
        public Worksheet Add(string name) { var w = new Worksheet(workbook, workbook.X.Worksheets.Add(name)); list.Add(w); return w; }
        public void RemoveAt(int index) { list[index].X.Delete(); list.RemoveAt(index); }
        public void Remove(Worksheet worksheet) => RemoveAt(list.IndexOf(worksheet));
        public bool Contains(string name) => list.Any(w => w.Name == name);
        public bool Contains(Worksheet worksheet) => list.Contains(worksheet);
        public IEnumerator<Worksheet> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
