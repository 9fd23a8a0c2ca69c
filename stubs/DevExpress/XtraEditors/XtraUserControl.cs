// Stand-in for DevExpress XtraUserControl: only the members this code calls.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
