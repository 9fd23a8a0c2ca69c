using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using BRAVEBEX.Licensing;
using BRAVEBEX.Proteus;

namespace Proteus
{
	public partial class ProteusAboutForm : XtraForm
	{
		public ProteusAboutForm()
		{
			InitializeComponent();
		}
		private void SetLabelText()
		{
			cVersionNumber.Text = Copyright.GetBuildNo()?.ToString();
			cSerialNumberLabel.Text = "Serial Number:";
            if (Program.License != null)
            {
                string SN = Program.License.LicenseKey;
                // Keys of 20 or more characters show only their first 20, as four groups of five
                // joined by dashes. For example, a 22-character key loses its last two characters
                // in the display. Shorter keys are shown unchanged.
                if (SN.Length >= 20)
                    SN = SN.Substring(0, 5) + "-" + SN.Substring(5, 5) + "-" + SN.Substring(10, 5) + "-" + SN.Substring(15, 5);
                cSerialNumber.Text = SN;
                // The stored name "Basic" is shown as "Standard Edition", and any other license
                // name is shown as stored.
                if(Program.License.License == "Basic")
                    cLicenseType.Text = "Standard Edition";
                else
                    cLicenseType.Text = Program.License.License;
                cLicensedToCompany.Text = Program.License.IssuedTo;
                cExpirationDate.Text = Program.License.Expires.ToShortDateString();
            }
            else
            {
                cSerialNumber.Text = "N/A";
                cLicenseType.Text = "N/A";
                cLicensedToCompany.Text = "N/A";
                cExpirationDate.Text = "N/A";
            }
			cVisitUsLabel.Text = "Visit us online at:";
			cHomePageLink.Text = "www.vendor.example";
            cInfoText.Text = "If you have any questions regarding Proteus, please feel free to contact us by e-mail: support@vendor.example";
			cCopyrightInfo.Text = Copyright.GetFullCopyrightText();
		}

		private void ProteusAboutForm_Load(object sender, EventArgs e)
		{
			SetLabelText();
			Text = "About " + Copyright.GetProductTitle();
		}

		private void cHomePageLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The link's own text becomes the host of the opened address, so the label text and
			// the target stay in step.
			System.Diagnostics.Process.Start(String.Format("http://{0}", cHomePageLink.Text));
		}

        private void cSerialNumber_DoubleClick(object sender, EventArgs e)
        {
            if (Program.License != null && !String.IsNullOrEmpty(Program.License.LicenseKey))
                Clipboard.SetText(Program.License.LicenseKey);
        }

        private void cSerialNumber_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LicenseValidatorForm p = new LicenseValidatorForm();
            p.LicenseToken = Program.License;
            // Only an OK result saves the token, so cancelling leaves both the stored license and
            // the labels unchanged.
            if(p.ShowDialog(this) == DialogResult.OK)
            {
                License.SaveLicense(p.LicenseToken);
                Program.License = p.LicenseToken;
                SetLabelText();
            }
        }
    }
}
