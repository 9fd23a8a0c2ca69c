// Stand-in for DevExpress SvgImage: only the members this code calls (the code names its namespace only).
namespace DevExpress.Utils.Svg
{
    public class SvgImage { }
}
