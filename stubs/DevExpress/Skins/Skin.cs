// Stand-in for DevExpress Skin: only the members this code calls.
namespace DevExpress.Skins
{
    public class Skin
    {
    }
}
