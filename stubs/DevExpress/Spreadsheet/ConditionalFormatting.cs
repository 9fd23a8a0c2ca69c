// Stand-in for DevExpress ConditionalFormatting: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public abstract class ConditionalFormatting
    {
        public Range Range { get; internal set; }
    }
}
