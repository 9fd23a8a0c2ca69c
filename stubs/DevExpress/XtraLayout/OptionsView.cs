// Stand-in for DevExpress OptionsView: only the members this code calls.
namespace DevExpress.XtraLayout
{
    public class OptionsView
    {
        public DevExpress.Utils.DefaultBoolean IsReadOnly { get; set; }
    }
}
