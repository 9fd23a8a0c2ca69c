// Stand-in for DevExpress SizeConstraintsType: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
}
