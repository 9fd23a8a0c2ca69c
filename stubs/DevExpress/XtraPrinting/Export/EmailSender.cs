// Stand-in for DevExpress EmailSender: only the members this code calls.
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Export
{
    // Plain: sending mail needs a mail client, so Send does nothing.
    public class EmailSender
    {
        public EmailSender(IWin32Window owner) { Owner = owner; }
        public IWin32Window Owner { get; }
        public void Send(string[] fileNames, EmailOptions options) { }
    }
}
