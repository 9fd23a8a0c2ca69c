/*
 * Holds the session configuration: data connections, sources, dialogs, workspace, access control
 * and storage provider, plus permission flags, login details and a table of report images. The
 * constructor derives the image folder from the current repository path, and Init then loads the
 * image table from that folder, so any change to ProteusImageFilesPath must come before Init.
 * InitAccessControl turns group membership into the Allow flags. The marker methods substitute
 * {App_Path}, {Login} and {Password} into strings, and image-loading log entries are tagged with
 * the workspace title through GetLogSource.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Proteus.Config {

    /// <summary>
    /// This defines the ZenbeRia Configuration File Structure, derived from ZenbeRia Connection Info
    /// File Structure ver 2.0. 
    /// </summary>
    [Serializable]
    public class QSConfiguration {
        #region MEMBER VARIABLES
        /// <summary>
        /// Report image table: index 0 is the built-in default logo, and index n holds the file
        /// numbered n, with missing numbers filled by further copies of the default.
        /// </summary>
        public List<System.Drawing.Image> gImageCollection = new List<System.Drawing.Image>();
        public BRAVEBEX.Proteus.Configuration.DataConnectionCollection Connections { get; set; }
        public BRAVEBEX.Proteus.Configuration.DataSourceCollection DataSources { get; set; }
        public BRAVEBEX.Proteus.Configuration.UserDialogs Dialogs { get; set; }
        public BRAVEBEX.Proteus.Configuration.Workspace Workspace { get; set; }
        public BRAVEBEX.Proteus.Configuration.Security.AccessControl AccessControl { get; set; }

        public BRAVEBEX.Proteus.Configuration.Storage.StorageProviderBase StorageProvider { get; set; }

        /// <summary>
        /// Folder that Init searches for numbered image files; set it before calling Init to load
        /// from somewhere other than the repository's ImageFiles folder.
        /// </summary>
        public string ProteusImageFilesPath {
            get {
                return gProteusImageFilesPath;
            }

            set {
                gProteusImageFilesPath = value;
            }
        }

        public bool AllowAdminMenues { get; set; }
        public bool AllowSavePublicFilter { get; set; }
        public bool AllowSavePublicGridGanttLayout { get; set; }
        public bool AllowSavePublicScreenLayout { get; set; }
        public bool AllowSavePublicHistogramLayout { get; set; }
        public bool AllowSavePublicCompletionLayout { get; set; }
        public bool AllowSavePublicPivotLayout { get; set; }
        public bool AllowSavePublicReportLayout { get; set; }
        public bool AllowSavePublicDataLayout { get; set; }
        public bool AllowEditHelpInfoContent { get; set; }

        /// <summary>
        /// Values substituted for the {Login} and {Password} markers by ReplaceReservedMarkers.
        /// </summary>
        public string gLogin = "";
        public string gLoginFullName = "";
        public string gPassword = "";
        string gProteusImageFilesPath = "";
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Constructor
        /// </summary>
        public QSConfiguration() {
            // Example: a repository path of C:\Data\main.rep gives C:\Data\ImageFiles. Whether the
            // folder exists is checked only later, by InitImageTable.
            string path = Path.GetDirectoryName(BRAVEBEX.Proteus.Configuration.Repository.Current.RepositoryPath);
            gProteusImageFilesPath = path + "\\ImageFiles";
        }
        #endregion

        #region METHODS

        /// <summary>
        /// The access control object is stored first because every flag below is computed through
        /// it. For each workspace access flag, the groups mapped to it come from pAccessFlags, and
        /// the flag is true when IsMemberOf reports membership.
        /// </summary>
        public void InitAccessControl(BRAVEBEX.Proteus.Configuration.Security.AccessControl pAccessControl, BRAVEBEX.Proteus.Configuration.AccessFlags pAccessFlags) {
            AccessControl = pAccessControl;

            AllowAdminMenues = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.AdminMenues));
            AllowSavePublicFilter = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicFilter));
            AllowSavePublicGridGanttLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicGridGanttLayout));
            AllowSavePublicScreenLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicScreenLayout));
            AllowSavePublicHistogramLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicHistogramLayout));
            AllowSavePublicCompletionLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicCompletionLayout));
            AllowSavePublicPivotLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicPivotLayout));
            AllowSavePublicReportLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicReportLayout));
            AllowSavePublicDataLayout = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SavePublicDataLayout));
            AllowEditHelpInfoContent = AccessControl.IsMemberOf(pAccessFlags.GetUserGroups(BRAVEBEX.Proteus.Configuration.WorkspaceAccessFlag.SaveHelpInfoContent));
        }

        //replace relative path markers, e.g. {App_Path}
        public string ReplaceRelativeMarkers(string pInputString) {
            string rslt = pInputString;

            // Only {App_Path} is handled, and every occurrence is replaced case-sensitively;
            // {App_Path}\Reports becomes the startup folder followed by \Reports.
            rslt = rslt.Replace("{App_Path}", Application.StartupPath);

            return rslt;
        }

        #region Embedded image file resources in Proteus.dll
        /// <summary>
        /// Reads the named manifest resource from the executing assembly, decodes it with embedded
        /// colour management and appends it to gImageCollection. The name must be the resource's
        /// full manifest name.
        /// </summary>
        private bool AddImage(string gPath, System.Drawing.Imaging.ImageFormat pImageFormat) {
            bool rslt = true;
            System.Reflection.Assembly _assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.IO.Stream imageStream = _assembly.GetManifestResourceStream(gPath);
            System.Drawing.Image img = System.Drawing.Image.FromStream(imageStream, true);
            gImageCollection.Add(img);
            return rslt;
        }
        #endregion


        //Initialize Table of Images that can be selected for reports, if any exist
        public bool InitImageTable(string pPathToImageFiles) {
            bool rslt = true;

            #region Load Embedded Image File Resources from within Proteus.dll
            //This image MUST be inserted fist in order to be used as a replacement for {Client_Logo} in case one or more {Client_Logo##} are
            // not actually defined on the client system
            string imageFile = "ProteusImage_*.*";
            // Added before the folder check, so the default logo holds index 0 even when the
            // folder is missing and false is returned.
            AddImage("Proteus.Images.TormeVioProteusReportLogo40.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);    //default image
            #endregion

            if ( !Directory.Exists( pPathToImageFiles ))
                return false;

            DirectoryInfo dir = new DirectoryInfo(pPathToImageFiles);
            try {
                #region Load Image Files resources from the image files folder
                //Get all files with specified extension
                FileInfo[] FilesOfParticularType = dir.GetFiles(imageFile);

                Image img;

                // i is the image number expected next, which is also the index the next loaded
                // image takes.
                int i = 1;
                foreach (FileInfo file in FilesOfParticularType) {
                    Debug.WriteLine(String.Format("Name is : {0}", file.Name));
                    Debug.WriteLine(String.Format("Length of the file is : {0}", file.Length));
                    Debug.WriteLine(String.Format("Creation time is : {0}", file.CreationTime));
                    Debug.WriteLine(String.Format("Attributes of the file are : {0}", file.Attributes.ToString()));

                    try {
                        // The two characters after the 13-character prefix form the number, so
                        // ProteusImage_03.png gives 3, while ProteusImage_7.png gives "7." and
                        // fails in the catch below.
                        int imgnum = Convert.ToInt16(file.Name.Substring(INDEX_OF__PROTEUS_IMAGE_FILE_NAME.Length, 2));

                        // Pads skipped numbers with the default logo. With files 01 and 03: the
                        // list starts as [default]; 01 loads at index 1 and i becomes 2; for 03,
                        // one default goes to index 2 and the file loads at index 3. A number
                        // below i, such as a repeat, is not loaded.
                        while (imgnum > i)
                        {
                            AddImage("Proteus.Images.TormeVioProteusReportLogo40.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
                            i++;
                        }

                        if (imgnum == i) {
                            img = Image.FromFile(pPathToImageFiles + "\\" + file.Name);
                            gImageCollection.Add(img);
                        }

                    } catch (Exception ex) {
                        // A file that fails to parse or load is logged as an error, and the loop
                        // continues with the remaining files.
                        BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.ERR, "Loading image file Failed : " + file.Name + " : " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
                        rslt = false;
                    }
                    i++;
                }

                #endregion
                rslt = true;
            } catch (Exception) {
                // A failure to list the folder is logged at information level.
                BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.INFO, "No Report images found.  File(s) " + pPathToImageFiles + "\\" + imageFile + " expected.");
            }
            return rslt;
        }

        public 
 bool Init() {
            bool rslt = true;

            // Uses the path current at call time.
            InitImageTable(gProteusImageFilesPath);

            return rslt;
        }

            /// <summary>
            /// Its length is the offset of the two-digit number parsed in InitImageTable.
            /// </summary>
            private const string INDEX_OF__PROTEUS_IMAGE_FILE_NAME = "ProteusImage_";

        string ReplaceReservedMarkers(string pParameterValue) {
            string rslt = pParameterValue;
            // Null or empty input is returned unchanged.
            if (!String.IsNullOrEmpty(rslt)) {
                //Replace {Login} with the login name, and {Password} with the password
                rslt = rslt.Replace(@"{Login}", gLogin).Replace(@"{Password}", gPassword);
            }
            return rslt;
        }


        /// <summary>
        /// Find
        /// </summary>
        public BRAVEBEX.Proteus.Configuration.DataConnection FindDataConnection(string pEntityID) {
            BRAVEBEX.Proteus.Configuration.DataConnection rslt = null;
            // Returns null while no workspace is set; otherwise the lookup goes to
            // Connections.Find.
            if (Workspace != null) {
                rslt = Connections.Find(pEntityID);
            }
            return rslt;
        }
        #endregion

        protected string GetLogSource() {
            // The workspace title, or an empty string before a workspace is assigned.
            if (Workspace != null)
                return Workspace.Title;
            else
                return "";
        }
    }
}
