// Stand-in for DevExpress LayoutSerializationOptions: only the members this code calls.
namespace DevExpress.XtraLayout
{
    /// <summary>
    /// The LayoutControl stub's save and restore read none of these flags, unlike DevExpress.
    /// </summary>
    public class LayoutSerializationOptions
    {
        public bool DiscardOldItems { get; set; }
        public bool RestoreAppearanceItemCaption { get; set; }
        public bool RestoreAppearanceTabPage { get; set; }
        public bool RestoreGroupPadding { get; set; }
        public bool RestoreGroupSpacing { get; set; }
        public bool RestoreLayoutGroupAppearanceGroup { get; set; }
        public bool RestoreLayoutItemPadding { get; set; }
        public bool RestoreLayoutItemSpacing { get; set; }
        public bool RestoreRootGroupPadding { get; set; }
        public bool RestoreRootGroupSpacing { get; set; }
        public bool RestoreTabbedGroupPadding { get; set; }
        public bool RestoreTabbedGroupSpacing { get; set; }
        public bool RestoreTextToControlDistance { get; set; }
    }
}
