using System;
using System.Text;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The web browser (BROWSER) of data layouts: shows a bound address (NavigateUrl) or bound HTML (HTMLContent).
    /// </summary>
    public class QSWebBrowserControl : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly WebBrowser cWebBrowser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
        private string gNavigateUrl = "";
        private string gHTMLContent = "";
        private string gAuthorizationHeader = null;

        public QSWebBrowserControl()
        {
            Controls.Add(cWebBrowser);
        }

        public string NavigateUrl
        {
            get { return gNavigateUrl; }
            set
            {
                gNavigateUrl = value ?? "";
                if (gNavigateUrl.Length == 0) cWebBrowser.Navigate("about:blank");
                else cWebBrowser.Navigate(gNavigateUrl, null, null, gAuthorizationHeader);
            }
        }

        public string HTMLContent
        {
            get { return gHTMLContent; }
            set { gHTMLContent = value ?? ""; cWebBrowser.DocumentText = gHTMLContent; }
        }

        /// <summary>
        /// Sends the credentials (basic authentication, the user as domain\user when a domain is given) with every address
        /// navigated to from now on.
        /// </summary>
        public void SetAuthentication(string pUser, string pPassword, string pDomain)
        {
            string vUser = string.IsNullOrEmpty(pDomain) ? pUser : pDomain + "\\" + pUser;
            gAuthorizationHeader = "Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(vUser + ":" + pPassword)) + "\r\n";
        }
    }
}
