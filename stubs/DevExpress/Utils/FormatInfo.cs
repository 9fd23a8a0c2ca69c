// Stand-in for DevExpress FormatInfo: only the members this code calls.
namespace DevExpress.Utils
{
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = "";
        public void Assign(FormatInfo info) { FormatType = info.FormatType; FormatString = info.FormatString; }
        // Formats with string.Format when FormatString holds "{0...}", else as a .NET format string.
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val == System.DBNull.Value) return "";
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString)) return val.ToString();
            if (FormatString.Contains("{")) return string.Format(FormatString, val);
            return val is System.IFormattable f ? f.ToString(FormatString, null) : val.ToString();
        }
    }
}
