using System;

namespace BRAVEBEX.Licensing.QafLicenseService
{
    /// <summary>
    /// The licence the licensing server answers for a key: stored (XML) in the registry and
    /// read back by License.GetSavedLicense.
    /// </summary>
    [Serializable]
    public class LicenseToken
    {
        public bool IsValid { get; set; }
        public string LicenseKey { get; set; }
        public string ErrorMessage { get; set; }
        public DateTime Expires { get; set; }
        public string HardwareID { get; set; }
        public string IssuedTo { get; set; }
        public string License { get; set; }
        public LicenseAttribute[] LicenseAttributes { get; set; }
    }

    [Serializable]
    public class LicenseAttribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
