namespace Proteus.Tools
{
    public partial class QSSpreadsheetControl
    {
        /// <summary>
        /// What one MPP column of the sheet uploads to: the value field, its data type, the column key and the key column offset.
        /// </summary>
        public class ColumnFieldInfo
        {
            public string FieldName { get; set; }
            public int KeyColumnOffset { get; set; }
            public string ColumnDataType { get; set; }
            public object KeyValue { get; set; }
        }
    }
}
