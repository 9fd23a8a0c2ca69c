// Stand-in for DevExpress IconSetType: only the members this code calls.
namespace DevExpress.Spreadsheet
{
    public enum IconSetType { Arrows3, ArrowsGray3, Flags3, TrafficLights13, TrafficLights23, Signs3, Symbols13, Symbols23, Stars3, Triangles3, Arrows4, Arrows5 }
}
