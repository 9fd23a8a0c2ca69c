// Stand-in for DevExpress ConditionalFormattingValueType: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum ConditionalFormattingValueType { Auto, Formula, MinMax, Number, Percent, Percentile }
}
