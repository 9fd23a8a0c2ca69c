// Stand-in for DevExpress SeriesPoint: only the members this code calls.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace DevExpress.XtraCharts
{
    /// <summary>A point: its argument and values as given (dates stay dates; Values reads them as OLE dates).</summary>
    public class SeriesPoint : ChartElement
    {
        object argument;
        object[] values;
        public SeriesPoint() : this(null, new object[0]) { }
        public SeriesPoint(object argument, params object[] values) { this.argument = argument; this.values = values ?? new object[0]; }
        public SeriesPoint(object argument, object[] values, int id) : this(argument, values) { SeriesPointID = id; }
        public SeriesPoint(DateTime argument, params double[] values) : this(argument, values.Cast<object>().ToArray()) { }
        public SeriesPoint(double argument, params double[] values) : this(argument, values.Cast<object>().ToArray()) { }
        public SeriesPoint(string argument, params double[] values) : this(argument, values.Cast<object>().ToArray()) { }
        public int SeriesPointID { get; set; }
        public object Tag { get; set; }
        public Color Color { get; set; } = Color.Empty;
        public SeriesPointRelationCollection Relations { get; private set; } = new SeriesPointRelationCollection();
        internal object ArgumentObject => argument;
        internal object[] RawValues => values;
        public string Argument { get => argument == null ? "" : Convert.ToString(argument); set => argument = value; }
        public double NumericalArgument { get => ToDouble(argument); set => argument = value; }
        public DateTime DateTimeArgument { get => ToDate(argument); set => argument = value; }
        public double[] Values { get => values.Select(ToDouble).ToArray(); set => values = value.Cast<object>().ToArray(); }
        public DateTime[] DateTimeValues { get => values.Select(ToDate).ToArray(); set => values = value.Cast<object>().ToArray(); }
        public bool IsEmpty => values.Length == 0 || values.All(v => v == null || v is DBNull);

        internal static double ToDouble(object v) =>
            v == null || v is DBNull ? double.NaN : v is DateTime d ? d.ToOADate() : double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out double r) ? r : double.NaN;
        internal static DateTime ToDate(object v) =>
            v is DateTime d ? d : v == null || v is DBNull ? DateTime.MinValue : v is string s ? (DateTime.TryParse(s, out DateTime p) ? p : DateTime.MinValue) : DateTime.FromOADate(Convert.ToDouble(v));

        public override object Clone()
        {
            SeriesPoint clone = (SeriesPoint)base.Clone();
            clone.values = (object[])values.Clone();
            clone.Relations = new SeriesPointRelationCollection();
            return clone;
        }
    }
}
