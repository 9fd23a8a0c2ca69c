// Stand-in for DevExpress OptionsItemText: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class OptionsItemText
    {
        public TextAlignMode TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
    }
}
