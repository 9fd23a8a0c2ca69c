// Stand-in for DevExpress AnchorAlignment: only the members this code calls (names parsed from stored tile templates).
namespace DevExpress.Utils
{
    public enum AnchorAlignment { Default, Left, Top, Right, Bottom }
}
