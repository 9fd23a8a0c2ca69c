/*
 * Central runtime model of a configuration: it holds connections, data sources, dialogs, plugins,
 * expressions and access control, and evaluates expressions through one shared
 * ExpressionCollectionEvaluator. GetEvaluator builds that evaluator when none exists, or takes one
 * from GetEvaluatorEx on every call. The evaluator's Values get .NET types, plugins, Storage and
 * code extension types, and each GetEvaluator call refreshes the repository expressions in it.
 * Entity lookups raised by the evaluator go to vEvaluator_GetEntityValueEvent, which resolves
 * DLG#, DS# and CN# references. A DLG# reference shows the user dialog once and keeps it in
 * LoadedDialogs until reset, while a cancelled dialog sets gDialogCancelled so the rest of that
 * evaluation gets null. Image lists come from Storage lazily, and decoded images are cached per
 * instance.
 */
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRAVEBEX.Evaluator;
using BRAVEBEX.Proteus.Configuration.CodeExtensions;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Configuration.Security;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Evaluator;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using BRAVEBEX.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration
{
    public class Repository
    {
        /// <summary>
        /// Set when a dialog opened by a DLG# lookup is cancelled. While it is set, GetDialogValue
        /// returns null without showing any dialog. Evaluate and EvaluateAll clear it at their
        /// start, so it lasts for the rest of one evaluation.
        /// </summary>
        bool gDialogCancelled = false;

        /// <summary>
        /// Backing field for WorkspaceRights. It is created on the first read if null and
        /// resynchronised with Storage on every read.
        /// </summary>
        private WorkspaceRights gWorkspaceRights = null;

        /// <summary>
        /// Shared evaluator built by GetEvaluator. It is null until GetEvaluator first runs, and it
        /// is replaced on each GetEvaluator call while GetEvaluatorEx has a subscriber.
        /// </summary>
        ExpressionCollectionEvaluator gEvaluator = null;

        /// <summary>
        /// Decoded images keyed by their RepositoryImage entry. The cache is shared by the GUI,
        /// report and icon lookups, so each entry is decoded once per Repository instance.
        /// </summary>
        Dictionary<RepositoryImage, Image> gCachedImages = new Dictionary<RepositoryImage, Image>();

        /// <summary>
        /// Image lists read from Storage on the first lookup of each kind and kept afterwards.
        /// Images added to storage later are therefore not found by GetGUIImage, GetReportImage or
        /// GetIconImage.
        /// </summary>
        RepositoryImage[] gGUIImages = null;
        RepositoryImage[] gReportImages = null;
        RepositoryImage[] gIconImages = null;
        

        #region Events
        public event DialogEventHandler DialogLoad;
        public event DialogResultEventHandler DialogClosed;
        /// <summary>
        /// Raised after the built-in entity resolution for every lookup, handled or not, so
        /// subscribers can supply values the repository does not know or override the ones it set.
        /// </summary>
        public event GetGlobalValueDelegate GetGlobalValue;
        #endregion Events

        #region Properties
        public System.Version Version
        {
            get
            {
                return RepositoryUpgrader.CurrentVersion;
            }
        }

        public Repository()
        {
            Connections = new DataConnectionCollection();
            DataSources = new DataSourceCollection();
            Dialogs = new UserDialogs();
            Plugins = new PluginCollection();
            Expressions = new Expressions();
            AccessControl = new AccessControl();
            LoadedWorkspaces = new List<Workspace>();
            WorkspaceRights = new WorkspaceRights();
            LoadedDialogs = new Dictionary<string, UserDialog>();
        }

        public static Repository Current { get; set; }

        public StorageProviderBase Storage { get; set; }

        public AccessControl AccessControl { get; set; }

        public DataConnectionCollection Connections { get; set; }

        public DataSourceCollection DataSources { get; set; }

        /// <summary>
        /// Reads the list of Repository.Current, not of this instance. It returns the most recently
        /// added workspace, or null when none is loaded.
        /// </summary>
        public  Workspace LastLoadedWorkspace
        {
            get
            {
                if(Current.LoadedWorkspaces.Count == 0) return null; 
                else return Current.LoadedWorkspaces[Current.LoadedWorkspaces.Count - 1];
            }
        }

        /// <summary>
        /// Get the DataSources that are visible on a calendar list
        /// </summary>
        /// <returns></returns>
        public DataSourceBase[] CalendarListDataSources
        {
            get
            {
                return DataSources.GetDataSources(DataSourceAccessibilityContext.CalendarList, false).ToArray();
            }
        }
        
        public DataSourceBase[] DataSetSources
        {
            get
            {
                return DataSources.GetDataSources(DataSourceAccessibilityContext.DataSetSource, false).ToArray();
            }
        }

        public DataSourceBase[] CalendarRestDataSources
        {
            get
            {
                return DataSources.GetDataSources(DataSourceAccessibilityContext.CalendarRest, false).ToArray();
            }
        }

        public UserDialogs Dialogs { get; set; }

        public Expressions Expressions { get; set; }

        public PluginCollection Plugins { get; set; }

        public string RepositoryPath { get; set; }

        public List<Workspace> LoadedWorkspaces { get; set; }

        public WorkspaceRights WorkspaceRights
        {
            // Every read creates the list if needed and then, when Storage is set, brings it in
            // line with storage before returning it. Without Storage the list is returned
            // unchanged.
            get
            {
                // Create new object
                if(gWorkspaceRights == null) gWorkspaceRights = new WorkspaceRights();

                // Add new items to list
                if(this.Storage != null)
                {
                    // Storage items missing from the list are added. Rights are then dropped if
                    // their item is null or if their name matches neither a loaded workspace title
                    // nor a storage item, so a right stays while its workspace is still loaded
                    // even if storage no longer lists it.
                    WorkspaceItem[] vAllItems = this.Storage.GetCompleteWorkspaceList();
                    foreach(WorkspaceItem vWorkspaceItem in vAllItems)
                        if(!gWorkspaceRights.Contains(vWorkspaceItem))
                            gWorkspaceRights.Add(vWorkspaceItem);

                    // Remove non-existing items from list 
                    gWorkspaceRights.RemoveAll(vWorkspaceRight => vWorkspaceRight.WorkspaceItem == null || 
                                               (!LoadedWorkspaces.Exists(v => v.Title == vWorkspaceRight.WorkspaceItem.Name) && !Array.Exists(vAllItems, vWorkspaceItem => vWorkspaceItem.Name == vWorkspaceRight.WorkspaceItem.Name)));
                }
                return gWorkspaceRights; 
            } 
            set
            {
                gWorkspaceRights = value;
            }
        }

        public Dictionary<string, UserDialog> LoadedDialogs { get; set; }

        #endregion Properties

        #region Dialog functions
        /// <summary>
        /// Shows the layout editor form modally for pDialog and returns its result. A null dialog
        /// returns DialogResult.None without showing anything. DialogLoad is raised before the form
        /// opens; DialogClosed is not raised here but by GetDialogValue.
        /// </summary>
        public DialogResult ShowDialog(UserDialog pDialog)
        {
            if(pDialog != null)
            {
                DialogLayoutEditorForm frm = new DialogLayoutEditorForm(pDialog, this);
                if(DialogLoad != null)
                {
                    DialogLoad(this, new DialogEventArgs(pDialog));
                }
                DialogResult dlgResult = frm.ShowDialog();
                Application.DoEvents(); // Make sure form is closed before continuing...Otherwise debugging in Visual Studio will be affected
                             
                return dlgResult;
            }
            else
                return DialogResult.None;
        }

        protected void OnDialogClosed(DialogResultEventArgs pArgs)
        {
            if(DialogClosed != null)
                DialogClosed(this, pArgs);
        }

        #endregion Dialog functions

        #region Evaluator
        /// <summary>
        /// Evaluate an expression
        /// </summary>
        /// <returns>object/return>
        public object Evaluate(string pExpression)
        {
            // Cleared so that a cancel from an earlier evaluation does not make this evaluation's
            // DLG# lookups return null.
            gDialogCancelled = false;
            ExpressionCollectionEvaluator lEvaluator = GetEvaluator();

            return lEvaluator.EvaluateExpression(pExpression);
        }

        /// <summary>
        /// Evaluate commands, split by <NEWEXPR>
        /// </summary>
        /// <returns>object/return>
        public object EvaluateAll(string pExpression)
        {
            gDialogCancelled = false;
            ExpressionCollectionEvaluator lEvaluator = GetEvaluator();

            // Parts are split on the marker, empty parts are dropped, and the rest run in order on
            // the same evaluator. Example: "A<NEWEXPR><NEWEXPR>B" runs A, then B, and returns B's
            // value; a string holding only the marker runs nothing and returns null.
            if(pExpression.Contains("<NEWEXPR>"))
            {
                object retVal = null;
                string[] vExpressions = pExpression.Split(new string[] { "<NEWEXPR>" }, StringSplitOptions.RemoveEmptyEntries);

                foreach(string vExpression in vExpressions)
                {
                    retVal = lEvaluator.EvaluateExpression(vExpression);

                    // A part that returns DialogResult.Cancel or No stops the sequence, so the
                    // later parts do not run, and the method returns null rather than that result.
                    if(retVal != null && (retVal.Equals(DialogResult.Cancel) || retVal.Equals(DialogResult.No)))
                        return null;
                }
                return retVal;
            }
            else
            {
                return lEvaluator.EvaluateExpression(pExpression);
            }
        }

        /// <summary>
        /// Set a global value (Object)
        /// </summary>
        /// <returns></returns>
        public void SetGlobalValue(string pEntityID, object pValue)
        {
            // Writes straight into gEvaluator, so GetEvaluator or Evaluate must have run first.
            // Any value already stored under pEntityID is replaced.
            gEvaluator.Values[pEntityID] = pValue;
        }

        /// <summary>
        /// Set Global Values from DataView
        /// </summary>
        /// <returns></returns>
        public void SetGlobalValuesFromDataView(DataView pDataView, string pEntityIdColumn, string pExpressionColumn, string pOrderBy)
        {
            try
            {
                // Rows are processed in pOrderBy order, so when two rows share an entity ID the
                // later row's value wins. Any exception stops the remaining rows and is only
                // logged, not rethrown.
                pDataView.Sort = pOrderBy;
                foreach(DataRowView vDataRowView in pDataView)
                {
                    gEvaluator.Values[vDataRowView[pEntityIdColumn].ToString()] = Evaluate(vDataRowView[pExpressionColumn].ToString());
                }
            }
            catch(Exception e)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in SetGlobalValuesFromDataView()", e);
            }
        }

        /// <summary>
        /// Set a global value (ref Object)
        /// </summary>
        /// <returns></returns>
        public void SetGlobalValueRef(string pEntityID, ref object pValue)
        {
            // Behaves like SetGlobalValue; pValue is read but not assigned back.
            gEvaluator.Values[pEntityID] = pValue;
        }
        #endregion Evaluator

        #region Get evaluator (and populate)
        public delegate void GetEvaluatorHandler(object sender, GetEvaluatorEventArgs e);
        /// <summary>
        /// When this event has a subscriber, GetEvaluator takes the handler's e.Evaluator on every
        /// call instead of keeping its own. A null e.Evaluator falls back to CreateEvaluator.
        /// </summary>
        public event GetEvaluatorHandler GetEvaluatorEx;

        /// <summary>
        /// Create a new evaluator with default objects
        /// </summary>
        /// <returns></returns>
        public ExpressionCollectionEvaluator CreateEvaluator()
        {
            // Type objects are stored under names such as Math or File, while DBNull.Value,
            // plugins, Storage and code extension instances are stored as objects. Later entries
            // overwrite earlier ones with the same key, so a plugin or extension with a built-in's
            // name replaces it.
            ExpressionCollectionEvaluator pEvaluator = new ExpressionCollectionEvaluator();
            pEvaluator.Values["Math"] = typeof(Math);
            pEvaluator.Values["DateTime"] = typeof(DateTime);
            pEvaluator.Values["String"] = typeof(System.String);
            pEvaluator.Values["Regex"] = typeof(System.Text.RegularExpressions.Regex);
            pEvaluator.Values["Calendar"] = typeof(BRAVEBEX.Proteus.Evaluator.CalendarHelper);
            pEvaluator.Values["Environment"] = typeof(System.Environment);
            pEvaluator.Values["File"] = typeof(System.IO.File);
            pEvaluator.Values["Directory"] = typeof(System.IO.Directory);
            pEvaluator.Values["Path"] = typeof(System.IO.Path);
            pEvaluator.Values["Process"] = typeof(System.Diagnostics.Process);
            pEvaluator.Values["Convert"] = typeof(System.Convert);            
            pEvaluator.Values["Registry"] = typeof(BRAVEBEX.Windows.RegistrySettings);
            pEvaluator.Values["Color"] = typeof(ColorHelper);
            pEvaluator.Values["DataLayout"] = typeof(DataLayoutHelper);
            pEvaluator.Values["Outlook"] = typeof(OutlookHelper);
            pEvaluator.Values["UserPrincipal"] = typeof(System.DirectoryServices.AccountManagement.UserPrincipal);
            
            pEvaluator.Values["Clipboard"] = typeof(System.Windows.Forms.Clipboard);
            pEvaluator.Values["MessageBox"] = typeof(System.Windows.Forms.MessageBox); ;
            pEvaluator.Values["DialogResult"] = typeof(System.Windows.Forms.DialogResult);
            pEvaluator.Values["MessageBoxOptions"] = typeof(System.Windows.Forms.MessageBoxOptions);
            pEvaluator.Values["MessageBoxButtons"] = typeof(System.Windows.Forms.MessageBoxButtons);
            pEvaluator.Values["MessageBoxIcon"] = typeof(System.Windows.Forms.MessageBoxIcon);
            pEvaluator.Values["DBNull"] = DBNull.Value;
            pEvaluator.Values["CultureInfo"] = typeof(System.Globalization.CultureInfo);

            pEvaluator.Values["TextConverter"] = typeof(TextConverterHelper);
            pEvaluator.Values["GIS"] = typeof(GISHelper);
            pEvaluator.Values["ImageHelper"] = typeof(ImageHelper);
            pEvaluator.Values["DatabaseHelper"] = typeof(DatabaseHelper);
            pEvaluator.Values["OfficeHelper"] = typeof(OfficeHelper);
            pEvaluator.Values["Array"] = typeof(System.Array);
            pEvaluator.Values["Encoding"] = typeof(System.Text.Encoding);
            pEvaluator.Values["Control"] = typeof(System.Windows.Forms.Control);
            pEvaluator.Values["Keys"] = typeof(System.Windows.Forms.Keys);

            pEvaluator.Values["DatabaseType"] = typeof(DatabaseType);
            pEvaluator.Values["Image"] = typeof(System.Drawing.Image);

            // Plugins without an Instance are skipped; the rest are keyed by their EntityID.
            foreach(Plugin vPluginItem in Plugins)
            {
                if(vPluginItem.Instance != null)
                {
                    pEvaluator.Values[vPluginItem.EntityID] = vPluginItem.Instance;
                }
            }

            // Storage is only exposed while connected, and Storage itself must be non-null at this
            // point.
            if(Storage.IsConnected)
            {
                pEvaluator.Values["Storage"] = Storage;
            }

            AddCodeExtensionsToEvaluator(pEvaluator);

            // Names for which the evaluator raises GetEntityValueEvent are resolved by
            // vEvaluator_GetEntityValueEvent, which also forwards every lookup to GetGlobalValue.
            pEvaluator.GetEntityValueEvent += new GetGlobalValueDelegate(vEvaluator_GetEntityValueEvent);
            return pEvaluator;
        }

        /// <summary>
        /// Does nothing until a code extension assembly is loaded. Each type is keyed by its simple
        /// name. IStaticEvaluatorExtension types are stored as the Type, and IEvaluatorExtension
        /// types as a new instance from the parameterless constructor. A type implementing both
        /// ends up as the instance, because that assignment runs second.
        /// </summary>
        private void AddCodeExtensionsToEvaluator(ExpressionCollectionEvaluator vEvaluator)
        {
            // Add the functions (as static) from the code extensions
            if(CodeExtensionAssembly != null)
            {
                foreach(Type vType in CodeExtensionAssembly.GetTypes())
                {
                    if(typeof(IStaticEvaluatorExtension).IsAssignableFrom(vType))
                    {
                        vEvaluator.Values[vType.Name] = vType;
                    }
                    if(typeof(IEvaluatorExtension).IsAssignableFrom(vType))
                    {
                        vEvaluator.Values[vType.Name] = Activator.CreateInstance(vType);
                    }
                }
            }
        }

        /// <summary>
        /// Get the global ExpressionCollectionEvaluator and add all global DLGs/DSs/CNs
        /// </summary>
        /// <returns></returns>
        public ExpressionCollectionEvaluator GetEvaluator()
        {
            if(GetEvaluatorEx != null)
            {
                GetEvaluatorEventArgs e = new GetEvaluatorEventArgs();
                GetEvaluatorEx(this, e);
                gEvaluator = e.Evaluator;
            }
            if(gEvaluator == null)
                gEvaluator = CreateEvaluator();

            // Uses the expressions of Repository.Current. Known entity IDs are reset to
            // NotEvaluated with the current ValueExpression so they are evaluated again with the
            // current text, and unknown ones are added. Expressions removed from the repository
            // stay in the evaluator.
            foreach(Expression vExpression in Current.Expressions)
            {
                BRAVEBEX.Evaluator.Expression vEvaluatorExpression = gEvaluator.GetExpression(vExpression.EntityID);
                if(vEvaluatorExpression != null)
                {
                    // Update if bufferExpression is equal to the value
                    vEvaluatorExpression.Status = BRAVEBEX.Evaluator.Expression.ExpressionStatus.NotEvaluated;
                    vEvaluatorExpression.ValueExpression = vExpression.ValueExpression;
                }
                else
                    gEvaluator.AddExpression(vExpression.ValueExpression, vExpression.EntityID);
            }
            return gEvaluator;
        }

        /// <summary>
        /// Only unhandled lookups are resolved here. An ID containing "#" is split at the first "#"
        /// and its prefix is matched case-insensitively: "DLG#Order#Date" gives the prefix "DLG"
        /// and passes "Order#Date" to GetDialogValue, while DS# and CN# go to the data source and
        /// connection lookups. Without "#", only "repository" and "user" are known; any other ID
        /// stays unhandled for GetGlobalValue subscribers.
        /// </summary>
        private void vEvaluator_GetEntityValueEvent(object sender, GetGlobalValueEventArgs e)
        {
            if(!e.Handled)
            {
                if(e.ID.Contains("#"))
                {
                    string vReference = e.ID.Substring(0, e.ID.IndexOf("#"));
                    string vAfterReference = e.ID.Substring(e.ID.IndexOf("#") + 1);
                    switch(vReference.ToLower())
                    {
                        case "dlg":
                            e.Value = GetDialogValue(vAfterReference);
                            e.Handled = true;
                            break;
                        case "ds":
                            e.Value = GetDataSource(vAfterReference);
                            e.Handled = true;
                            break;
                        case "cn":
                            e.Value = GetConnection(vAfterReference);
                            e.Handled = true;
                            break;
                    }
                }
                else
                {
                    switch(e.ID.ToLower())
                    {
                        case "repository":
                            e.Value = this;
                            e.Handled = true;
                            break;
                        case "user":
                            e.Value = AccessControl.CurrentUser;
                            e.Handled = true;
                            break;
                    }
                }
            }
            if(GetGlobalValue != null) GetGlobalValue(sender, e);
        }

        /// <summary>
        /// Returns a DataConnection object for a given ID
        /// </summary>
        /// <param name="pID">DataConnection ID</param>
        /// <returns>DataConnection</returns>
        object GetConnection(string pID)
        {
            // Returns the first connection whose EntityID matches case-insensitively, or null when
            // none does.
            foreach(DataConnection vDataConnection in Connections)
            {
                if(String.Equals(vDataConnection.EntityID, pID, StringComparison.OrdinalIgnoreCase))
                {
                    return vDataConnection;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a DataSource object for a given ID
        /// </summary>
        /// <param name="pID">DataSource ID</param>
        /// <returns>DataSource</returns>
        object GetDataSource(string pID)
        {
            // Returns the first data source whose EntityID matches case-insensitively, or null
            // when none does.
            foreach(DataSourceBase vDataSource in DataSources)
            {
                if(String.Equals(vDataSource.EntityID, pID, StringComparison.OrdinalIgnoreCase))
                {
                    return vDataSource;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the value of a dialogField
        /// The dialog will be evaluated if this is the first time the value is accessed
        /// </summary>
        /// <param name="pID">Dialog ID and dialogField ID, separated by #</param>
        /// <returns>Object containing the dialogField value</returns>
        object GetDialogValue(string pID)
        {
            // After a cancel in the current evaluation, every dialog field reads as null and no
            // further dialog is shown.
            if(gDialogCancelled)
                return null;

            // The dialog ID must be non-empty and followed by "#". "Order#Date" gives dialog
            // "Order" and field "Date", while "#Date" or "Order" returns null. Segments after a
            // second "#" are ignored.
            if(pID.IndexOf("#") > 0)
            {
                var vIDs = pID.Split('#');
                string vDialogID = vIDs[0];
                string vDialogFieldID = vIDs[1];
                
                // A loaded dialog is read from its stored Values without being shown again; any
                // failure while reading the field returns null.
                if(LoadedDialogs.ContainsKey(vDialogID))
                {
                    try
                    {
                        return LoadedDialogs[vDialogID].Values[vDialogFieldID];
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    UserDialog vDialog = Dialogs[vDialogID];
                    if(vDialog != null)
                    {
                        bool vShowDialog = true;
                        // Only the boolean true shows the dialog. Any other result, including the
                        // string "true" or null, uses the field's default instead. Note that
                        // Current.Evaluate clears gDialogCancelled.
                        if(!String.IsNullOrEmpty(vDialog.ShowDialogExpression))
                            vShowDialog = true.Equals(Current.Evaluate(vDialog.ShowDialogExpression));

                        if(vShowDialog)
                        {
                            // The dialog is registered before it is shown, so lookups of this
                            // dialog while it is open read its Values instead of opening it again.
                            LoadedDialogs[vDialogID] = vDialog;
                            DialogResult vDialogResult = ShowDialog(vDialog);
                            // OK keeps the dialog loaded for later lookups. Cancel unloads it so
                            // the next evaluation asks again, and sets the flag so the rest of
                            // this evaluation gets null. Any other result keeps the dialog loaded,
                            // returns null and raises no DialogClosed.
                            if(vDialogResult == DialogResult.OK)
                            {
                                OnDialogClosed(new DialogResultEventArgs{ Dialog = vDialog, DialogResult = vDialogResult });
                                return vDialog.Values[vDialogFieldID];
                            }
                            else if(vDialogResult == DialogResult.Cancel)
                            {
                                gDialogCancelled = true;
                                LoadedDialogs.Remove(vDialogID);
                                OnDialogClosed(new DialogResultEventArgs { Dialog = vDialog, DialogResult = vDialogResult });
                            }
                        }
                        else
                        {
                            // When the dialog is not shown, the field's DefaultValueExpression is
                            // evaluated on every lookup and nothing is cached. An unknown field
                            // gives null.
                            UserDialogItem vUserDialogItem = vDialog.FindUserDialogItemByEntityId(vDialogFieldID);
                            if(vUserDialogItem == null)
                                return null;
                            
                            return Current.Evaluate(vUserDialogItem.DefaultValueExpression);
                        }
                    }
                }
            }
            return null;
        }

        public void ResetDialog(string pID)
        {
           // Removing a dialog makes its next DLG# lookup evaluate ShowDialogExpression and show
           // the dialog again.
           if(LoadedDialogs.ContainsKey(pID)) 
                LoadedDialogs.Remove(pID);
        }

        public void ResetDialogs()
        {
            LoadedDialogs.Clear();
        }
        #endregion Get evaluator (and populate)

        #region Replace dynamic text in string
        /// <summary>
        /// Replace dynamic text in string: DLG#test*test:dd-MM-yyyy  Dlg#test  DLG#test*test
        ///  -> {FieldName?NullValue:Format}
        /// </summary>
        /// <param name="pStringWithCurlies"></param>
        /// <returns>string</returns>
        public string ReplaceFields(string pStringWithCurlies)
        {
            // Null or empty input is returned unchanged. FieldName and the optional NullValue take
            // word characters, "#", "-", "." and "/", and the format runs up to the closing brace.
            // For example, "{DLG#Order#Date?none:dd-MM-yyyy}" gives field "DLG#Order#Date", null
            // value "none" and format "dd-MM-yyyy". Braces that do not fit the pattern, such as
            // ones containing spaces, are left as they are.
            if(String.IsNullOrEmpty(pStringWithCurlies))
                return pStringWithCurlies;
            else
                return Regex.Replace(pStringWithCurlies, @"{(?<FieldName>[\w#\-\./]+)(\?(?<NullValue>[\w#\-\./]+))?(:(?<FormatString>[^}]+))?}", DoReplaceField, RegexOptions.Multiline);
        }

        private string DoReplaceField(Match pMatch)
        {
            string vFieldName = pMatch.Groups["FieldName"].Value;
            string vFormatString = pMatch.Groups["FormatString"].Value;
            // The field name is evaluated as a full expression through GetEvaluator, not Evaluate,
            // so gDialogCancelled is not cleared: after a cancelled dialog, later DLG# fields in
            // the string read as null. A NullValue is returned as literal text, not evaluated.
            object vValue = GetEvaluator().EvaluateExpression(vFieldName);
            if(vValue == null && pMatch.Groups["NullValue"].Success)
                return pMatch.Groups["NullValue"].Value;
            // An empty format gives "{0:}", which formats the value with its default ToString; a
            // null value without a NullValue part gives an empty string.
            return String.Format("{0:" + vFormatString +"}", vValue);
        }

        #endregion Replace dynamic text in string

        #region ToString()
        public override string ToString()
        {
            // Depends on Storage being set.
            return Storage.ToString();
        }
        #endregion ToString()

        #region IsOfflineData
        public bool IsOfflineData{ get; set; }
        #endregion IsOfflineData

        /// <summary>
        /// Set only by MakeCodeExtensionAssembly, and read whenever extension types are added to an
        /// evaluator.
        /// </summary>
        public Assembly CodeExtensionAssembly { get; private set; }
        
        #region SetDialogValues

        public void SetDialogValues(string pDialogID, IEnumerable<KeyValuePair<string, object>> pValues)
        {
            // Unknown dialog IDs are ignored. The values are added to the dialog's Values and the
            // dialog is marked as loaded, so later DLG# lookups return them without showing the
            // form.
            if(Dialogs[pDialogID]!=null)
            {
                UserDialog vDialogToSet = Dialogs[pDialogID];

                foreach(KeyValuePair<string, object> vKeyValuePair in pValues)
                    vDialogToSet.Values.Add(vKeyValuePair.Key, vKeyValuePair.Value);

                if(LoadedDialogs == null)
                    LoadedDialogs = new Dictionary<string, UserDialog>();
                LoadedDialogs[pDialogID] = vDialogToSet;
            }
        }
        #endregion SetDialogValues

        #region GetOfflinetable
        /// <summary>
        /// Gets the offline table, from Repository\Offline folder
        /// </summary>
        public DataTable GetOfflineTable(string vTableName)
        {
            // Reads RepositoryPath\Offline\<vTableName>. The base file must exist even when a
            // .diff file is present, otherwise null is returned.
            string vFile = System.IO.Path.Combine(System.IO.Path.Combine(RepositoryPath, "Offline"), vTableName);
            if(System.IO.File.Exists(vFile))
            {
                DataTable vOfflineTable = new DataTable();
                // Applying diff after reading table is quite a bit faster whne using relatively large offline tables (about 10 times)
                if(System.IO.File.Exists(vFile + ".diff")) 
                {
                    // When a .diff file exists, only the schema comes from the base file, and the
                    // rows come from the diff file.
                    vOfflineTable.ReadXmlSchema(vFile);
                    vOfflineTable.ReadXml(vFile + ".diff");
                }
                else
                    vOfflineTable.ReadXml(vFile);
                return vOfflineTable;
            }
            else
                return null;
        }
        #endregion getofflinetable

        #region Get images
        /// <summary>
        /// Get a GUI Image from the repository
        /// </summary>
        public Image GetGUIImage(string pImageName)
        {
            // Listed once per instance. The match is the first entry whose Name equals pImageName
            // exactly, case-sensitive. The decoded Image is cached, so every call for that name
            // returns the same instance.
            if(gGUIImages == null)
                gGUIImages = Storage.GetGuiImages().ToArray();

            RepositoryImage vRepositoryImage = gGUIImages.FirstOrDefault(v => v.Name == pImageName);
            if(vRepositoryImage != null)
            {
                if(!gCachedImages.ContainsKey(vRepositoryImage)) gCachedImages[vRepositoryImage] = vRepositoryImage.GetImage();
                return gCachedImages[vRepositoryImage];
            }
            else
                return null;
        }

        /// <summary>
        /// Get a Report Image from the repository
        /// </summary>
        public Image GetReportImage(string pImageName)
        {
            // Same lazy listing and shared cache as GetGUIImage, applied to report images.
            if(gReportImages == null)
                gReportImages = Storage.GetReportImages().ToArray();

            RepositoryImage vRepositoryImage = gReportImages.FirstOrDefault(v => v.Name == pImageName);
            if(vRepositoryImage != null)
            {
                if(!gCachedImages.ContainsKey(vRepositoryImage)) gCachedImages[vRepositoryImage] = vRepositoryImage.GetImage();
                return gCachedImages[vRepositoryImage];
            }
            else
                return null;
        }

        /// <summary>
        /// Get an Icon Image from the repository
        /// </summary>
        public Image GetIconImage(string pImageName)
        {
            // Same lazy listing and shared cache as GetGUIImage, applied to icon images.
            if(gIconImages == null)
                gIconImages = Storage.GetIconImages().ToArray();

            RepositoryImage vRepositoryImage = gIconImages.FirstOrDefault(v => v.Name == pImageName);
            if(vRepositoryImage != null)
            {
                if(!gCachedImages.ContainsKey(vRepositoryImage)) gCachedImages[vRepositoryImage] = vRepositoryImage.GetImage();
                return gCachedImages[vRepositoryImage];
            }
            else
                return null;
        }

        /// <summary>
        /// Get all GuiImages
        /// </summary>
        /// <returns></returns>
        public IEnumerable<RepositoryImage> GetGUIImages()
        {
            // Queries Storage on each call; unlike GetGUIImage, it neither uses nor fills the
            // cached list.
            return Storage.GetGuiImages();
        }

        /// <summary>
        /// Get all ReportImages
        /// </summary>
        /// <returns></returns>
        public IEnumerable<RepositoryImage> GetReportImages()
        {
            return Storage.GetReportImages();
        }

        /// <summary>
        /// Get all IconImages
        /// </summary>
        /// <returns></returns>
        public IEnumerable<RepositoryImage> GetIconImages()
        {
            return Storage.GetIconImages();
        }
        #endregion Get images

        #region Code extensions
        /// <summary>
        /// Reload the code extension assembly 
        /// </summary>
        public void RemakeCodeExtensions()
        {
            // Reloads through Storage, then re-adds extension types to the current evaluator by
            // name. Names from the previous assembly that are absent from the new one remain in
            // the evaluator's Values.
            Storage.LoadCodeExtensions(this);
            AddCodeExtensionsToEvaluator(GetEvaluator());
        }

        /// <summary>
        /// Create a code extension assembly from cs code item and cs reference item
        /// </summary>
        /// <param name="vCodeFiles"></param>
        /// <param name="vCodeReferences"></param>
        /// <param name="pLastChange">Check if c&o is needed?</param>
        internal void MakeCodeExtensionAssembly(List<Byte[]> vCodeFiles, List<Byte[]> vCodeReferences, DateTime? pLastChange)
        {
            // The DLL path under the temp folder is built from the repository path. This method
            // only reads the file's timestamp; the compiled bytes are loaded from memory.
            String vCodeDllLocation = CombinePath(Path.GetTempPath(), "Proteus", RepositoryPath, "CodeExtensions.dll");
            // Compiling is skipped only when pLastChange is given, the folder exists, an assembly
            // is already loaded and the DLL was written after pLastChange. A null pLastChange
            // always compiles.
            if(pLastChange != null && Directory.Exists(Path.GetDirectoryName(vCodeDllLocation)))
            {
                if(CodeExtensionAssembly != null && File.Exists(vCodeDllLocation) && File.GetLastWriteTime(vCodeDllLocation) > pLastChange.Value)
                    return;
            }

            Byte[] vCodeExtensionBytes = CodeBuilder.CompileCodeExtensionAssembly(vCodeFiles, vCodeReferences);
            // Null bytes keep the previously loaded assembly, if there is one.
            if(vCodeExtensionBytes != null)
                CodeExtensionAssembly = Assembly.Load(vCodeExtensionBytes);
        }
        #endregion Code extensions


        /// <summary>
        /// Folds Path.Combine from left to right: ("C:\Temp", "Proteus", "Repo") gives
        /// "C:\Temp\Proteus\Repo". With no subfolders, pFolder is returned as it is.
        /// </summary>
        private String CombinePath(String pFolder, params String[] pSubFolders)
        {
            String vCombinedPath = pFolder;
            for(int i = 0; i < pSubFolders.Length; i++)
                vCombinedPath = Path.Combine(vCombinedPath, pSubFolders[i]);

            return vCombinedPath;
        }
    }
}
