// Stand-in for DevExpress BrickAlignment: only the members this code calls.
namespace DevExpress.XtraPrinting
{
    public enum BrickAlignment { None = 0, Near = 1, Center = 2, Far = 3 }
}
