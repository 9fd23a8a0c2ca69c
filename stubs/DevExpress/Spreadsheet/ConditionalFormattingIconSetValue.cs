// Stand-in for DevExpress ConditionalFormattingIconSetValue: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class ConditionalFormattingIconSetValue : ConditionalFormattingValue
    {
        internal ConditionalFormattingIconSetValue(ConditionalFormattingValueType valueType, string value, ConditionalFormattingValueOperator comparisonOperator) : base(valueType, value) { ComparisonOperator = comparisonOperator; }
        public ConditionalFormattingValueOperator ComparisonOperator { get; }
    }
}
