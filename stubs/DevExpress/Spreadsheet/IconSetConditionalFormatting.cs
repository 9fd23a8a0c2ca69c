// Stand-in for DevExpress IconSetConditionalFormatting: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class IconSetConditionalFormatting : ConditionalFormatting
    {
        public IconSetType IconSet { get; internal set; }
        public ConditionalFormattingIconSetValue[] Values { get; internal set; }
        public bool ShowValue { get; set; } = true;
    }
}
