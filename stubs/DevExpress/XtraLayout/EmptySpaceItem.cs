// Stand-in for DevExpress EmptySpaceItem: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class EmptySpaceItem : BaseLayoutItem, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public bool AllowHotTrack { get; set; } = true;
    }
}
