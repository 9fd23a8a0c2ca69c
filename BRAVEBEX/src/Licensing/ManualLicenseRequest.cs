/*
 * Plain serializable record holding key, hardware ID, product name and version; it carries a
 * license request through the Base64 text exchange.
 */
using System;

namespace BRAVEBEX.Licensing
{
    /// <summary>
    /// Used in manual license requests.
    /// </summary>
    [Serializable()]
    public class ManualLicenseRequest
    {

        public String LicenseKey { get; set; }
        public String HardwareID { get; set; }
        public String ProductName { get; set; }
        public string Version { get; set; }
    }
}
