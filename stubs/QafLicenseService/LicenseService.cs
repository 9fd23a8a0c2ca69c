// Stand-in for the licensing web service (the licence server can't be had here).
// It always refuses: every key gets an invalid token with an error message.
using System;
using System.Net;

namespace BRAVEBEX.Licensing.QafLicenseService
{
    public class LicenseService
    {
        public IWebProxy Proxy { get; set; }

        public LicenseToken ValidateLicense(string pLicenseKey, string pProduct, string pVersion, string pHardwareId)
        {
            return new LicenseToken
            {
                IsValid = false,
                LicenseKey = pLicenseKey,
                HardwareID = pHardwareId,
                ErrorMessage = "The licensing server refused this license key."
            };
        }
    }
}
