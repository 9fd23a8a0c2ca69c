// Stand-in for DevExpress BrickBorderStyle: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public enum BrickBorderStyle { Inset, Outset, Center }
}
