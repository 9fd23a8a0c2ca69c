// Stand-in for DevExpress GridSummaryItem: only the members this code calls.
using DevExpress.Data;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
        public string FieldName { get; set; } = "";
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string DisplayFormat { get; set; } = "";
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }
        public void SetSummary(SummaryItemType summaryType, string displayFormat) { SummaryType = summaryType; DisplayFormat = displayFormat; }
        /// <summary>
        /// The format provider is ignored in this stub, unlike DevExpress, which formats with it.
        /// </summary>
        public void SetSummary(SummaryItemType summaryType, string displayFormat, System.IFormatProvider format) => SetSummary(summaryType, displayFormat);
        public string GetDisplayText(object value, bool isFooter) => string.IsNullOrEmpty(DisplayFormat) ? value?.ToString() ?? "" : string.Format(DisplayFormat, value);
    }
}
