// Stand-in for DevExpress Cell: only the members this code calls.
using System;
using System.Globalization;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    public class Cell : Range
    {
        internal Cell(Worksheet worksheet, int rowIndex, int columnIndex) : base(worksheet, rowIndex, columnIndex, rowIndex, columnIndex) { }
        public int RowIndex => TopRowIndex;
        public int ColumnIndex => LeftColumnIndex;
        // A formula cell gives what ClosedXML works out for it, or else its stored result.
        public override CellValue Value
        {
            get { var c = First; object v; try { v = c.Value; } catch (Exception) { v = c.CachedValue; } return CellValue.FromObject(v); }
            set => SetValue(value?.ToObject());
        }
        public void SetValue(object value)
        {
            var c = First;
            switch (value is CellValue cv ? cv.ToObject() : value)
            {
                case null: case DBNull _: c.SetValue(""); break;
                case string s: c.SetValue(s); break;
                case DateTime d: c.SetValue(d); break;
                case bool b: c.SetValue(b); break;
                case TimeSpan t: c.SetValue(t); break;
                case IConvertible n when !(n is char): c.SetValue(Convert.ToDouble(n, CultureInfo.InvariantCulture)); break;
                case object o: c.SetValue(o.ToString()); break;
            }
        }
    }
}
