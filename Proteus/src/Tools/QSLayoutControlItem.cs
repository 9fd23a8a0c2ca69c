namespace Proteus.Tools
{
    /// <summary>
    /// A layout item for an editor of a data layout, created inside its table's group.
    /// </summary>
    public class QSLayoutControlItem : DevExpress.XtraLayout.LayoutControlItem
    {
        public QSLayoutControlItem(DevExpress.XtraLayout.LayoutGroup pParent)
        {
            Parent = pParent;
        }
    }
}
