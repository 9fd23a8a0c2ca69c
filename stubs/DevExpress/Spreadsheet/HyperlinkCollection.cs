// Stand-in for DevExpress HyperlinkCollection: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.Spreadsheet
{
    // A hyperlink writes its display text into its cell.
    public class HyperlinkCollection : List<Hyperlink>
    {
        public Hyperlink Add(Range range, string uri, bool isExternal, string displayText)
        {
            var link = new Hyperlink(range, uri, isExternal, displayText);
            if (!string.IsNullOrEmpty(displayText)) range[0, 0].SetValue(displayText);
            Add(link);
            return link;
        }
    }
}
