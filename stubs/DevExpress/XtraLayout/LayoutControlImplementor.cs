// Stand-in for DevExpress LayoutControlImplementor: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class LayoutControlImplementor
    {
        public LayoutControlImplementor(LayoutControl owner) { Owner = owner; }
        public LayoutControl Owner { get; }
    }
}
