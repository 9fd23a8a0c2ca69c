// Stand-in for DevExpress WordWrap: only the members this code calls.
namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
}
