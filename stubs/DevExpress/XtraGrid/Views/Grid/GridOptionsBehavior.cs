// Stand-in for DevExpress GridOptionsBehavior: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool AutoUpdateTotalSummary { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
        public DefaultBoolean AllowFixedGroups { get; set; }
        public DefaultBoolean AllowPartialGroups { get; set; }
        /// <summary>
        /// An int here, where DevExpress types this property as the EditorShowMode enum.
        /// </summary>
        public int EditorShowMode { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool SmartVertScrollBar { get; set; } = true;
    }
}
