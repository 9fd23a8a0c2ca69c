// Stand-in for DevExpress PageOrientation: only the members this code calls.
namespace DevExpress.XtraPrinting.Native
{
    public enum PageOrientation { Default, Portrait, Landscape }
}
