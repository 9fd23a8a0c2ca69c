/*
 * Obtains, checks and stores the program's license token. GetSavedLicense reads a token from
 * registry values. ValidateLicense re-checks that token with the license web service and falls
 * back to local checks when the service fails. SaveLicense writes accepted tokens back as XML
 * after giving BeforeSaveLicense subscribers a chance to cancel. Tokens are bound to a machine ID
 * derived from the current user's SID mixed with fixed application bytes, keys carry a one-byte
 * checksum that must match that of Application.ProductName, and a manual exchange moves requests
 * and tokens as Base64 text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace BRAVEBEX.Licensing
{
    public class License
    {
        private const string VALID_KEY_CHARACTERS = "ABCDEFGHJKLMNPQRSTUVWXYZ0123456789";

        /// <summary>
        /// Static, so every subscriber sees every save in the process; SaveLicense raises it before
        /// each registry write.
        /// </summary>
        public static event EventHandler<BeforeSaveLicenseEventArgs> BeforeSaveLicense;

        protected static void OnBeforeSaveLicense(object sender, BeforeSaveLicenseEventArgs e)
        {
            // All handlers receive the same args object, so a later handler can clear a Cancel set
            // by an earlier one; the null check covers the case with no subscribers.
            if (BeforeSaveLicense != null) BeforeSaveLicense(sender, e);
        }


        /// <summary>
        /// Prefills the form with whatever GetSavedLicense finds, which may be null. On OK the
        /// form's token is saved and returned; any other result returns null without saving. A
        /// server error raised while GetSavedLicense checks a bare key propagates out of here.
        /// </summary>
        public static QafLicenseService.LicenseToken ShowLicenseDialog()
        {
            QafLicenseService.LicenseToken token = GetSavedLicense();
            LicenseValidatorForm f = new LicenseValidatorForm();
            f.LicenseToken = token;
            if (f.ShowDialog() == DialogResult.OK)
            {
                SaveLicense(f.LicenseToken);
                return f.LicenseToken;
            }

            return null;
        }

        private static QafLicenseService.LicenseToken GetSavedLicenseOld()
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Binder = new LicenseSerializationBinder();
            byte[] serializedToken = BRAVEBEX.Windows.RegistrySettings.GetByteArray("LicenseInfo", null);
            QafLicenseService.LicenseToken token = null;
            if (serializedToken != null)
            {
                System.IO.MemoryStream st = new System.IO.MemoryStream(serializedToken);
                token = formatter.Deserialize(st) as QafLicenseService.LicenseToken;
                st.Close();
            }
            else
            {
                string licenseKey = BRAVEBEX.Windows.RegistrySettings.GetStringValue("LicenseKey", null);
        
                if (!String.IsNullOrEmpty(licenseKey))
                {
                    licenseKey = licenseKey.Replace("-", "");
                    
                    //Check license key checksum, as a precaution.
                    if(IsValidChecksum(licenseKey))
                    {
                        token = ValidateWithServer(licenseKey);
                    }
                    else
                    {
                        token = new QafLicenseService.LicenseToken();
                        token.IsValid = false;
                        token.LicenseKey = licenseKey;
                    }
                }
            }

            return token;

        }

        /// <summary>
        /// Reads the license. Tries to read the serialized license token from the License registry value.
        /// If this does not work, tries to read old binary license info from the LicenseInfo registry value.
        /// Finally, if no other license has been found, tries to fetch the license key from the LicenseKey registry value.
        /// </summary>
        /// <returns></returns>
        private static QafLicenseService.LicenseToken GetSavedLicense()
        {
            System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(QafLicenseService.LicenseToken));
            byte[] serializedToken = BRAVEBEX.Windows.RegistrySettings.GetByteArray("License", null);
            QafLicenseService.LicenseToken token = null;
            if (serializedToken != null)
            {
                System.IO.MemoryStream st = new System.IO.MemoryStream(serializedToken);
                token = formatter.Deserialize(st) as QafLicenseService.LicenseToken;
                st.Close();
            }
            else
            {
                // Only reached when the XML value is absent. A binary token found here is
                // rewritten through SaveLicense, so the next read takes the XML path unless a
                // BeforeSaveLicense handler cancels the write.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binFormatter.Binder = new LicenseSerializationBinder();
                serializedToken = BRAVEBEX.Windows.RegistrySettings.GetByteArray("LicenseInfo", null);
                token = null;
                if (serializedToken != null)
                {
                    System.IO.MemoryStream st = new System.IO.MemoryStream(serializedToken);
                    token = binFormatter.Deserialize(st) as QafLicenseService.LicenseToken;
                    st.Close();
                    SaveLicense(token);
                }

                
            }

            // serializedToken was overwritten by the LicenseInfo read, so this branch runs only
            // when both License and LicenseInfo are missing.
            if (serializedToken == null)
            {
                string licenseKey = BRAVEBEX.Windows.RegistrySettings.GetStringValue("LicenseKey", null);

                if (!String.IsNullOrEmpty(licenseKey))
                {
                    // Dashes are stripped because IsValidChecksum demands exactly 20 characters; a
                    // key entered as five groups of four, such as ABCD-EFGH-JKLM-NPQR-STUV,
                    // becomes 20 characters.
                    licenseKey = licenseKey.Replace("-", "");

                    //Check license key checksum, as a precaution.
                    if (IsValidChecksum(licenseKey))
                    {
                        // A network or service error is rethrown by ValidateWithServer and leaves
                        // this method uncaught.
                        token = ValidateWithServer(licenseKey);
                    }
                    else
                    {
                        // A key that fails the checksum still yields a token: it is marked invalid
                        // but keeps the key, which ValidateLicense then sends to the server again.
                        token = new QafLicenseService.LicenseToken();
                        token.IsValid = false;
                        token.LicenseKey = licenseKey;
                    }
                }
            }

            // Null when no registry value holds license data.
            return token;

        }

        /// <summary>
        /// The token is written as given, whatever its IsValid state; the XML bytes go to the
        /// License value that GetSavedLicense reads first.
        /// </summary>
        public static void SaveLicense(QafLicenseService.LicenseToken vToken)
        {
            BeforeSaveLicenseEventArgs args = new BeforeSaveLicenseEventArgs();
            args.LicenseToken = vToken;
            args.Cancel = false;
            // sender is null because the event and this method are static.
            OnBeforeSaveLicense(null, args);
            if (!args.Cancel)
            {
                System.Xml.Serialization.XmlSerializer formatter = new System.Xml.Serialization.XmlSerializer(typeof(QafLicenseService.LicenseToken));
                System.IO.MemoryStream st = new System.IO.MemoryStream();
                formatter.Serialize(st, vToken);
                BRAVEBEX.Windows.RegistrySettings.SetValue("License", st.ToArray());
                st.Close();
            }

        }


        
        /// <summary>
        /// Order of steps: saved token, server re-check, optional dialog, then save or throw.
        /// Returns null when nothing is saved and pShowUI is false, or when the user cancels the
        /// dialog. An invalid final token throws with its ErrorMessage instead of returning.
        /// </summary>
        public static QafLicenseService.LicenseToken ValidateLicense(bool pShowUI)
        {
            QafLicenseService.LicenseToken token = GetSavedLicense();

            if (token != null)
            {
                try
                {
                    // Re-checks with the server even when the saved token looks valid; the
                    // server's answer replaces the saved token.
                    token = ValidateWithServer(token.LicenseKey);
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error checking license", ex);

                    // Offline fallback: the saved token is accepted if it was valid, has not
                    // expired and matches this machine's hardware ID. This early return skips
                    // SaveLicense.
                    bool tokenOk = IsLicenseValid(token);
                    if (tokenOk)
                    {
                        return token;
                    }

                    token.IsValid = false; //Force token to be invalid if license server is unavailable.
                }

            }

            if (pShowUI)
            {
                // The dialog appears only when there is no token or it failed; a valid token never
                // prompts.
                if (token == null || !token.IsValid)
                {
                    LicenseValidatorForm f = new LicenseValidatorForm();
                    f.LicenseToken = token;
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        token = f.LicenseToken;
                    }
                    else
                    {
                        // A cancelled dialog returns null rather than throwing, even when an
                        // invalid token existed.
                        return null;
                    }
                }
            }



            // Null here only when pShowUI is false and nothing was saved.
            if (token == null)
                return null;

            // A token returned by the dialog is judged only by its IsValid flag at this point.
            if (token.IsValid)
            {
                SaveLicense(token);
            }
            else
            {
                // A plain Exception, so callers must catch it to tell an invalid license from the
                // null result.
                throw new Exception(token.ErrorMessage);
            }


            return token;
        }

        /// <summary>
        /// Sends the key with the product name, version and this machine's hardware ID to the
        /// license web service. It then overwrites the service's IsValid with IsLicenseValid, which
        /// also requires an unexpired date and a matching hardware ID. Errors are logged and
        /// rethrown unchanged.
        /// </summary>
        internal static QafLicenseService.LicenseToken ValidateWithServer(string pLicenseKey)
        {
            try
            {
                // Turns off the Expect: 100-continue handshake; this is a process-wide setting
                // that affects every later HttpWebRequest.
                System.Net.ServicePointManager.Expect100Continue = false;
                QafLicenseService.LicenseService ls = new QafLicenseService.LicenseService();

                // Uses the system proxy with the logged-on user's default credentials.
                ls.Proxy = System.Net.WebRequest.GetSystemWebProxy();
                ls.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
                
                QafLicenseService.LicenseToken token = ls.ValidateLicense(pLicenseKey, Application.ProductName,
                    Application.ProductVersion,
                    GetHardwareID()
                    );

                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Verbose, "Successfully checked license with licensing server");


                token.IsValid = IsLicenseValid(token);
                return token;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Error, "Error validating license", ex);

                throw;
            }
        }

        /// <summary>
        /// Checks run in order: token present, server flag, expiry, hardware ID. The first failure
        /// is logged as a warning and returns false.
        /// </summary>
        private static bool IsLicenseValid(QafLicenseService.LicenseToken vToken)
        {
            if (vToken == null)
            {
                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Warning, "No license token to validate");
                return false;
            }

            if (!vToken.IsValid)
            {
                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Warning, "Token is not valid");
                return false;
            }

            // Compared with local time, so an Expires value with no time part fails from the start
            // of that day.
            if (vToken.Expires < DateTime.Now)
            {
                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Warning, String.Format("License expired on {0:yyyy-MM-dd}", vToken.Expires));
                return false;
            }
            // The ID is recomputed from the current user's SID on each call, so another Windows
            // account on the same machine produces a different ID.
            if (vToken.HardwareID != License.GetHardwareID())
            {
                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Warning, String.Format("License hardware ID does not match (License: {0}, Computer: {1}", vToken.HardwareID, License.GetHardwareID()));
                return false;
            }


            BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Verbose, "License is valid");
            return true;
        }

        /// <summary>
        /// Calculates the hardware ID based upon the users SID.
        /// </summary>
        /// <param name="pSsid">Administrators, Administrator SID, Process priority class</param>
        /// <param name="pApplicationID">Application ID to be included in the HardwareID, so that HardwareIDs are globally unique.</param>
        /// <returns></returns>
        public static String GetHardwareID(byte[] pSsid, byte[] pApplicationID)
        {
            return Convert.ToBase64String(CalculateHardwareID(pSsid, pApplicationID)).Trim(new char[]{'='}).ToUpper().Replace('O','0').Replace('I', '1');
                
        }

        public static String GetHardwareID(byte[] pSsid)
        {
            // Fixed bytes from a UTF-8 string literal are mixed into every ID, so the same SID
            // gives a different ID under a different literal.
            byte[] appID =System.Text.Encoding.UTF8.GetBytes("Example Software Ltd");
            return GetHardwareID(pSsid, appID);
        }

        public static String GetHardwareID()
        {
            
            // The form used by the license checks: the current user's SID combined with the fixed
            // application bytes.
            return GetHardwareID(GetSid());
            
        }


        /// <summary>
        /// Calculates the hardware ID based upon the users SID.
        /// </summary>
        /// <param name="pSsid">Administrators, Administrator SID, Process priority class</param>
        /// <param name="pApplicationID">Application ID to be included in the HardwareID, so that HardwareIDs are globally unique.</param>
        /// <returns></returns>
        private static byte[] CalculateHardwareID(byte[] pSsid, byte[] pApplicationID)
        {
            // Both inputs are folded to 8 bytes first, so len is always 8 and the modulo indexing
            // never wraps. The result is the bytewise XOR of the two.
            byte[] XSsid = XorTruncate(pSsid, 8);
            byte[] XAppID = XorTruncate(pApplicationID, 8);
            int len = Math.Max(XAppID.Length, XSsid.Length);
            byte[] ret = new byte[len];

            for (int i = 0; i < len; i++)
            {
                ret[i] = XSsid[i % XSsid.Length];
                ret[i] = (byte)(ret[i] ^ XAppID[i % XAppID.Length]);
            }

            return ret;


        }
        /// <summary>
        /// Xor's the bits in pData, so that it results in a given length.
        /// </summary>
        /// <param name="pData"></param>
        /// <param name="pNewLength"></param>
        /// <returns></returns>
        private static byte[] XorTruncate(byte[] pData, int pNewLength)
        {
            // Folds data of any length into pNewLength bytes. Shorter input repeats: {a,b,c}
            // folded to 8 gives a,b,c,a,b,c,a,b. Longer input wraps and XORs: ten bytes d0..d9
            // give d0^d8, d1^d9, then d2..d7. Empty pData makes i % pData.Length throw
            // DivideByZeroException.
            byte[] ret = new byte[pNewLength];


            for (int i = 0; i < Math.Max(pData.Length, pNewLength); i++)
            {
                ret[i % ret.Length] = (byte)(ret[i % ret.Length] ^ pData[i % pData.Length]);

            }

            return ret;
        }


        /// <summary>
        /// Gets the current users ssid.
        /// </summary>
        // ReSharper disable InconsistentNaming
        private static byte[] GetSid()
        // ReSharper restore InconsistentNaming
        {
            // Resolves the current Windows account name to its SecurityIdentifier.
            System.Security.Principal.NTAccount acct = new System.Security.Principal.NTAccount(System.Security.Principal.WindowsIdentity.GetCurrent().Name);

            System.Security.Principal.SecurityIdentifier id = (System.Security.Principal.SecurityIdentifier)acct.Translate(typeof(System.Security.Principal.SecurityIdentifier));
            // BinaryLength sizes the buffer exactly, and GetBinaryForm fills it from offset 0.
            byte[] ssid = new byte[id.BinaryLength];
            id.GetBinaryForm(ssid, 0);
            return ssid;
        }


        /// <summary>
        /// Gets the mac address of a network card.
        /// </summary>
        /// <returns></returns>
        public static byte[] GetMacAddress()
        {
            // Queries WMI adapter configurations and returns the MAC of the first IP-enabled
            // adapter. Colon-separated hex such as 00:1A:2B:3C:4D:5E parses into six bytes.
            System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                object value = mo.GetPropertyValue("MACAddress");
                object enabled = mo.GetPropertyValue("IPEnabled");
                // Skips adapters whose IPEnabled is missing, not a bool, or false.
                if (enabled != null && enabled is bool && (bool)enabled)
                {
                    string[] str = ((string)value).Split(':');

                    byte[] ret = new byte[str.Length];
                    for (int i = 0; i < str.Length; i++)
                    {
                        ret[i] = Byte.Parse(str[i], System.Globalization.NumberStyles.HexNumber);
                    }
                        


                    return ret;
                }
            }
            // When no adapter qualifies, a fixed 10-byte array is returned rather than null.
            return new byte[]{0,1,2,3,4,5,6,7,8,9};
        }

        /// <summary>
        /// Gets the processor ID. 
        /// </summary>
        /// <remarks>
        /// Note that this ID does not seem to be unique by default, atleast on Windows XP
        /// </remarks>
        /// <returns>A byte[] with the 
        /// processorid, or null if it can't
        /// be retrieved</returns>
        private static byte[] GetCpuID()
        {
            System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_Processor");
            System.Management.ManagementObjectCollection moc = mc.GetInstances();

            foreach (System.Management.ManagementObject mo in moc)
            {
                // Only the first processor instance that has a ProcessorId entry is used.
                object value = mo.Properties["ProcessorId"];
                
                if (value is System.Management.PropertyData)
                {
                    string str = ((System.Management.PropertyData)value).Value.ToString();
                    // The hex string is read two characters per byte, so a 16-character ID gives 8
                    // bytes; an odd trailing character is ignored.
                    byte[] ret = new byte[str.Length / 2];
                    for (int i = 0; i < ret.Length; i++)
                    {
                        ret[i] = Byte.Parse(str.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                    }
                    return ret;
                }
            }

            // Null only when WMI returns no processor instances.
            return null;
        }

        /// <summary>
        /// Logs a byte array as hex values.
        /// </summary>
        /// <param name="pCaption"></param>
        /// <param name="pValues"></param>
        private static void Log(string pCaption, byte[] pValues)
        {
            System.Collections.Generic.List<String> list = new System.Collections.Generic.List<String>();
            for (int i = 0; i < pValues.Length; i++)
            {
                // Hex without padding, so {10, 255} logs as A:FF.
                list.Add(pValues[i].ToString("X"));
            }


            BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Verbose, String.Format("{0}: {1}", pCaption, String.Join(":", list.ToArray())));
        }

        /// <summary>
        /// Expects the key with dashes removed; null or any length other than 20 fails.
        /// </summary>
        internal static bool IsValidChecksum(String pLicence)
        {
            if (pLicence == null)
                return false;

            if (pLicence.Length != (4*5))
                return false;

            // Both sides go through CheckSum's filtering, so spaces, lowercase i or o, and other
            // characters outside the alphabet in the product name are ignored.
            return CheckSum(pLicence) == CheckSum(Application.ProductName);
        }

        private static byte CheckSum(String pText)
        {
            String text = "";
            for (int i = 0; i < pText.Length; i++)
            {
                // The character is upper-cased before the test, so a lowercase key checks the same
                // as its uppercase form.
                if (VALID_KEY_CHARACTERS.Contains(Char.ToUpper(pText[i]).ToString()))
                    text += Char.ToUpper(pText[i]).ToString();
                

            }
    
            byte[] b = Encoding.UTF8.GetBytes(text);
            byte cs = 0;

            for (int i = 0; i < b.Length; i++)
            {
                // Each byte is added to its position mod 256, and the results are XORed. Example:
                // AB has bytes 65 and 66, giving terms 65 and 67, so the checksum is 65 ^ 67 = 2;
                // BA gives 66 ^ 66 = 0, so order matters.
                cs = (byte)(cs ^ ((i + b[i]) % 256));
            }

            return cs;
        }


        public static String GenerateLicenceKey(string pProductName)
        {
            // Builds a 20-character key from 19 random alphabet characters plus a final character
            // chosen so that its checksum matches the product name's, which is the test
            // IsValidChecksum applies.
            byte cs = CheckSum(pProductName);
            System.Security.Cryptography.RNGCryptoServiceProvider r = new System.Security.Cryptography.RNGCryptoServiceProvider();
            byte[] randomBytes = new byte[4];

            String licence = "";
            while (licence.Length < (4 * 5))
            {
                licence = "";

                for (int i = 0; i < (4 * 5) - 1; i++)
                {
                    r.GetBytes(randomBytes);
                    // Each character comes from a fresh 4-byte random value taken modulo 34.
                    licence += VALID_KEY_CHARACTERS[(int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)VALID_KEY_CHARACTERS.Length)].ToString();
                }


                // Tries each of the 34 characters as the last one. If none matches, licence stays
                // at 19 characters, the while condition still holds, and a new random prefix is
                // drawn.
                for (int i = 0; i < VALID_KEY_CHARACTERS.Length; i++)
                {
                    if (CheckSum(licence + VALID_KEY_CHARACTERS[i]) == cs)
                    {
                        licence += VALID_KEY_CHARACTERS[i].ToString();

                        return licence;
                    }
                }
            }

            return licence;
        }

        public static string ProcessManualRequest(string pRequest)
        {
            // The other side of GetManualLicenceRequest. It decodes the Base64 request, restores
            // it through the binder, and validates its own product, version and hardware ID with
            // the service. The token comes back binary-serialized as Base64, the format
            // Deserialize reads. IsLicenseValid is not applied, so the hardware ID is not compared
            // with this machine's.
            byte[] bytes = Convert.FromBase64String(pRequest);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Binder = new LicenseSerializationBinder();

            System.IO.MemoryStream mem = new System.IO.MemoryStream(bytes);
            // Any other type from this assembly passes the binder but fails this cast with
            // InvalidCastException.
            ManualLicenseRequest licReq = (ManualLicenseRequest)formatter.Deserialize(mem);

            // Same process-wide setting as in ValidateWithServer; no proxy is configured for this
            // call.
            System.Net.ServicePointManager.Expect100Continue = false;
            QafLicenseService.LicenseService ls = new QafLicenseService.LicenseService();
            QafLicenseService.LicenseToken token = ls.ValidateLicense(licReq.LicenseKey, licReq.ProductName, licReq.Version, licReq.HardwareID);

            // An invalid answer throws with the service's ErrorMessage, and nothing is serialized.
            if (!token.IsValid)
                throw new Exception("This license is not valid: " + token.ErrorMessage);

            mem = new System.IO.MemoryStream();
            formatter.Serialize(mem, token);
            mem.Position = 0;
            bytes = mem.ToArray();
            mem.Close();

            return Convert.ToBase64String(bytes);
        }


        public static String GetManualLicenceRequest(string pLicenseKey)
        {
            // Captures this machine's product name, version and hardware ID with the given key, so
            // the request describes the machine that creates it, not the one that later submits
            // it.
            ManualLicenseRequest token = new ManualLicenseRequest();

            token.ProductName = Application.ProductName;
            token.Version = Application.ProductVersion;
            token.LicenseKey = pLicenseKey;
            token.HardwareID = License.GetHardwareID();

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.MemoryStream mem = new System.IO.MemoryStream();
            formatter.Serialize(mem, token);
            mem.Position = 0;
            byte[] resp = mem.ToArray();
            mem.Close();

            return Convert.ToBase64String(resp);
        }

        public static QafLicenseService.LicenseToken Deserialize(string pResponse)
        {
            // Spaces and line breaks are removed so that text wrapped across lines or padded with
            // spaces still decodes. The restored token is not checked by IsLicenseValid here.
            byte[] bytes = Convert.FromBase64String(pResponse.Trim().Replace(" ", "").Replace("\r","").Replace("\n", ""));
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Binder = new LicenseSerializationBinder();

            System.IO.MemoryStream mem = new System.IO.MemoryStream(bytes);
            QafLicenseService.LicenseToken token = (QafLicenseService.LicenseToken)formatter.Deserialize(mem);
            mem.Close();
            return token;
        }

        /// <summary>
        /// Only allows types from this assembly to be deserialized from license data.
        /// </summary>
        private sealed class LicenseSerializationBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the simple assembly name is compared, so any version of this assembly
                // matches. A type name not found in it, or any other assembly, throws
                // SerializationException and aborts deserialization.
                System.Reflection.Assembly own = typeof(License).Assembly;
                Type type = null;
                if (new System.Reflection.AssemblyName(assemblyName).Name == own.GetName().Name)
                    type = own.GetType(typeName);

                if (type == null)
                    throw new System.Runtime.Serialization.SerializationException("Unexpected type in license data: " + typeName);

                return type;
            }
        }

    }
}
