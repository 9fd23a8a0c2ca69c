// Stand-in for DevExpress GridOptionsPrint: only the members this code calls.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsPrint
    {
        public bool UsePrintStyles { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool ExpandAllGroups { get; set; } = true;
        public bool ExpandAllDetails { get; set; }
        public bool PrintDetails { get; set; }
        public bool PrintFilterInfo { get; set; }
        public bool PrintFooter { get; set; } = true;
        public bool PrintHeader { get; set; } = true;
        public bool PrintGroupFooter { get; set; } = true;
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool PrintPreview { get; set; }
        public int SizeMode { get; set; }
        /// <summary>
        /// Copies only these eight options; DevExpress Assign also copies PrintGroupFooter and the
        /// line, appearance, preview and size settings.
        /// </summary>
        public void Assign(GridOptionsPrint o) { UsePrintStyles = o.UsePrintStyles; AutoWidth = o.AutoWidth; ExpandAllGroups = o.ExpandAllGroups; ExpandAllDetails = o.ExpandAllDetails; PrintDetails = o.PrintDetails; PrintFilterInfo = o.PrintFilterInfo; PrintFooter = o.PrintFooter; PrintHeader = o.PrintHeader; }
    }
}
