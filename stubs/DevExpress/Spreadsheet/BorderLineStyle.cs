// Stand-in for DevExpress BorderLineStyle: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum BorderLineStyle { None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, MediumDashed, DashDot, MediumDashDot, DashDotDot, MediumDashDotDot, SlantDashDot }
}
