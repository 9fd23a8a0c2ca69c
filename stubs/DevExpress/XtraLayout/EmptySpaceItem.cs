// Stand-in for DevExpress EmptySpaceItem: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class EmptySpaceItem : BaseLayoutItem
    {
        public bool AllowHotTrack { get; set; } = true;
    }
}
