// Stand-in for DevExpress ColumnViewOptionsFind: only the members this code calls.
using DevExpress.XtraEditors;

namespace DevExpress.XtraGrid.Views.Base
{
    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
        public bool AlwaysVisible { get; set; }
        public FindMode FindMode { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public string FindNullPrompt { get; set; } = "";
        public int FindDelay { get; set; } = 1000;
    }
}
