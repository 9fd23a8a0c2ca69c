/*
 * Runs the login dialog: it connects a file storage provider to a repository folder, checks the
 * repository version (offering an upgrade where allowed), authenticates the user, fills the
 * workspace list, and on OK loads the chosen workspace and saves the choices to the registry. The
 * constructor connects Storage to the last used folder, and the Load handler then loads the
 * repository, restores remembered credentials and tries a silent login. Any edit to the
 * credentials calls cUsername_TextChanged, which locks the workspace list until Authenticate
 * succeeds. Authentication, the workspace list and the OK step use
 * Configuration.Repository.Current, while version checks and messages use this form's Repository
 * property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Garlevan.Project;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Offline;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using BRAVEBEX.Windows;

namespace BRAVEBEX.Proteus
{
    /// <summary>
    /// After ShowDialog the caller reads the outcome from Workspace, ConfigurationName, UserName,
    /// Password, OfflineData and OfflineWorkspace; these are written only by the OK handler and the
    /// offline prompt.
    /// </summary>
    public class LoginForm : XtraForm
    {
        /// <summary>
        /// Set by the caller through ConfigurationName or SetWorkspace to choose which workspace is
        /// preselected, and replaced with the selected workspace's name when OK is clicked.
        /// </summary>
        private string gConfigurationName;
        private string gUserName;
        private string gPassword;
        /// <summary>
        /// Backing field for Workspace; it is written only after LoadWorkspace succeeds in the OK
        /// handler, so it stays null if the dialog is cancelled.
        /// </summary>
        private Workspace gWorkspace;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private LabelControl cRepositoryLabel;
        private MemoEdit cWorkspaceDescription;
        private TextEdit cUsername;
        private TextEdit cPassword;
        private CheckEdit cRememberPassword;
		private PictureBox cPicture;
        private LabelControl labelControl3;
        private LabelControl cProteusLabel;
        private LabelControl cWelcomeUserLabel;
        private LabelControl cPasswordLabel;
        private LabelControl cUsernameLabel;
        private LabelControl cWorkspaceLabel;
        private PanelControl panelControl1;
        private ComboBoxEdit cWorkspace;
        private SimpleButton cContinueButton;
        private SimpleButton cCancelButton;
        private SimpleButton cOKButton;
        private MRUEdit cRepositoryLink;
        /// <summary>
        /// Used only as fallbacks when Remember Password is on and the registry has no stored
        /// username or password.
        /// </summary>
        private string gDemoUserLogin = "Demo";
        private string gDemoUserPassword = "Demo";
        private int gAccessBits = 0;

        /// <summary>Retrieves the workspace that was accessed</summary>
        public Workspace Workspace
        {
            get
            {
                return gWorkspace;
            }

            private set
            {
                gWorkspace = value;
            }
        }

        /// <summary>Retrives the formerly selected repository</summary>
        public Repository Repository { get; set; }

        /// <summary>Determines whether this form allows upgrading an incompatible repository</summary>
        public bool AllowUpgrade { get; set; }

        /// <summary>Determines whether this form allows using local offline data</summary>
        public bool AllowOfflineData { get; set; }

        /// <summary>Determines whether the selected workspace will use downloaded offline data</summary>
        public bool OfflineData { get; private set; }

        /// <summary>Determines which offline workspace (if any) is downloaded as offline data in the selected repository</summary>
        public OfflineWorkspace OfflineWorkspace { get; set; }

        /// <summary>
        /// Builds the controls and sets the window title and footer label from the registered
        /// product title; the public constructor chains to it.
        /// </summary>
        private LoginForm()
        {
            InitializeComponent();
            
			// Get registered product name, set up form title and get some strings in sync
			this.Text = "Log in to " + Copyright.GetProductTitle();
            cProteusLabel.Text = Copyright.GetProductTitleWithBuildNo();
        }

        /// <summary>
        /// Needs a storage provider, because the Load handler, the OK handler and repository
        /// validation all call Storage without a null check. pOfflineData is copied to OfflineData;
        /// when it is true, the caller must also set OfflineWorkspace before the form loads.
        /// </summary>
        public LoginForm(BRAVEBEX.Proteus.Configuration.Storage.FileStorageProvider pStorage,
            bool pOfflineData)
            : this()
        {
            Skin lUISkin = CommonSkins.GetSkin(LookAndFeel.ActiveLookAndFeel);

            // Get MRU list	
            string lMRU = RegistrySettings.GetStringValue("FileStorageLocationMRU");
            if (lMRU != null)
            {
                // The MRU list is one registry string with '|' between paths, the same format the
                // OK handler writes. For example, "C:\A|D:\B" becomes two drop-down entries.
                string[] lFilePath = lMRU.Split('|');
                cRepositoryLink.Properties.Items.AddRange(lFilePath);
            }

            Storage = pStorage;

            // An already connected provider is left as it is. Otherwise the last saved folder is
            // tried, but only if it still exists on disk, so a removed folder leaves Storage
            // unconnected.
            if (!Storage.IsConnected)
            {
                string lFileLocation = RegistrySettings.GetStringValue("FileStorageLocation");
                if (!string.IsNullOrEmpty(lFileLocation) && Directory.Exists(lFileLocation))
                    Storage.Connect(lFileLocation);
            }

            OfflineData = pOfflineData;
        }

        /// <summary>
        /// Replaces the splash image set in the designer. Image.FromFile throws if the file is
        /// missing or is not a valid image.
        /// </summary>
        public void SetImage(string pImageFileName)
        {
            cPicture.Image = Image.FromFile(pImageFileName);
        }

        public void SetImageUrl(string pUrl)
        {
            // PictureBox.LoadAsync fetches the image in the background, so the picture changes
            // after this call returns.
            cPicture.LoadAsync(pUrl);
        }

        public string ConfigurationName
        {
            get { return gConfigurationName; }
            set { gConfigurationName = value; }
        }
        public string UserName
        {
            get { return gUserName; }
            set { gUserName = value; }
        }
        public string Password
        {
            get { return gPassword; }
            set { gPassword = value; }
        }
        public int AccessBits
        {
            get { return gAccessBits; }
            set { gAccessBits = value; }
        }

        /// <summary>
        /// Lets the caller lock the repository field so the user cannot change the repository the
        /// dialog opens.
        /// </summary>
        public bool RepositorySelectorEnabled
        {
            get { return cRepositoryLink.Enabled; }
            set { cRepositoryLink.Enabled = value; }
        }

        /// <summary>
        /// The OK button has DialogResult.OK set in the designer, so the dialog closes unless a
        /// path below resets DialogResult to None.
        /// </summary>
        private void cOKButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.SelectedWorkspace != null)
                {
                    // Repository exists, now check version
                    if (Storage.IsValidRepositoryVersion())
                    {
                        // These fields are filled before offline detection and loading. If a later
                        // step is cancelled or throws, they keep the values of this attempt while
                        // the dialog stays open.
                        gConfigurationName = SelectedWorkspace.Name;
                        gUserName = cUsername.Text;
                        gPassword = cPassword.Text;

                        // If repository is not downloaded offline, detect the offline data associated with selected configuration
                        bool lIsOriginallyOfflineData = Repository.IsOfflineData;

                        if (!lIsOriginallyOfflineData && AllowOfflineData)
                            DetectOfflineData();

                        // The workspace is loaded only after offline detection so that a Yes
                        // answer has already switched the repository to offline data.
                        Workspace lWorkspace = Repository.Current.Storage.LoadWorkspace(SelectedWorkspace);
                        Workspace = lWorkspace;
                        // The loaded workspace is added to the shared repository's
                        // LoadedWorkspaces list, so each successful OK adds one entry.
                        Configuration.Repository.Current.LoadedWorkspaces.Add(lWorkspace);

                        if (!lIsOriginallyOfflineData)
                        {
                            RegistrySettings.SetValue("FileStorageLocation", Repository.RepositoryPath);

                            // MRU
                            string[] lMRU = cRepositoryLink.Properties.Items.Cast<string>().ToArray();
                            // Convert To String	
                            var lResult = String.Join("|", lMRU);
                            RegistrySettings.SetValue("FileStorageLocationMRU", lResult);
                            RegistrySettings.SetValue("LastUsername", cUsername.Text); 
                            // The key includes the repository path, so each repository remembers
                            // its own last workspace. Both the Load handler and Authenticate read
                            // it back.
                            RegistrySettings.SetValue("LastConfiguration_" + Repository.RepositoryPath, SelectedWorkspace.Name);
                            RegistrySettings.SetValue("RememberPassword", cRememberPassword.Checked);

                            // The password is only written when remembering is on; unchecking does
                            // not remove an earlier stored password, but the load path ignores it
                            // while RememberPassword is false.
                            if(cRememberPassword.Checked)
                                RegistrySettings.SetEncryptedStringValue("LastPassword", cPassword.Text);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("Incompatible repository version: Is version {0}, requires version {1}. Please upgrade {2} or choose another repository",
                            this.Repository.Version, Storage.GetStorageVersion(), this.Repository.RepositoryPath));
                        // Resetting DialogResult to None keeps the dialog open; the OK button's
                        // designer-assigned DialogResult would otherwise close it even though the
                        // login did not complete.
                        this.DialogResult = DialogResult.None;
                    }
                }
                else
                {
                    // With workspaces listed but none selected, the dialog stays open. With an
                    // empty list, the message is shown but DialogResult keeps the button's OK, so
                    // the dialog closes with Workspace unset; the answer to the OK/Cancel box is
                    // not read.
                    if (this.Workspaces.Length != 0)
                    {
                        MessageBox.Show("Please select a Workspace from the list above.", "Select Workspace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.DialogResult = DialogResult.None;
                    }
                    else
                        MessageBox.Show("Please note: No Workspaces have been defined yet for this repository.", "No Workspaces defined for selected repository", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                }
            }
            catch (LoginCancelledException)
            {
                // Cancel in the offline prompt lands here and keeps the dialog open instead of
                // closing it with OK.
                this.DialogResult = DialogResult.None;
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Login Error: " + GeneralUtil.GetCustomExceptionMessage(ex));
                // Any other failure is only logged, and the dialog stays open so the user can
                // correct the choice.
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Offers offline data only when the storage's folder holds an offline download. A null
        /// result from OfflineWorkspace.Load skips the prompt.
        /// </summary>
        private void DetectOfflineData()
        {
            if (Storage != null)
            {
                //Load the data directory 
                OfflineWorkspace lOfflineWorkspace = OfflineWorkspace.Load(Storage.RepositoryFolder);

                if (lOfflineWorkspace != null)
                {
                    // Offline data is only offered when it belongs to the workspace being opened;
                    // a folder holding another workspace's download is ignored.
                    if (lOfflineWorkspace.Workspace == SelectedWorkspace.Name)
                    {
                        // The default button is No, so pressing Enter keeps online data. Cancel or
                        // closing the box throws LoginCancelledException to abort the whole OK
                        // click.
                        switch (MessageBox.Show("This workspace contains offline data. Do you want to work offline?",
                            "Use offline data?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        {
                            case DialogResult.Yes:
                                // A Yes sets the form's OfflineWorkspace and OfflineData and the
                                // repository's IsOfflineData flag before the OK handler calls
                                // LoadWorkspace.
                                OfflineWorkspace = lOfflineWorkspace;
                                OfflineData = true;
                                Repository.IsOfflineData = true;
                                break;

                            case DialogResult.No:
                                break;

                            default:
                                throw new LoginCancelledException();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The file storage provider passed to the constructor. Connect, LoadRepository, Create and
        /// GetWorkspaceDescription are all called on it here.
        /// </summary>
        private FileStorageProvider Storage { get; set; }

        public void ShowAuthenticationControls(bool pShow)
        {
            // The shift is relative to the current layout, so it is zero when visibility already
            // matches; showing moves the repository row up 26 pixels and shrinks the picture by
            // 26, hiding reverses it, so repeated calls never drift.
            int lDistance = (pShow == cUsernameLabel.Visible ? 0 : (pShow ? -26 : 26));

            cRememberPassword.Visible = cContinueButton.Visible = cPassword.Visible = cPasswordLabel.Visible = cUsername.Visible = cUsernameLabel.Visible = pShow;
            // Example with the designer layout, where the credential row is visible: hiding gives
            // a distance of 26, so the repository label moves from 332 to 358, the field from 329
            // to 355, and the picture height grows from 306 to 332, filling the space the
            // credential row used.
            cRepositoryLabel.Top = cRepositoryLabel.Top + lDistance;
            cRepositoryLink.Top = cRepositoryLink.Top + lDistance;
            cPicture.Height = cPicture.Height + lDistance;
        }

        /// <summary>
        /// Runs once when the form first loads. It needs Storage set, and it needs OfflineWorkspace
        /// set whenever OfflineData is true.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The form is shown and pumped before connecting so the user sees the dialog while
                // the repository loads and any version or upgrade prompt appears over it instead
                // of over nothing.
                this.Show();
                Application.DoEvents();

                // LoadRepository runs only when Connect(false) returns true. Otherwise Repository
                // keeps whatever the caller assigned, which may be null.
                if (Storage.Connect(false))
                {
                    LoadRepository();
                }

                if (Repository != null)
                {
                    // The form's OfflineData flag is copied onto the repository, so a repository
                    // supplied by the caller takes the offline mode chosen at construction.
                    Repository.IsOfflineData = OfflineData;
                    cRepositoryLink.Text = Repository.ToString();
                    if (OfflineData)
                    {
                        SetSelectedWorkspaceByName(OfflineWorkspace.Workspace);
                    }
                }

                cRepositoryLink.ToolTip = cRepositoryLink.Text;

                // The registry value, defaulting to false, replaces the designer's default of
                // checked.
                cRememberPassword.Checked = RegistrySettings.GetBooleanValue("RememberPassword", false);

                if (cRememberPassword.Checked)
				{
                    // When remembering is on, missing registry values fall back to the demo
                    // credentials.
                    cUsername.Text = RegistrySettings.GetStringValue("LastUsername", gDemoUserLogin);
                    cPassword.Text = RegistrySettings.GetEncryptedStringValue("LastPassword", gDemoUserPassword);
                }

                // Authentication runs without error messages either when the repository has no
                // users or when both fields are already filled, so a remembered login reaches the
                // workspace list without a click.
                if ((Repository != null && Repository.AccessControl.Users.Count == 0) || (cUsername.Text.Trim().Length > 0 && cPassword.Text.Length > 0))
                {
                    // Authenticate with the entered values
                    Authenticate(false);

                    // Errors while restoring the selection are ignored. For example, when the
                    // fields are filled but Repository is null, reading RepositoryPath throws here
                    // and the dialog still opens with nothing selected.
                    try
                    {
                        if (string.IsNullOrEmpty(ConfigurationName))
                            SetSelectedWorkspaceByName(RegistrySettings.GetStringValue("LastConfiguration_" + Repository.RepositoryPath, ""));
                        else
                            SetSelectedWorkspaceByName(ConfigurationName);
                    }
                    catch (Exception) { }
                }

                // Offline mode selects the offline workspace again with selection disabled,
                // overriding whatever the last-used choice selected above.
                if (OfflineData)
                {
                    SetSelectedWorkspaceByName(OfflineWorkspace.Workspace, false);
                }
            }
            catch (IncompatibleVersionException ex)
            {
                MessageBox.Show(string.Format("Incompatible repository version: Is version {0}, requires version {1}. Please upgrade {2} or choose another repository",
                                               ex.RepositoryVersion, ex.MaxSupportedVersion, Copyright.GetProductTitle()));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in Login: " + ex.Message);
            }
        }

        /// <summary>
        /// Loads the repository for the connected storage and sets up the credential controls
        /// according to the repository's security model and user count. It is called from the Load
        /// handler and after the repository field validates.
        /// </summary>
        private void LoadRepository()
        {
            // Kept as strings only for the upgrade and conflict messages.
            string lStorageVersion = Storage.GetStorageVersion().ToString();
            string lProviderVersion = Storage.GetProviderVersion().ToString();
            // The fallback branch only runs when Storage is null, but the calls above already
            // dereference Storage, so in practice this is always RepositoryFolder.
            string lRepositoryFolder = (Storage != null ? Storage.RepositoryFolder : Storage.ToString());

            if (Storage.IsValidRepositoryVersion())
            {
                Repository = Storage.LoadRepository(false);
            }
            else
            {
                // A lower storage version than the provider's means the repository can be
                // upgraded; a higher one means it was written by a newer program and is refused.
                if (Storage.GetStorageVersion() < Storage.GetProviderVersion())
                {
                    if (AllowUpgrade)
                    {
                        if (MessageBox.Show(string.Format("The repository you are trying to open at {0} needs to be upgraded before you can use it with this version of Proteus.\r\n\r\n" +
                                                          "If you chose to upgrade the repository, it CAN NO LONGER BE USED with earlier Proteus versions.\r\n\r\n" +
                                                          "Do you wish to upgrade from version '{1}' to version '{2}'?", lRepositoryFolder, lStorageVersion, lProviderVersion),
                            "Upgrade Repository?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)

                            Repository = Storage.LoadRepository(true);
                    }
                    else
                    {
                        MessageBox.Show(string.Format("The repository you are trying to open at {0} needs to be upgraded (from version {1} to {2}) before you can use it with this version of Proteus.\r\n\r\n" +
                                                          "Please contact your Proteus administrator or choose to open another repository.", lRepositoryFolder, lStorageVersion, lProviderVersion),
                           "Version Conflict", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        Repository = null;
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("The repository you are trying to open at {0} was made for a newer version of Proteus.\r\n\r\n" +
                                                  "Please obtain a newer version of Proteus, or choose to open another repository.", lRepositoryFolder),
                           "Version Conflict", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Repository = null;
                }
            }

            // The field, tooltip and credential editors are kept in step with whether a repository
            // loaded.
            if (Repository != null)
            {
                cRepositoryLink.Text = Repository.ToString();
                cRepositoryLink.ToolTip = cRepositoryLink.Text;
                cUsername.Enabled = cPassword.Enabled = true;

                if (Repository.AccessControl.SecurityModel == Configuration.Security.SecurityModelEnum.Proteus)
                {
                    // Clearing the workspace selection state first so a previous repository's list
                    // cannot be used with the new one.
                    cUsername_TextChanged(null, null);
                    // A repository with users shows the credential row and waits for Continue,
                    // Tab-out or Enter. One without users hides the row.
                    if (Repository.AccessControl.Users.Count > 0)
                    {
                        ShowAuthenticationControls(true);
                        cUsername_TextChanged(cUsername, EventArgs.Empty);
                    }
                    else
                    {
                        ShowAuthenticationControls(false);
                        // Repositories with no users authenticate immediately with whatever is in
                        // the fields, hiding the credential controls.
                        Authenticate(false);
                    }
                }
                else
                {
                    ShowAuthenticationControls(false);
                    // Other security models do not use the name and password entered here, so
                    // authentication runs at once and errors are shown.
                    Authenticate(true);
                }
            }
            else
            {
                // Without a repository the credential editors are disabled, and the call below
                // also disables Continue and OK.
                cRepositoryLink.Text = null;
                cRepositoryLink.ToolTip = null;
                cUsername.Enabled = cPassword.Enabled = false;
                cUsername_TextChanged(null, null);
            }
        }

        /// <summary>
        /// Continue is enabled only when a repository is loaded. The sender is not used, so other
        /// code calls this directly with null.
        /// </summary>
        private void cUsername_TextChanged(object sender, EventArgs e)
        {
            // Any change to the credentials invalidates the previous authentication: the workspace
            // list is locked and OK disabled until Continue authenticates again.
            ShowConfiguration(false);

            cContinueButton.Enabled = Repository != null;
            cOKButton.Enabled = false;
        }

        private void cContinueButton_Click(object sender, EventArgs e)
        {
            Authenticate(true);
        }

        /// <summary>
        /// Password edits reset the dialog the same way username edits do.
        /// </summary>
        private void cPassword_TextChanged(object sender, EventArgs e)
        {
            cUsername_TextChanged(null, null);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // See http://blogs.msdn.com/b/vapur/archive/2007/06/11/launching-a-web-browser-from-a-net-application.aspx
            System.Diagnostics.Process.Start("http://www.vendor.example/");
        }

        /// <summary>
        /// pShowError chooses between a message box for user actions (Continue, Tab-out) and a log
        /// warning for automatic attempts during load. Success fills the workspace list and
        /// preselects a workspace; failure clears the list.
        /// </summary>
        private void Authenticate(bool pShowError)
        {
            bool lIsValid = true;

            if (Repository != null)
            {
                // A blank username is rejected only when the repository uses its own user list
                // with at least one user and the field is editable; other cases go on to
                // authenticate.
                if (Repository.AccessControl.SecurityModel == Configuration.Security.SecurityModelEnum.Proteus
                      && Repository.AccessControl.Users.Count > 0 && cUsername.Enabled && cUsername.Text.Trim().Length == 0)
                {
                    if (pShowError)
                        MessageBox.Show("Your username cannot be blank!", "Invalid User Name", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    // A blank username returns before the buttons and the workspace list are
                    // touched, so they keep their state from the last text change.
                    return;
                }

                try
                {
                    // Authenticate is expected to throw when the login is not accepted; the
                    // exception message becomes the error shown or logged.
                    Configuration.Repository.Current.AccessControl.Authenticate(cUsername.Text, cPassword.Text);

                    var lUserName = Configuration.Repository.Current.AccessControl.GetUserNameFromLogin(cUsername.Text);

                    // The welcome line uses the user name found for the login, or a generic
                    // greeting when none is returned.
                    if (!string.IsNullOrEmpty(lUserName))
                        cWelcomeUserLabel.Text = string.Format("Welcome, {0}", lUserName);
                    else
                        cWelcomeUserLabel.Text = "Welcome to Proteus.";
                }
                catch (Exception ex)
                {
                    lIsValid = false;

                    if (pShowError)
                        MessageBox.Show(ex.Message);
                    else
                        Log.AddLogMessage(LogInfoType.Warning, "Initial authentication failed: " + ex.Message);
                }
            }

            if (lIsValid && Repository != null)
            {
                // The workspace list is fetched only after authentication succeeds; with no
                // repository loaded, nothing is fetched.
                Workspaces = Configuration.Repository.Current.Storage.GetWorkspaceList();

            }
            else
            {
                // After failed authentication the workspace list is emptied so OK cannot open a
                // workspace with stale results.
                Workspaces = null;
                ShowConfiguration(false);
            }

            cContinueButton.Enabled = false;
            // OK is enabled only after authentication succeeds with a repository loaded. Continue
            // is disabled in every case until the credentials change again.
            cOKButton.Enabled = lIsValid && Repository != null;

            if (lIsValid && Repository != null)
            {
                // Selection order: offline workspace first (locked), then the name set by the
                // caller, else the last workspace stored for this repository path.
                if (OfflineData)
                    SetSelectedWorkspaceByName(OfflineWorkspace.Workspace, false);
                else if (string.IsNullOrEmpty(ConfigurationName))
                    SetSelectedWorkspaceByName(RegistrySettings.GetStringValue("LastConfiguration_" + Repository.RepositoryPath, ""), true);
                else
                    SetSelectedWorkspaceByName(ConfigurationName, true);
            }
        }

        /// <summary>
        /// Null when nothing is selected or when the selected item is not a WorkspaceItem.
        /// </summary>
        public WorkspaceItem SelectedWorkspace
        {
            get { return cWorkspace.SelectedItem as WorkspaceItem; }
        }

        public WorkspaceItem[] Workspaces
        {
            get
            {
                return cWorkspace.Properties.Items.Cast<WorkspaceItem>().ToArray();
            }

            // Assigning null empties the list, so SelectedWorkspace becomes null.
            set
            {
                cWorkspace.Properties.Items.Clear();
                
                if (value != null)
                    cWorkspace.Properties.Items.AddRange(value);
            }
        }

        /// <summary>
        /// Selects by name, then enables the workspace controls when pEnableSelection is true.
        /// Offline mode still keeps them locked.
        /// </summary>
        public void SetSelectedWorkspaceByName(string pName, bool pEnableSelection)
        {
            SetSelectedWorkspaceByName(pName);

            ShowConfiguration(pEnableSelection);
        }

        /// <summary>
        /// Names are compared with exact string equality. If two items share a name, the first in
        /// the list is selected.
        /// </summary>
        public void SetSelectedWorkspaceByName(string pName)
        {
            // Selects nothing when no name matches, including a null or empty name.
            cWorkspace.SelectedItem = cWorkspace.Properties.Items.Cast<WorkspaceItem>().Where(v => v.Name == pName).FirstOrDefault();
        }

        private void ShowConfiguration(bool pShow)
        {
            // In offline mode the workspace choice is always locked to the downloaded workspace.
            cWorkspace.Enabled = cWorkspaceLabel.Enabled = cWorkspaceDescription.Enabled = (pShow && !OfflineData);
        }

        /// <summary>
        /// The description is fetched from storage each time the selection changes. Clearing the
        /// selection leaves the previous text shown.
        /// </summary>
        private void cWorkSpace_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectedWorkspace != null)
            {
                var lDescription = Storage.GetWorkspaceDescription(SelectedWorkspace);
                if (lDescription == null)
                    lDescription = "";
                // Stored descriptions use the "<CR>" marker for line breaks; a missing description
                // shows as empty.
                cWorkspaceDescription.Text = lDescription.Replace("<CR>", "\r\n");
            }
        }

        /// <summary>
        /// ValidateOnEnterKey is set in the designer, so pressing Enter in the password field also
        /// runs this. Authentication errors are shown here because this is a user action.
        /// </summary>
        private void cPassword_Validating(object sender, CancelEventArgs e)
        {
            // Tabbing out of the password with both fields filled authenticates at once and moves
            // focus to OK, so Continue is not needed.
            if (cPassword.Text.Length > 0 && cUsername.Text.Length > 0)
            {
                Authenticate(true);
                cOKButton.Focus();
            }
        }

        /// <summary>
        /// Same effect as setting ConfigurationName. It only matters if called before the dialog
        /// loads or authenticates, because those steps read the name.
        /// </summary>
        public void SetWorkspace(string pWorkspaceName)
        {
            gConfigurationName = pWorkspaceName;
        }

        /// <summary>
        /// The ellipsis button, also reached with Ctrl+O per the designer, lets
        /// Storage.Connect(true) pick the folder. The drop-down button is not handled here.
        /// </summary>
        private void cRepositoryLink_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Ellipsis)
            {
                if (Storage.Connect(true))
                {
                    cRepositoryLink.Text = Storage.RepositoryFolder;
                    // Validation is forced so the chosen folder is loaded the same way as a typed
                    // or MRU-picked path.
                    cRepositoryLink.DoValidate();
                }
            }
        }

        /// <summary>
        /// Runs only when the user has edited the field, so reselecting the loaded path does
        /// nothing. A valid folder connects and reloads; an invalid one may be created as a new
        /// repository.
        /// </summary>
        private void cRepositoryLink_Validating(object sender, CancelEventArgs e)
        {
            if (cRepositoryLink.IsModified)
            {
                // A non-existent folder cancels validation, keeping focus in the field until it is
                // corrected or reset with Escape.
                if (!Directory.Exists(cRepositoryLink.Text))
                {
                    e.Cancel = true;
                }
                else
                {
                    if (Storage.Connect(cRepositoryLink.Text))
                    {
                        // e.Cancel is set explicitly on each branch, so focus leaves the field
                        // only when a repository was connected or created.
                        e.Cancel = false;
                        LoadRepository();
                    }
                    else
                    {
                        if (AllowCreateNewRepository)
                        {
                            if (MessageBox.Show("This folder is not a valid Proteus Repository. Do you want to create one here?",
                                "Create New Repository?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                // Creating a repository is only offered when the caller allows it,
                                // and the default button is No.
                                Storage.Create(cRepositoryLink.Text);
                                LoadRepository();
                                e.Cancel = false;
                            }
                            else
                                e.Cancel = true;
                        }
                        else
                            e.Cancel = true;
                    }
                } 
            }
        }

        private void cRepositoryLink_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape calls Reset on the editor, which is the way out after a path cancelled
                // validation.
                cRepositoryLink.Reset();
            }
        }

        private void cRepositoryLink_SelectedValueChanged(object sender, EventArgs e)
        {
            // Choosing an MRU entry validates at once, so the repository loads without the user
            // leaving the field.
            cRepositoryLink.DoValidate();
        }

        /// <summary>Determines whether to allow choosing a non-existent repository and create a new one</summary>
        public bool AllowCreateNewRepository { get; set; }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds components created with this container, such as the tooltip controller, so Dispose
        /// can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container's components first, then lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the event handlers used above. OK and Cancel
        /// are the form's Accept and Cancel buttons, the control box is hidden so Cancel is the
        /// only way to close, and Remember Password starts checked until the Load handler reads the
        /// registry.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cWorkspaceDescription = new DevExpress.XtraEditors.MemoEdit();
            this.cRepositoryLabel = new DevExpress.XtraEditors.LabelControl();
            this.cUsername = new DevExpress.XtraEditors.TextEdit();
            this.cPassword = new DevExpress.XtraEditors.TextEdit();
            this.cRememberPassword = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cProteusLabel = new DevExpress.XtraEditors.LabelControl();
            this.cPasswordLabel = new DevExpress.XtraEditors.LabelControl();
            this.cUsernameLabel = new DevExpress.XtraEditors.LabelControl();
            this.cWelcomeUserLabel = new DevExpress.XtraEditors.LabelControl();
            this.cWorkspaceLabel = new DevExpress.XtraEditors.LabelControl();
            this.cPicture = new System.Windows.Forms.PictureBox();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.cRepositoryLink = new DevExpress.XtraEditors.MRUEdit();
            this.cCancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.cOKButton = new DevExpress.XtraEditors.SimpleButton();
            this.cContinueButton = new DevExpress.XtraEditors.SimpleButton();
            this.cWorkspace = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cWorkspaceDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRememberPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cWorkspace.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cWorkspaceDescription
            // 
            this.cWorkspaceDescription.Enabled = false;
            this.cWorkspaceDescription.Location = new System.Drawing.Point(12, 416);
            this.cWorkspaceDescription.Name = "cWorkspaceDescription";
            this.cWorkspaceDescription.Properties.AllowFocused = false;
            this.cWorkspaceDescription.Properties.ReadOnly = true;
            this.cWorkspaceDescription.Size = new System.Drawing.Size(600, 39);
            this.cWorkspaceDescription.TabIndex = 29;
            this.cWorkspaceDescription.TabStop = false;
            // 
            // cRepositoryLabel
            // 
            this.cRepositoryLabel.Location = new System.Drawing.Point(12, 332);
            this.cRepositoryLabel.Name = "cRepositoryLabel";
            this.cRepositoryLabel.Size = new System.Drawing.Size(52, 13);
            this.cRepositoryLabel.TabIndex = 26;
            this.cRepositoryLabel.Text = "Repository";
            this.cRepositoryLabel.ToolTip = "Please click link at right and navigate to a repository (configuration) folder.";
            // 
            // cUsername
            // 
            this.cUsername.Location = new System.Drawing.Point(71, 358);
            this.cUsername.Name = "cUsername";
            this.cUsername.Size = new System.Drawing.Size(107, 20);
            this.cUsername.TabIndex = 28;
            this.cUsername.TextChanged += new System.EventHandler(this.cUsername_TextChanged);
            // 
            // cPassword
            // 
            this.cPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cPassword.Location = new System.Drawing.Point(236, 358);
            this.cPassword.Name = "cPassword";
            this.cPassword.Properties.PasswordChar = '*';
            this.cPassword.Properties.ValidateOnEnterKey = true;
            this.cPassword.Size = new System.Drawing.Size(107, 20);
            this.cPassword.TabIndex = 29;
            this.cPassword.TextChanged += new System.EventHandler(this.cPassword_TextChanged);
            this.cPassword.Validating += new System.ComponentModel.CancelEventHandler(this.cPassword_Validating);
            // 
            // cRememberPassword
            // 
            this.cRememberPassword.EditValue = true;
            this.cRememberPassword.Location = new System.Drawing.Point(349, 358);
            this.cRememberPassword.Name = "cRememberPassword";
            this.cRememberPassword.Properties.Caption = "Remember Password";
            this.cRememberPassword.Size = new System.Drawing.Size(125, 19);
            this.cRememberPassword.TabIndex = 30;
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.labelControl3.Location = new System.Drawing.Point(454, 496);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(158, 13);
            this.labelControl3.TabIndex = 33;
            this.labelControl3.Text = "Example Software - www.vendor.example";
            // 
            // cProteusLabel
            // 
            this.cProteusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cProteusLabel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.cProteusLabel.Location = new System.Drawing.Point(12, 496);
            this.cProteusLabel.Name = "cProteusLabel";
            this.cProteusLabel.Size = new System.Drawing.Size(115, 13);
            this.cProteusLabel.TabIndex = 32;
            this.cProteusLabel.Text = "Copyright © 1998-2016";
            // 
            // cPasswordLabel
            // 
            this.cPasswordLabel.Location = new System.Drawing.Point(184, 361);
            this.cPasswordLabel.Name = "cPasswordLabel";
            this.cPasswordLabel.Size = new System.Drawing.Size(46, 13);
            this.cPasswordLabel.TabIndex = 32;
            this.cPasswordLabel.Text = "Password";
            // 
            // cUsernameLabel
            // 
            this.cUsernameLabel.Location = new System.Drawing.Point(12, 361);
            this.cUsernameLabel.Name = "cUsernameLabel";
            this.cUsernameLabel.Size = new System.Drawing.Size(48, 13);
            this.cUsernameLabel.TabIndex = 12;
            this.cUsernameLabel.Text = "Username";
            // 
            // cWelcomeUserLabel
            // 
            this.cWelcomeUserLabel.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cWelcomeUserLabel.Location = new System.Drawing.Point(12, 467);
            this.cWelcomeUserLabel.Name = "cWelcomeUserLabel";
            this.cWelcomeUserLabel.Size = new System.Drawing.Size(139, 13);
            this.cWelcomeUserLabel.TabIndex = 31;
            this.cWelcomeUserLabel.Text = "Welcome to validated user...";
            // 
            // cWorkspaceLabel
            // 
            this.cWorkspaceLabel.Location = new System.Drawing.Point(12, 390);
            this.cWorkspaceLabel.Name = "cWorkspaceLabel";
            this.cWorkspaceLabel.Size = new System.Drawing.Size(53, 13);
            this.cWorkspaceLabel.TabIndex = 11;
            this.cWorkspaceLabel.Text = "Workspace";
            // 
            // cPicture
            // 
            this.cPicture.Image = global::BRAVEBEX.Proteus.Properties.Resources.Splash;
            this.cPicture.Location = new System.Drawing.Point(12, 12);
            this.cPicture.Name = "cPicture";
            this.cPicture.Size = new System.Drawing.Size(600, 306);
            this.cPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.cPicture.TabIndex = 31;
            this.cPicture.TabStop = false;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.cRepositoryLink);
            this.panelControl1.Controls.Add(this.cCancelButton);
            this.panelControl1.Controls.Add(this.cOKButton);
            this.panelControl1.Controls.Add(this.cContinueButton);
            this.panelControl1.Controls.Add(this.cWorkspace);
            this.panelControl1.Controls.Add(this.cPasswordLabel);
            this.panelControl1.Controls.Add(this.cPicture);
            this.panelControl1.Controls.Add(this.cWorkspaceLabel);
            this.panelControl1.Controls.Add(this.cUsernameLabel);
            this.panelControl1.Controls.Add(this.cProteusLabel);
            this.panelControl1.Controls.Add(this.cRepositoryLabel);
            this.panelControl1.Controls.Add(this.cPassword);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.cUsername);
            this.panelControl1.Controls.Add(this.cRememberPassword);
            this.panelControl1.Controls.Add(this.cWorkspaceDescription);
            this.panelControl1.Controls.Add(this.cWelcomeUserLabel);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(624, 521);
            this.panelControl1.TabIndex = 34;
            // 
            // cRepositoryLink
            // 
            this.cRepositoryLink.Location = new System.Drawing.Point(71, 329);
            this.cRepositoryLink.Name = "cRepositoryLink";
            this.cRepositoryLink.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O), serializableAppearanceObject1, "Click to browse for repository folder", null, null, true)});
            this.cRepositoryLink.Properties.DropDownRows = 15;
            this.cRepositoryLink.Size = new System.Drawing.Size(541, 20);
            this.cRepositoryLink.TabIndex = 38;
            this.cRepositoryLink.SelectedValueChanged += new System.EventHandler(this.cRepositoryLink_SelectedValueChanged);
            this.cRepositoryLink.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cRepositoryLink_ButtonClick);
            this.cRepositoryLink.Validating += new System.ComponentModel.CancelEventHandler(this.cRepositoryLink_Validating);
            this.cRepositoryLink.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cRepositoryLink_KeyUp);
            // 
            // cCancelButton
            // 
            this.cCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancelButton.Location = new System.Drawing.Point(537, 467);
            this.cCancelButton.Name = "cCancelButton";
            this.cCancelButton.Size = new System.Drawing.Size(75, 23);
            this.cCancelButton.TabIndex = 37;
            this.cCancelButton.Text = "Cancel";
            // 
            // cOKButton
            // 
            this.cOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOKButton.Location = new System.Drawing.Point(456, 467);
            this.cOKButton.Name = "cOKButton";
            this.cOKButton.Size = new System.Drawing.Size(75, 23);
            this.cOKButton.TabIndex = 36;
            this.cOKButton.Text = "OK";
            this.cOKButton.Click += new System.EventHandler(this.cOKButton_Click);
            // 
            // cContinueButton
            // 
            this.cContinueButton.Location = new System.Drawing.Point(537, 355);
            this.cContinueButton.Name = "cContinueButton";
            this.cContinueButton.Size = new System.Drawing.Size(75, 23);
            this.cContinueButton.TabIndex = 35;
            this.cContinueButton.Text = "Continue";
            this.cContinueButton.Click += new System.EventHandler(this.cContinueButton_Click);
            // 
            // cWorkspace
            // 
            this.cWorkspace.Location = new System.Drawing.Point(71, 387);
            this.cWorkspace.Name = "cWorkspace";
            this.cWorkspace.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cWorkspace.Properties.DropDownRows = 12;
            this.cWorkspace.Size = new System.Drawing.Size(541, 20);
            this.cWorkspace.TabIndex = 34;
            this.cWorkspace.SelectedIndexChanged += new System.EventHandler(this.cWorkSpace_SelectedIndexChanged);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.cOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cCancelButton;
            this.ClientSize = new System.Drawing.Size(624, 521);
            this.ControlBox = false;
            this.Controls.Add(this.panelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login Form";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cWorkspaceDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRememberPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cWorkspace.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
