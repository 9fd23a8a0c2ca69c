namespace Proteus.Tools
{
    /// <summary>
    /// The layout implementor QSDataLayoutControl supplies to its base control.
    /// </summary>
    public class QSLayoutControlImplementer : DevExpress.XtraLayout.LayoutControlImplementor
    {
        public QSLayoutControlImplementer(DevExpress.XtraLayout.LayoutControl pOwner) : base(pOwner)
        {
        }
    }
}
