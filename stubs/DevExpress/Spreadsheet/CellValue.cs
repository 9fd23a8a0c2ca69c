// Stand-in for DevExpress CellValue: only the members this code calls.
using System;
using System.Globalization;

namespace DevExpress.Spreadsheet
{
    // A cell's value: empty, text, number, date/time or boolean.
    public class CellValue
    {
        readonly object value;
        CellValue(object value) { this.value = value; }
        public static readonly CellValue Empty = new CellValue(null);
        public static CellValue FromObject(object value)
        {
            switch (value)
            {
                case null: case DBNull _: return Empty;
                case string s: return s.Length == 0 ? Empty : new CellValue(s);
                case DateTime d: return new CellValue(d);
                case bool b: return new CellValue(b);
                case TimeSpan t: return new CellValue(t.TotalDays);
                case CellValue c: return c;
                default: return value is IConvertible && !(value is char) ? new CellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture)) : new CellValue(value.ToString());
            }
        }
        public CellValueType Type => value == null ? CellValueType.None : value is string ? CellValueType.Text : value is DateTime ? CellValueType.DateTime : value is bool ? CellValueType.Boolean : CellValueType.Numeric;
        public bool IsEmpty => value == null;
        public bool IsText => value is string;
        public bool IsNumeric => value is double;
        public bool IsDateTime => value is DateTime;
        public bool IsBoolean => value is bool;
        /// <summary>
        /// Always false in this stub, while the DevExpress CellValue reports error cells through
        /// IsError.
        /// </summary>
        public bool IsError => false;
        public string TextValue => value as string;
        public double NumericValue => value is double d ? d : value is DateTime t ? t.ToOADate() : 0;
        public DateTime DateTimeValue => value is DateTime t ? t : value is double d ? DateTime.FromOADate(d) : DateTime.MinValue;
        public bool BooleanValue => value is bool b && b;
        public object ToObject() => value;
        public override string ToString() => Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        public override bool Equals(object obj) => obj is CellValue c && Equals(value, c.value);
        public override int GetHashCode() => value?.GetHashCode() ?? 0;
        public static implicit operator CellValue(string value) => FromObject(value);
        public static implicit operator CellValue(double value) => FromObject(value);
        public static implicit operator CellValue(int value) => FromObject(value);
        public static implicit operator CellValue(DateTime value) => FromObject(value);
        public static implicit operator CellValue(bool value) => FromObject(value);
    }
}
