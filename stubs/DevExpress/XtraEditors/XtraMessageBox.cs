// Stand-in for DevExpress XtraMessageBox: only the members this code calls. Modal: hands on to MessageBox.Show.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
}
