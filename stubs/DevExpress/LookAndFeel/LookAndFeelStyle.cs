// Stand-in for DevExpress LookAndFeelStyle: only the members this code calls.
namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
}
