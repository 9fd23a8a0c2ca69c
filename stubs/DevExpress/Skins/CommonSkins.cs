// Stand-in for DevExpress CommonSkins: only the members this code calls.
using DevExpress.LookAndFeel;
namespace DevExpress.Skins
{
    public static class CommonSkins
    {
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => new Skin();
    }
}
