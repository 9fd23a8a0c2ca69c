// Stand-in for DevExpress ConditionalFormattingValueOperator: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum ConditionalFormattingValueOperator { GreaterThan, GreaterThanOrEqual }
}
