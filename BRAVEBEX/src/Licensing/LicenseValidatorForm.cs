/*
 * Collects a licence key, checks it locally and then with the licensing server, and closes with OK
 * only when the server answers a valid token. The LicenseToken setter fills the key box and
 * message before the dialog is shown. Any local or server failure shows its text and keeps the
 * dialog open for another try.
 */
using System;
using System.Windows.Forms;

namespace BRAVEBEX.Licensing
{
    /// <summary>
    /// Dialog where the user enters a licence key. OK validates the key with the licensing server
    /// (License.ValidateWithServer) and closes only when the answer is a valid token; otherwise the
    /// refusal is shown. Cancel leaves no token.
    /// </summary>
    public class LicenseValidatorForm : Form
    {
        private readonly TextBox cLicenseKey = new TextBox();
        private readonly Label cMessage = new Label();
        private readonly Button cOK = new Button();
        private readonly Button cCancel = new Button();

        public LicenseValidatorForm()
        {
            Text = "License";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(380, 130);
            Controls.Add(new Label { Text = "License key:", Left = 10, Top = 14, Width = 80 });
            cLicenseKey.SetBounds(95, 10, 275, 20);
            cMessage.SetBounds(10, 40, 360, 45);
            cOK.Text = "OK";
            cOK.SetBounds(214, 95, 75, 25);
            cOK.Click += cOK_Click;
            cCancel.Text = "Cancel";
            // Cancel closes the dialog through its DialogResult alone; no handler runs.
            cCancel.DialogResult = DialogResult.Cancel;
            cCancel.SetBounds(295, 95, 75, 25);
            Controls.AddRange(new Control[] { cLicenseKey, cMessage, cOK, cCancel });
            // Enter runs cOK_Click, and because cOK has no DialogResult, the form stays open until
            // the handler sets one.
            AcceptButton = cOK;
            CancelButton = cCancel;
        }

        /// <summary>
        /// The token shown when the dialog opens, and the validated token after OK.
        /// </summary>
        public QafLicenseService.LicenseToken LicenseToken
        {
            get { return gLicenseToken; }
            set
            {
                gLicenseToken = value;
                // A null token clears both the key box and the message.
                cLicenseKey.Text = value == null ? "" : value.LicenseKey;
                cMessage.Text = value == null ? "" : value.ErrorMessage;
            }
        }
        private QafLicenseService.LicenseToken gLicenseToken;

        private void cOK_Click(object sender, EventArgs e)
        {
            // A key typed as "ABCD-EFGH" is checked and sent as "ABCDEFGH".
            string wKey = cLicenseKey.Text.Trim().Replace("-", "");
            // The local checksum rejects mistyped keys before any server call.
            if (!License.IsValidChecksum(wKey))
            {
                cMessage.Text = "This is not a valid license key.";
                return;
            }
            try
            {
                QafLicenseService.LicenseToken wToken = License.ValidateWithServer(wKey);
                if (!wToken.IsValid)
                {
                    // A refusal with no server text falls back to a generic message.
                    cMessage.Text = String.IsNullOrEmpty(wToken.ErrorMessage) ? "This license is not valid." : wToken.ErrorMessage;
                    return;
                }
                // Writing the field skips the setter, so the text boxes are not rewritten; setting
                // DialogResult then closes the dialog.
                gLicenseToken = wToken;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // A failed server call shows only the exception's message.
                cMessage.Text = ex.Message;
            }
        }
    }
}
