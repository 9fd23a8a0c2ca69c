/*
 * Starts the Proteus desktop application: it sets up skins and logging, registers file types,
 * works out which product name to run under, validates the license, and then runs the main form.
 * The product name is looked up in this order: a license attribute, a ClickOnce URL parameter, a
 * /ProductName command-line switch, and then the licensed products found in the registry. When the
 * registry holds several, the user picks one in a dialog. License-derived settings are read
 * through GetLicenseAttribute from the static License, which Main fills in after validation.
 * BeforeSaveLicense is handled so that a newly saved license can switch the product name, create
 * shortcuts and restart the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Windows;
using BRAVEBEX.Proteus;
using System.Net;
using BRAVEBEX.Licensing;
using BRAVEBEX.UriExtensions;
using System.IO;
using BRAVEBEX.QA;
using DevExpress.XtraEditors;
using DevExpress.Skins;
using DevExpress.UserSkins;
using BRAVEBEX.Windows.Shell;
using BRAVEBEX.Licensing.QafLicenseService;

namespace Proteus
{
    static class Program
    {
        /// <summary>
        /// Obtient la valeur d'une propriété du token pour la licence courante.
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        public static string GetLicenseAttribute(string pName)
        {
            // Uses the static License, so it returns null until Main has assigned a validated
            // token.
            return GetLicenseAttribute(pName, License);
        }

        /// <summary>
        /// Assigned once in Main from ValidateLicense; the parameterless overloads of
        /// GetLicenseAttribute, GetProductName, CreateShortcuts and GetLicenseFolderPath all read
        /// it.
        /// </summary>
        public static LicenseToken License { get; set; }



        /// <summary>
        /// Obtient la valeur d'une propriété du token spécifié.
        /// </summary>
        /// <param name="pName"></param>
        /// <returns></returns>
        public static string GetLicenseAttribute(string pName, LicenseToken pToken)
        {
            // A missing token or attribute list gives null, the same result as an absent
            // attribute, so callers cannot tell these cases apart.
            if (pToken == null || pToken.LicenseAttributes == null)
            {
                return null;
            }
            // Takes the first attribute whose name matches exactly, with case counting; any later
            // duplicates are ignored.
            return pToken.LicenseAttributes.Where(v => v.Name == pName).Select(v => v.Value).FirstOrDefault();
        }

        /// <summary>
        /// Limite le nombre d'onglets pouvant être actifs à un instant T à la valeur de la propriété MaxTabs.
        /// </summary>
        public static int? LicenseMaxTabs
        {
            get
            {
                // Gives null when the attribute is absent or not an integer: "5" yields 5, while
                // "five" or an empty value yields null.
                string wTabs = GetLicenseAttribute("MaxTabs");
                if (!string.IsNullOrEmpty(wTabs))
                {
                    int wValue;
                    if (int.TryParse(wTabs, out wValue))
                        return wValue;
                }
                return null;
            }
        }

        /// <summary>
        /// Spécifie si Proteus est en lecture seule.
        /// </summary>
        public static bool LicenseReadOnly
        {
            get
            {
                // bool.TryParse accepts "true" or "false" in any letter case; any other text, or a
                // missing attribute, leaves the result false.
                string wReadOnly = GetLicenseAttribute("ReadOnly");
                if (!string.IsNullOrEmpty(wReadOnly))
                {
                    bool wValue;
                    if (bool.TryParse(wReadOnly, out wValue))
                    {
                        return wValue;
                    }
                }
                return false;
            }
        }


        /// <summary>
        /// Indique si l'application s'exécute dans une session Terminal Server (remote desktop), ou directement
        /// sur la machine.
        /// </summary>
        public static bool IsRemoteDesktop
        {
            get
            {
                return SystemInformation.TerminalServerSession;
            }
        }


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Text rendering has to be chosen before any window is created, so this comes first in
            // Main.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();
            BonusSkins.Register();
            SkinManager.EnableFormSkins();
            // Subscribed before any license is validated or saved, so every later SaveLicense
            // call, including the one in Main, passes through License_BeforeSaveLicense.
            BRAVEBEX.Licensing.License.BeforeSaveLicense += License_BeforeSaveLicense;
            string wLogFile = Log.GetLogFile();
            try
            {
                // No license is loaded yet at this point, so the name comes from ClickOnce, the
                // command line or the registry. This may show the selection dialog or throw
                // UserCancelException.
                RegistrySettings.ProductName = GetProductName();
                // HasLicenseKey only counts a product key that has this value, so writing it here
                // marks the product as installed.
                RegistrySettings.SetValue("Proteus.exe", Application.ExecutablePath);
                try
                {
                    // Setting up the file log can fail without stopping startup; the empty catch
                    // lets the application run without file or debug-output logging.
                    FileLogListener wFileLogListener = new FileLogListener(LogInfoType.Debug, wLogFile);
                    Log.Message += Log_Message;
                }
                catch { }
                Log.AddLogMessage(LogInfoType.Debug, "#################### Proteus Started ####################");
                try
                {
                    // A failure to register the file associations is logged only as a warning and
                    // does not stop startup.
                    RegisterFileAssociations();
                }
                catch (Exception wEx)
                {
                    Log.AddLogMessage(LogInfoType.Warning, "Error registering file associations", wEx);
                }
                {
                    try
                    {
                        // Each failure path throws, so that the catch below shows a single message
                        // and returns from Main without opening the main form.
                        License = BRAVEBEX.Licensing.License.ValidateLicense(true);
                        if (License == null)
                        {
                            throw new Exception("No license to run Proteus!");
                        }
                        else if (!License.IsValid)
                        {
                            throw new Exception("License is not valid");
                        }
                        else
                        {
                            // Warns when 14 or fewer days remain. For example, a license expiring
                            // 10 days after today shows "10 days".
                            if (License.Expires.Subtract(DateTime.Today).TotalDays <= 14)
                            {
                                MessageBox.Show(string.Format("Your license will expire in {0:0} days. Please contact your Proteus vendor for a renewal", License.Expires.Subtract(DateTime.Today).TotalDays));
                            }
                            // Once the license is known, the product name can come from its
                            // ProductName attribute and differ from the one chosen at startup. In
                            // that case the registry name is updated and the license is saved
                            // under it, which also fires License_BeforeSaveLicense.
                            if (GetProductName() != RegistrySettings.ProductName)
                            {
                                RegistrySettings.ProductName = GetProductName();
                                BRAVEBEX.Licensing.License.SaveLicense(License);
                            }
                            Log.AddLogMessage(LogInfoType.Debug, "Proteus license is OK");
                        }
                    }
                    catch (Exception wEx)
                    {
                        Log.AddLogMessage(LogInfoType.Debug, "Error validating license", wEx);
                        MessageBox.Show(wEx.Message + "\r\n\r\nPlease contact your Proteus vendor for a valid license");
                        return;
                    }
                }
                // Blocks until the main form closes; the closing log line is written only after a
                // normal exit.
                Application.Run(new frmMain(args));
                Log.AddLogMessage(LogInfoType.Debug, "#################### Proteus Closed Normally ####################");
            }
            catch (UserCancelException)
            {
                Log.AddLogMessage(LogInfoType.Debug, "#################### Proteus Canceled by User ####################");
                // User canceled. Nothing to do
            }
            catch (Exception wEx)
            {
                Log.AddLogMessage(LogInfoType.Error, wEx.ToString());
                Log.AddLogMessage(LogInfoType.Debug, "#################### Proteus Closed ABNORMALY ####################");
                MessageBox.Show("A critical error occured, and Proteus is unable to start.\r\n\r\n" + wEx.ToString(), "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Lets the user open the log file with the program the shell associates with it.
                if (MessageBox.Show("Do you wish to open error log file?", "Open Log", MessageBoxButtons.OKCancel) == DialogResult.OK)
                    System.Diagnostics.Process.Start(wLogFile);
            }
        }

        /// <summary>
        /// Ajoute les associations de fichiers .proteus et .proteusdata à Proteus
        /// </summary>
        private static void RegisterFileAssociations()
        {
            // Both extensions get the same content type, and both take their icon and open command
            // from the running executable.
            FileAssociation wAssociation = new FileAssociation(".proteus");
            wAssociation.ContentType = "application/proteus";
            wAssociation.Description = "Proteus Workspace";
            wAssociation.Name = "Proteus.Workspace";
            wAssociation.DefaultIcon = FileAssociation.GetIconPathFromCurrentExecutable();
            wAssociation.Verbs["open"] = FileAssociation.GetOpenCommandFromCurrentExecutable();
            wAssociation.Save();

            wAssociation = new FileAssociation(".proteusdata");
            wAssociation.ContentType = "application/proteus";
            wAssociation.Description = "Proteus Data Container";
            wAssociation.Name = "Proteus.DataContainer";
            wAssociation.DefaultIcon = FileAssociation.GetIconPathFromCurrentExecutable();
            wAssociation.Verbs["open"] = FileAssociation.GetOpenCommandFromCurrentExecutable();
            wAssociation.Save();

        }

        /// <summary>
        /// When a saved token implies a different product name, this switches the registry settings
        /// to that product, writes the executable path, and creates shortcuts.
        /// </summary>
        private static void License_BeforeSaveLicense(object sender, BeforeSaveLicenseEventArgs e)
        {
            if (e.LicenseToken != null)
            {
                // This is only true when a license was already loaded and its key differs from the
                // one being saved; the first save at startup never asks for a restart.
                bool wLicenseChanged = License != null && e.LicenseToken != null && License.LicenseKey != e.LicenseToken.LicenseKey;
                string wProductName = GetProductName(e.LicenseToken);
                if (wProductName != null)
                {
                    if (wProductName != RegistrySettings.ProductName)
                    {
                        RegistrySettings.ProductName = wProductName;
                        RegistrySettings.SetValue("Proteus.exe", Application.ExecutablePath);
                        // Create a new shortcut
                        string wShortcutPath = CreateShortcuts(e.LicenseToken);
                        if (wLicenseChanged)
                        {
                            if (MessageBox.Show("You have changed the Proteus license and Proteus will have to restart. Click OK to restart now", "Restart Proteus", MessageBoxButtons.OKCancel) == DialogResult.OK)
                            {
                                // Prefers the new Start Menu shortcut, because its /ProductName
                                // argument makes the new process pick the right product. Without a
                                // shortcut, the plain executable is started.
                                if (wShortcutPath != null)
                                    System.Diagnostics.Process.Start(wShortcutPath);
                                else
                                    System.Diagnostics.Process.Start(Application.ExecutablePath);
                                Application.Exit();
                            }
                        }
                    }
                }
                else
                {
                    // When no product name can be resolved for the token, the application is
                    // closed.
                    Application.Exit();
                }
            }
        }

        /// <summary>
        /// Returns the proper product name (it checks the license if available)
        /// </summary>
        /// <returns></returns>
        public static string GetProductName(LicenseToken pToken)
        {
            string wProductName = "Proteus";
            // A ProductName attribute on the token takes priority over every other source.
            if (GetLicenseAttribute("ProductName", pToken) != null)
            {
                wProductName = GetLicenseAttribute("ProductName", pToken);
                return wProductName;
            }

            // Check for ClickOnce Url parameters
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed &&
                AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData != null)
            {
                // We must have parameters
                string wClickOnceProductName = GetClickOnceUrlParameter("ProductName");
                if (!String.IsNullOrEmpty(wClickOnceProductName))
                {
                    return wClickOnceProductName;
                }
            }

            string[] wArgs = Environment.GetCommandLineArgs();
            foreach (string wArg in wArgs)
            {
                // Matches switches such as /ProductName="My App" or /productname:Tool. The name is
                // compared case-insensitively, and surrounding quotes are stripped, so the first
                // example yields My App.
                var wMatch = System.Text.RegularExpressions.Regex.Match(wArg, @"/(?<Name>[a-zA-Z0-9]+)\s*[:=]\s*(?<Value>.+)?");
                if (wMatch.Success)
                {
                    string wParameterName = wMatch.Groups["Name"].Value;
                    string wParameterValue = wMatch.Groups["Value"].Value;
                    if (wParameterValue.StartsWith("\"") && wParameterValue.EndsWith("\""))
                        wParameterValue = wParameterValue.Substring(1, wParameterValue.Length - 2);
                    if (wParameterName.ToLower() == "productname")
                    {
                        wProductName = wParameterValue;
                        return wProductName;
                    }
                }
            }

            // Check for different product names
            List<string> wProductNames = new List<string>();
            // Goes up two levels from the settings key and drops the hive. For a key named like
            // HKEY_CURRENT_USER\Software\Vendor\Proteus\Settings, this gives Software\Vendor,
            // whose subkeys are the candidate products.
            string wParentKey = Path.GetDirectoryName(Path.GetDirectoryName(RegistrySettings.BaseKey.Name)).Replace('/', '\\');
            wParentKey = wParentKey.Substring(wParentKey.IndexOf("\\") + 1);
            Microsoft.Win32.RegistryKey wRootKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(wParentKey);
            foreach (string wSubKeyName in wRootKey.GetSubKeyNames())
            {
                // Only subkeys that pass HasLicenseKey are counted; with none found, the default
                // name "Proteus" is used.
                if (HasLicenseKey(wRootKey.OpenSubKey(wSubKeyName)))
                    wProductNames.Add(wSubKeyName);
            }
            if (wProductNames.Count == 0)
            {
                return "Proteus";
            }
            else if (wProductNames.Count == 1)
            {
                return wProductNames[0];
            }
            else
            {
                // The selected product is kept in a static property, so the dialog appears at most
                // once per process after the user confirms a choice.
                if (SelectLicenseDialog.SelectedProduct != null)
                    return SelectLicenseDialog.SelectedProduct;

                // Select the product name to use
                SelectLicenseDialog wDialog = new SelectLicenseDialog();
                wDialog.AvailableProducts = wProductNames.ToArray();
                if (wDialog.ShowDialog(frmMain.Current) == DialogResult.OK)
                {
                    return SelectLicenseDialog.SelectedProduct;
                }
                else
                {
                    // Cancelling the dialog throws UserCancelException, which Main catches to end
                    // quietly.
                    throw new UserCancelException();
                }
            }
        }

        /// <summary>
        /// Vérifie si la clé de registre contient une licence
        /// </summary>
        /// <param name="pKey"></param>
        /// <returns></returns>
        private static bool HasLicenseKey(Microsoft.Win32.RegistryKey pKey)
        {
            // A product counts as licensed only when its Settings subkey has both a Proteus.exe
            // value and a License value stored as a byte array.
            if (pKey != null)
            {
                Microsoft.Win32.RegistryKey wSettingsKey = pKey.OpenSubKey("Settings");
                if (wSettingsKey != null)
                {
                    if (wSettingsKey.GetValue("Proteus.exe") != null)
                    {
                        object wValue = wSettingsKey.GetValue("License", null);
                        if (wValue != null && wValue is byte[])
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Obtains the correct product name
        /// </summary>
        /// <returns></returns>
        public static string GetProductName()
        {
            return GetProductName(License);
        }

        private static string GetClickOnceUrlParameter(string pParameterName)
        {
            // Only the first activation data entry is parsed as a URI; with no entries, null is
            // returned.
            string[] wUriString = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData;
            if (wUriString.Length != 0)
            {
                Uri wUri = new Uri(wUriString[0]);
                return wUri.GetQueryParameter(pParameterName, true);
            }
            return null;
        }

        /// <summary>
        /// Returns an empty array when there is no activation data.
        /// </summary>
        public static string[] GetClickOnceUrlParameters()
        {
            string[] wUriString = AppDomain.CurrentDomain.SetupInformation.ActivationArguments.ActivationData;
            if (wUriString.Length != 0)
            {
                Uri wUri = new Uri(wUriString[0]);
                return wUri.GetQueryParameterArray(true);
            }
            else return new string[0];
        }

        private static void Log_Message(object sender, MessageEventArgs e)
        {
            // Mirrors each log message to the debug output; any exception while writing is
            // swallowed so logging never breaks the caller.
            try
            {
                System.Diagnostics.Debug.WriteLine("LOG/" + e.Type + ": " + e.Message);
            }
            catch { 
                // Si pas de stream out dispo, ca empêche d'écrire en console...
            }
        }


        internal static string CreateShortcuts()
        {
            return CreateShortcuts(License);
        }

            /// <summary>
            /// Builds shortcuts only when the license has a ShortcutIconUrl; otherwise it returns
            /// null and the restart path falls back to the executable.
            /// </summary>
            internal static string CreateShortcuts(LicenseToken pLicense)
        {
            if (pLicense != null)
            {
                // The company and product names fall back to the assembly's values when the
                // license lacks them.
                string wProductName = GetLicenseAttribute("ProductName", pLicense) ?? Application.ProductName; ;
                string wCompanyName = GetLicenseAttribute("CompanyName", pLicense) ?? Application.CompanyName;
                string wIconUrl = GetLicenseAttribute("ShortcutIconUrl", pLicense);
                if (wIconUrl != null)
                {
                    string wLicenseFolder = GetLicenseFolderPath(pLicense);
                    // The icon is stored in the license folder under the URL's file name, so a URL
                    // ending in /icons/app.ico becomes app.ico in that folder.
                    string wIconPath = Path.Combine(wLicenseFolder, Path.GetFileName(wIconUrl));
                    try
                    {
                        // A failed download is only logged; the shortcut is still created, using
                        // the default icon.
                        WebClient wLoader = new WebClient();
                        wLoader.DownloadFile(wIconUrl, wIconPath);
                    }
                    catch (Exception wEx)
                    {
                        Log.AddLogMessage(LogInfoType.Warning, "Unable to download icon file", wEx);
                    }

                    ShellLink wShortcut = new ShellLink();
                    string wProductNameParameter = GetLicenseAttribute("ProductName", pLicense);
                    wShortcut.Target = Application.ExecutablePath;
                    if (wProductNameParameter != null)
                        wShortcut.Arguments = " /ProductName=\"" + wProductNameParameter + "\"";
                    if (File.Exists(wIconPath))
                        wShortcut.IconPath = wIconPath;
                    // Save to desktop
                    wShortcut.Save(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), wProductName + ".lnk"));
                    // Save to startmenu
                    string wStartMenuFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), wCompanyName);
                    if (!Directory.Exists(wStartMenuFolder))
                        Directory.CreateDirectory(wStartMenuFolder);
                    // The Start Menu path is the one returned, and License_BeforeSaveLicense uses
                    // it to restart.
                    string wStartMenuPath = Path.Combine(wStartMenuFolder, wProductName + ".lnk");
                    wShortcut.Save(wStartMenuPath);
                    return wStartMenuPath;
                }
            }
            return null;
        }


        /// <summary>
        /// Obtient une référence au dossier de la licence courante
        /// </summary>
        /// <returns></returns>
        public static string GetLicenseFolderPath()
        {
            return GetLicenseFolderPath(License);
        }

        /// <summary>
        /// Obtient une référence au dossier de la licence spécifiée
        /// </summary>
        /// <returns></returns>
        public static string GetLicenseFolderPath(LicenseToken pLicense)
        {
            // The folder is AppData\Proteus\<license key>, so each license key gets its own
            // folder, which is created when missing.
            string wProteusFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Proteus\\" + pLicense.LicenseKey);
            if (!Directory.Exists(wProteusFolder))
                Directory.CreateDirectory(wProteusFolder);
            return wProteusFolder;
        }

        public static void OpenWorkspace(string pCaption, string pFocusedTool, string pFilter)
        {
            // Passes the call to the current main form instance.
            frmMain.Current.OpenWorkspace(pCaption, pFocusedTool, pFilter);
        }

    }
}
