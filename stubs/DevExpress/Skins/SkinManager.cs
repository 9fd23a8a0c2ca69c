// Stand-in for DevExpress SkinManager: only the members this code calls.
namespace DevExpress.Skins
{
    public static class SkinManager
    {
        public static void EnableFormSkins() { }
    }
}
