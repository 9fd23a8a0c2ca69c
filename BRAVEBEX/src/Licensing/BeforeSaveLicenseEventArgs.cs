/*
 * Event data for License.BeforeSaveLicense: carries the token about to be written and a Cancel
 * flag that stops the write.
 */
using System;

namespace BRAVEBEX.Licensing
{
    public class BeforeSaveLicenseEventArgs : EventArgs
    {
        #region properties
        public bool Cancel { get; set; }
        #endregion

        #region properties
        public QafLicenseService.LicenseToken LicenseToken { get; set; }
        #endregion
    }
}
