// Stand-in for DevExpress NativeMethods: only the members this code calls (the code names its namespace only).
namespace DevExpress.Utils.Drawing.Helpers
{
    public static class NativeMethods { }
}
