// Stand-in for DevExpress OptionsLayoutBase: only the members this code calls.
namespace DevExpress.Utils
{
    public class OptionsLayoutBase
    {
        public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase();
    }
}
