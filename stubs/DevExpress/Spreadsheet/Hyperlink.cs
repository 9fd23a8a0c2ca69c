// Stand-in for DevExpress Hyperlink: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public class Hyperlink
    {
        internal Hyperlink(Range range, string uri, bool isExternal, string displayText) { Range = range; Uri = uri; IsExternal = isExternal; DisplayText = displayText; }
        public Range Range { get; }
        public string Uri { get; set; }
        public bool IsExternal { get; }
        public string DisplayText { get; set; }
    }
}
