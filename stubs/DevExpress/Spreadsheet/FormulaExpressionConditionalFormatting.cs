// Stand-in for DevExpress FormulaExpressionConditionalFormatting: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class FormulaExpressionConditionalFormatting : ConditionalFormatting
    {
        public string Expression { get; internal set; }
        public Formatting Formatting { get; } = new Formatting();
    }
}
