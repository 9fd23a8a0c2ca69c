// Stand-in for DevExpress XtraForm: only the members this code calls.
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
