// Stand-in for DevExpress ConditionalFormattingValue: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class ConditionalFormattingValue
    {
        internal ConditionalFormattingValue(ConditionalFormattingValueType valueType, string value) { ValueType = valueType; Value = value; }
        public ConditionalFormattingValueType ValueType { get; }
        public string Value { get; }
    }
}
