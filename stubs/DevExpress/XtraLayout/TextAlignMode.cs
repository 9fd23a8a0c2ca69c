// Stand-in for DevExpress TextAlignMode: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public enum TextAlignMode { UseParentOptions, AlignInLayoutControl, AlignInGroups, AlignInGroupsRecursive, AutoSize, CustomSize }
}
