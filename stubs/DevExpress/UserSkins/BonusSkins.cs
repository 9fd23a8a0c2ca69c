// Stand-in for DevExpress BonusSkins: only the members this code calls.
namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register() { }
    }
}
