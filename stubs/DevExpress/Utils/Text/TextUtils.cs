// Stand-in for DevExpress TextUtils: only the members this code calls (the code names its namespace only).
namespace DevExpress.Utils.Text
{
    public static class TextUtils { }
}
