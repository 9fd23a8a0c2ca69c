// Stand-in for DevExpress ConditionalFormattingCollection: only the members this code calls.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Spreadsheet
{
    // Conditional formats kept as given (the stand-in applies none of them).
    public class ConditionalFormattingCollection : List<ConditionalFormatting>
    {
        /// <summary>
        /// Each format is kept only in this list and never reaches the ClosedXML workbook, so a
        /// saved file carries none of them, unlike DevExpress, which writes conditional formats
        /// into the document.
        /// </summary>
        T Add<T>(T formatting, Range range) where T : ConditionalFormatting { formatting.Range = range; Add(formatting); return formatting; }
        public ConditionalFormattingValue CreateValue(ConditionalFormattingValueType valueType) => new ConditionalFormattingValue(valueType, null);
        public ConditionalFormattingValue CreateValue(ConditionalFormattingValueType valueType, string value) => new ConditionalFormattingValue(valueType, value);
        public ConditionalFormattingIconSetValue CreateIconSetValue(ConditionalFormattingValueType valueType, string value, ConditionalFormattingValueOperator comparisonOperator) => new ConditionalFormattingIconSetValue(valueType, value, comparisonOperator);
        public ColorScale3ConditionalFormatting AddColorScale3ConditionalFormatting(Range range, ConditionalFormattingValue lowPoint, Color lowPointColor, ConditionalFormattingValue midPoint, Color midPointColor, ConditionalFormattingValue highPoint, Color highPointColor) =>
            Add(new ColorScale3ConditionalFormatting { LowPointValue = lowPoint, LowPointColor = lowPointColor, MiddlePointValue = midPoint, MiddlePointColor = midPointColor, HighPointValue = highPoint, HighPointColor = highPointColor }, range);
        public DataBarConditionalFormatting AddDataBarConditionalFormatting(Range range, ConditionalFormattingValue lowBound, ConditionalFormattingValue highBound, Color color) =>
            Add(new DataBarConditionalFormatting { LowBound = lowBound, HighBound = highBound, Color = color }, range);
        public IconSetConditionalFormatting AddIconSetConditionalFormatting(Range range, IconSetType iconSet, ConditionalFormattingIconSetValue[] points) =>
            Add(new IconSetConditionalFormatting { IconSet = iconSet, Values = points }, range);
        public FormulaExpressionConditionalFormatting AddFormulaExpressionConditionalFormatting(Range range, string expression) =>
            Add(new FormulaExpressionConditionalFormatting { Expression = expression }, range);
    }
}
