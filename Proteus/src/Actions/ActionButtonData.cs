/*
 * Runs the list of actions behind one configured action button, item by item, and reports whether
 * the run finished or stopped. Execute walks ActionButton.Items, resets dialogs when an item asks
 * for it, and hands each item to the handler for its type: grid publishing, snapshot creation,
 * Excel import, or plain SQL. Any other item runs its own Execute. Each handler returns true to
 * mean stop, which makes Execute return -1 at once and skip the remaining items. The handlers
 * share a set of text markers: {0} takes an ID, <CR> becomes a line break, <NEWSQL> separates SQL
 * statements, and <NONE> switches a dialog off.
 */
using Proteus.Config;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Action;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Proteus.Actions
{
    [Serializable]
    public class ActionButtonData
    {
        /// <summary>
        /// Static, so every instance reads the configuration passed to the most recently
        /// constructed instance.
        /// </summary>
        private static QSConfiguration gConfiguration;
        /// <summary>
        /// Stays -1 until a caller sets AccessBits.
        /// </summary>
        private int gAccessBits = -1;
        /// <summary>
        /// Passed on to each DialogExecuteAction that the grid and import handlers open.
        /// </summary>
        private bool gIsAdmin = false;
        private const string NOCONFIRMTEXT = "<NONE>";

        public QSConfiguration Configuration
        {
            get { return gConfiguration; }
        }

        public int AccessBits
        {
            get { return gAccessBits; }
            set { gAccessBits = value; }
        }

        public bool IsAdmin
        {
            get { return gIsAdmin; }
            set { gIsAdmin = value; }
        }

        public BRAVEBEX.Proteus.Configuration.Action.ActionButton ActionButton { get; set; }

        /// <summary>
        /// Overwrites the shared static configuration, which changes it for every existing instance
        /// too.
        /// </summary>
        public ActionButtonData(QSConfiguration pConfiguration)
        {
            gConfiguration = pConfiguration;
        }

        /// <summary>
        /// Publishes a grid through a confirmation box and a DialogExecuteAction. Returns true,
        /// which stops the button's remaining items, when the table is missing, the user cancels
        /// the confirmation, or the dialog closes with anything but OK.
        /// </summary>
        public bool ExecutePublishGridActionData(PublishGridActionData pPublishGridActionData, PDSTableList pPDSTableList, ActiveFilterStringList pActiveFilterStrings, DataConnectionCollection pDataConnectionCollection, string pLogSource)
        {
            bool lAbort = false;
            // DataSetIndex picks the table; a null result aborts before anything is shown.
            PDSTable lPDSTable = pPDSTableList.GetPDSTableByIndex(pPublishGridActionData.DataSetIndex);

            if (lPDSTable != null)
            {
                string lConfirmMessage = pPublishGridActionData.ConfirmMessage;
                if (string.IsNullOrEmpty(lConfirmMessage))
                    lConfirmMessage = "Please confirm action (ID: {0})";

                // A template containing {0} gets EntityID through string.Format, so "Publish {0}?"
                // with EntityID "A7" becomes "Publish A7?". Otherwise the text goes through field
                // replacement instead, so the two substitutions never apply to the same message.
                if (lConfirmMessage.Contains("{0}"))
                    lConfirmMessage = string.Format(lConfirmMessage, pPublishGridActionData.EntityID);
                else
                    lConfirmMessage = Repository.Current.ReplaceFields(lConfirmMessage);

                // <CR> marks line breaks in configured text and is expanded only after the
                // substitutions above.
                lConfirmMessage = lConfirmMessage.Replace("<CR>", "\r\n");

                DialogResult lConfirm = DialogResult.OK;
                // A message of <NONE> in any letter case skips the box and proceeds as if OK had
                // been pressed.
                if (lConfirmMessage.ToUpper() != NOCONFIRMTEXT)
                    lConfirm = MessageBox.Show(lConfirmMessage, "Confirm Action", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                if (lConfirm == DialogResult.OK)
                {
                    // The SQL runs before the execute dialog opens, so its effects are already in
                    // place even if that dialog is cancelled.
                    string lSQL = Repository.Current.ReplaceFields(pPublishGridActionData.ExecuteSQL);

                    DataConnection lDataConnection = pDataConnectionCollection.Find(pPublishGridActionData.DestinationDataConnectionID);

                    // Text like "A<NEWSQL>B<NEWSQL>" runs A and then B as separate commands, and
                    // RemoveEmptyEntries drops the empty piece after the trailing marker. Null or
                    // empty SQL runs nothing.
                    if (lSQL != null && lSQL.Contains("<NEWSQL>"))
                    {
                        string[] lSqlCmds = lSQL.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string lSqlCmd in lSqlCmds)
                            ((SqlDataConnectionBase)lDataConnection).Execute(lSqlCmd);
                    }
                    else if (!string.IsNullOrEmpty(lSQL))
                    {
                        // A single statement runs only when the connection is SQL-capable;
                        // otherwise it is skipped without a message.
                        if (lDataConnection is SqlDataConnectionBase)
                            ((SqlDataConnectionBase)lDataConnection).Execute(lSQL);
                    }

                    DialogExecuteAction dlgExecuteAction = new DialogExecuteAction(pPublishGridActionData, pActiveFilterStrings, pDataConnectionCollection, lPDSTable, IsAdmin, pLogSource);
                    // The title is the raw ConfirmMessage, with no {0} or field substitution.
                    dlgExecuteAction.SetDialogTitleText(pPublishGridActionData.ConfirmMessage);

                    // The dialog is owned by the main form, and any result other than OK counts as
                    // an abort.
                    lAbort = dlgExecuteAction.ShowDialog(frmMain.Current) != DialogResult.OK;
                }
                else
                    lAbort = true;
            }
            else
                lAbort = true;

            return lAbort;
        }

        /// <summary>
        /// Creates snapshot tables for the selected PDS tables on the destination connection.
        /// Returns true when it stops early (no snapshot ID expression, a cancelled confirmation, a
        /// missing connection, or a failed or cancelled table) and false after every selected index
        /// has been processed.
        /// </summary>
        public bool ExecutePublishSnapshot(PublishSnapShotActionData pPublishSnapShotActionData, PDSTableList pPDSTableList, DataConnectionCollection pDataConnectionCollection)
        {
            int lCntSnapshots = 0;
            bool lCreateNew = true; // Used to create new snapshot tables

            // Without an ID expression nothing is done and the method reports an abort.
            if (!string.IsNullOrEmpty(pPublishSnapShotActionData.SnapshotIDExpression))
            {
                // A null result leaves the ID empty. The ID fills {0} in the confirmation and
                // success messages and is passed to every CreateSnapShot call.
                object lExpressionResult = Repository.Current.Evaluate(pPublishSnapShotActionData.SnapshotIDExpression);
                string lSnapshotID = "";
                if (lExpressionResult != null)
                    lSnapshotID = lExpressionResult.ToString();

                string lConfirmMessage = pPublishSnapShotActionData.ConfirmMessage;
                if (string.IsNullOrEmpty(lConfirmMessage))
                    lConfirmMessage = "Confirm creating new snapshot (ID: {0})";

                // Unlike the grid action, {0} is replaced as plain text before field replacement,
                // so both substitutions apply.
                lConfirmMessage = Repository.Current.ReplaceFields(lConfirmMessage.Replace("{0}", lSnapshotID));
                lConfirmMessage = lConfirmMessage.Replace("<CR>", "\r\n");

                DialogResult lConfirm = DialogResult.OK;
                // <NONE> skips the box and, through the else branch, makes every CreateSnapShot
                // call receive false for lCreateNew.
                if (lConfirmMessage.ToUpper() != NOCONFIRMTEXT)
                    lConfirm = MessageBox.Show(lConfirmMessage, "Confirm Action", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                else
                    lCreateNew = false; // Don't try to drop/create snapshot tables just reload tables

                if (lConfirm == DialogResult.OK)
                {
                    frmMain.Current.ShowProgressForm("Creating snapshot");
                    frmMain.Current.SetProgress(0, "Initializing");
                    string lTableNamePrefix = pPublishSnapShotActionData.TableNamePrefix;
                    // Without a configured prefix, the prefix is "Snap_" plus a name generated
                    // from the workspace.
                    if (string.IsNullOrEmpty(lTableNamePrefix))
                        lTableNamePrefix = "Snap_" + BRAVEBEX.Proteus.Data.Util.GeneralUtil.GetAutoGeneratedPDSTableName(gConfiguration.Workspace, "");

                    // Only a configured fail message gets <CR> expansion; no field replacement is
                    // applied to it.
                    string lFailMessage = pPublishSnapShotActionData.FailMessage;
                    if (!string.IsNullOrEmpty(lFailMessage))
                        lFailMessage = lFailMessage.Replace("<CR>", "\r\n");
                    else
                        lFailMessage = "Error occurred when creating Snapshot";

                    string lError = "";

                    DataConnection lDataConnection = pDataConnectionCollection.Find(pPublishSnapShotActionData.DestinationDataConnectionID);
                    // A missing connection goes to the else branch, which closes the progress form
                    // and reports the invalid ID.
                    if (lDataConnection != null)
                    {
                        frmMain.Current.SetProgress(0.1, "Connected to destination database");

                        List<int> lPDSIndexList = new List<int>();
                        string lPDSIndexListString = pPublishSnapShotActionData.PDSIndexList;
                        // An empty list or "ALL" in any letter case selects every index from 0 to
                        // Count-1.
                        if (string.IsNullOrEmpty(lPDSIndexListString) || lPDSIndexListString.ToUpper().CompareTo("ALL") == 0)
                        {
                            // Use all PDSTables
                            for (int lPDSIndex = 0; lPDSIndex < pPDSTableList.Count; lPDSIndex++)
                            {
                                lPDSIndexList.Add(lPDSIndex);
                            }
                        }
                        else
                        {
                            // Parses comma-separated indices, so "0,2,x,5" gives 0, 2 and 5.
                            // Entries that Convert.ToInt16 rejects, including values outside the
                            // Int16 range, are dropped by the catch. Duplicates are kept, so "1,1"
                            // processes table 1 twice.
                            string[] lIndexList = lPDSIndexListString.Split(',');

                            foreach (string lIndexString in lIndexList)
                            {
                                try
                                {
                                    lPDSIndexList.Add(Convert.ToInt16(lIndexString));
                                }
                                catch (Exception) { } // Just leave out anything that isn't valid...
                            }
                        }

                        // Saves the current cursor so it can be restored after the loop.
                        Cursor lS = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;

                        // The optional SQL runs once, before any table is snapshotted, with the
                        // same <NEWSQL> splitting as the other handlers.
                        string lSQL = Repository.Current.ReplaceFields(pPublishSnapShotActionData.ExecuteSQL);
                        if (!string.IsNullOrEmpty(lSQL))
                        {
                            if (lSQL != null && lSQL.Contains("<NEWSQL>"))
                            {
                                string[] lSqlCmds = lSQL.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string lSqlCmd in lSqlCmds)
                                    ((SqlDataConnectionBase)lDataConnection).Execute(lSqlCmd);
                            }
                            else if (!string.IsNullOrEmpty(lSQL))
                            {
                                if (lDataConnection is SqlDataConnectionBase)
                                    ((SqlDataConnectionBase)lDataConnection).Execute(lSQL);
                            }
                        }

                        // The reporter gets the number of selected indices and a format text, and
                        // is attached to each table's SnapshotProgress event in turn.
                        SnapshotActionProgressReporter lProgress = new SnapshotActionProgressReporter(lPDSIndexList.Count, 0.2, 1, "Executing commands: {0}");

                        // Counts list positions, not percent: with three indices it is 0, 1 and 2
                        // as each table starts. It also advances for indices that have no table.
                        int lPercentComplete = 0;
                        foreach (int lPDSIndex in lPDSIndexList)
                        {
                            PDSTable lPDSTable = pPDSTableList.GetPDSTableByIndex(lPDSIndex);
                            // Indices with no table are skipped without an error.
                            if (lPDSTable != null)
                            {
                                // Subscribes before the snapshot so the table's progress reaches
                                // the reporter; the handler is removed again after a successful
                                // snapshot.
                                lPDSTable.SnapshotProgress += new PDSTable.PDSTableProgressHandler(lProgress.SnapshotProgress);
                                lProgress.SetProgress(lPercentComplete, "Creating snapshot for " + lPDSTable.TableName);
                                if (lDataConnection is SqlDataConnectionBase)
                                {
                                    string lFilterExpression = "";
                                    // A workspace system expression named after the table supplies
                                    // an optional filter, with spaces turned into underscores. A
                                    // table "Sales Data" reads SYSTEM_SNAPSHOTFILTER_Sales_Data,
                                    // and a null result leaves the filter empty.
                                    object lResult = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_SNAPSHOTFILTER_" + lPDSTable.Name.Replace(" ", "_"));
                                    if (lResult != null)
                                        lFilterExpression = lResult.ToString();

                                    string lExcludeFieldCheck = "";
                                    // A single expression shared by all tables, passed as the last
                                    // CreateSnapShot argument.
                                    lResult = GeneralUtil.EvaluateWorkspaceSystemExpression("SYSTEM_SNAPSHOTNOQUOTECONTROL");
                                    if (lResult != null)
                                        lExcludeFieldCheck = lResult.ToString();

                                    // The result is checked below: empty text means carry on,
                                    // "CANCELLED" is reported as a cancellation, and any other
                                    // text is reported as a failure.
                                    lError = lPDSTable.CreateSnapShot((SqlDataConnectionBase)lDataConnection, pPublishSnapShotActionData.Overwrite, lTableNamePrefix, lSnapshotID, lFilterExpression, pPublishSnapShotActionData.CreateFieldList, lCreateNew, lExcludeFieldCheck);
                                }

                                // Any error ends the whole run at this table, so no later index is
                                // processed.
                                if (lError.Length > 0)
                                {
                                    frmMain.Current.CloseProgressForm();
                                    if (lError == "CANCELLED")
                                        MessageBox.Show(frmMain.Current.CurrentMainForm, "Snapshot was cancelled", "Snapshot cancelled");
                                    else
                                        MessageBox.Show(frmMain.Current.CurrentMainForm, string.Format("{0}.\r\nError message: {1}", lFailMessage, lError), "Snapshot failed");
                                    // true tells Execute to skip the button's remaining items.
                                    return true;
                                }

                                // Only the first table processed can receive true for lCreateNew;
                                // every later table receives false.
                                lCreateNew = false;

                                lCntSnapshots++;
                                lPDSTable.SnapshotProgress -= new PDSTable.PDSTableProgressHandler(lProgress.SnapshotProgress);
                            }
                            lPercentComplete++;
                        }

                        Cursor.Current = lS; // Set cursor back

                        string lSuccessMessage = pPublishSnapShotActionData.SuccessMessage;
                        if (string.IsNullOrEmpty(lSuccessMessage))
                            lSuccessMessage = "Snapshot '{0}' created successfully";

                        lSuccessMessage = Repository.Current.ReplaceFields(lSuccessMessage.Replace("{0}", lSnapshotID));
                        lSuccessMessage = lSuccessMessage.Replace("<CR>", "\r\n");

                        // <NONE> closes the progress form without a message. Any other text is
                        // shown through the progress form at 100.
                        if (lSuccessMessage.ToUpper() != NOCONFIRMTEXT)
                        {
                            frmMain.Current.SetProgress(100, lSuccessMessage, true);
                        }
                        else
                        {
                            frmMain.Current.CloseProgressForm();
                        }
                    }
                    else
                    {
                        frmMain.Current.CloseProgressForm();
                        MessageBox.Show(frmMain.Current.CurrentMainForm, string.Format("{0}.\r\nError message: {1}", lFailMessage, "Invalid DestinationDataSourceID"), "Snapshot failed");
                        return true;
                    }
                }
                else
                    return true;
            }
            else
                return true;

            // Reached only after the loop has finished without an error.
            return false;
        }

        /// <summary>
        /// Imports an Excel range and passes it, with a PDS table, to a DialogExecuteAction.
        /// Returns true when that dialog closes with anything but OK or the import throws.
        /// </summary>
        public bool ExecutePublishImportActionData(PublishImportActionData pPublishImportActionData, PDSTableList pPDSTableList, DataConnectionCollection pDataConnectionCollection, string pLogSource)
        {
            bool lAbort = false;
            ExcelHelper lExcelHelper = new ExcelHelper();

            string lFilename = Repository.Current.ReplaceFields(pPublishImportActionData.ImportFile);
            // An empty configured file name opens a file picker limited to .xls, .xlsx and .xlsm.
            if (string.IsNullOrEmpty(lFilename))
            {
                OpenFileDialog lOpenFileDialog = new OpenFileDialog();
                lOpenFileDialog.Title = "Please select Excel file to import data from";
                lOpenFileDialog.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";

                if (lOpenFileDialog.ShowDialog() == DialogResult.OK)
                {
                    lFilename = lOpenFileDialog.FileName;
                    // An OK with an empty file name ends the action without counting it as an
                    // abort.
                    if (string.IsNullOrEmpty(lFilename))
                        return false;
                }
            }

            string lRangeName = Repository.Current.ReplaceFields(pPublishImportActionData.ImportRange);
            // Falls back to a range named "ImportRange".
            if (string.IsNullOrEmpty(lRangeName))
                lRangeName = "ImportRange";

            try
            {
                // Only one range name is requested, so the first list entry is that range's data.
                List<object[,]> lExcelData = lExcelHelper.ImportExcelRanges(lFilename, new string[] { lRangeName });
                object[,] lObjArr = lExcelData[0];
                // A null array, a null [1,1] cell or a missing table returns false without opening
                // the dialog.
                if (lObjArr != null && lObjArr[1, 1] != null)
                {
                    PDSTable lPDSTable = pPDSTableList.GetPDSTableByIndex(pPublishImportActionData.DataSetIndex);
                    if (lPDSTable != null)
                    {
                        DialogExecuteAction lDlgExecuteAction = new DialogExecuteAction(pPublishImportActionData, pDataConnectionCollection, lObjArr, lPDSTable, IsAdmin, pLogSource);
                        lDlgExecuteAction.SetDialogTitleText(pPublishImportActionData.ConfirmMessage);

                        lAbort = lDlgExecuteAction.ShowDialog(frmMain.Current) != DialogResult.OK;
                    }
                }
            }
            catch (Exception lEx)
            {
                // Logs the exception message plus the inner exception's message (empty if there is
                // none) and points the user to the log.
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.ERROR, lEx.Message + "\r\nInner Exception: " + (lEx.InnerException != null ? lEx.InnerException.Message : ""));
                MessageBox.Show("Error when importing Excel Workbook. See log for details.", "Error during import", MessageBoxButtons.OK, MessageBoxIcon.Error);

                lAbort = true;
            }
            finally
            {
                // finally runs on every path, errors included, so the workbook is closed and the
                // Excel handle released even when the dialog is never reached.
                lExcelHelper.CloseWorkBook();
                lExcelHelper.ReleaseExcelHandle();
                lExcelHelper = null;
            }
            return lAbort;
        }

        /// <summary>
        /// Runs the configured SQL on the destination after a confirmation. Returns true on cancel
        /// or on an exception, so the button stops. A connection that is not SQL-capable, or not
        /// found, does nothing and returns false.
        /// </summary>
        public bool ExecutePublishActionData(PublishActionData pPublishActionData, DataConnectionCollection pDataConnectionCollection)
        {
            bool lAction = false;
            string lSQL = null;
            // Built before the try so the catch can use it. A null message passes through ?. and
            // then falls back to the default text.
            string lFailMessage = Repository.Current.ReplaceFields(pPublishActionData.FailMessage);
            lFailMessage = lFailMessage?.Replace("<CR>", "\r\n");
            if (string.IsNullOrEmpty(lFailMessage))
                lFailMessage = "Error occurred when running Actionbutton";

            try
            {
                DataConnection lDataConnection = pDataConnectionCollection.Find(pPublishActionData.DestinationDataConnectionID);
                if (lDataConnection is SqlDataConnectionBase)
                {
                    string lConfirmMessage = pPublishActionData.ConfirmMessage;
                    // The default confirmation is used as it stands; a configured one gets {0}
                    // replaced by EntityID and then field replacement.
                    if (string.IsNullOrEmpty(lConfirmMessage))
                        lConfirmMessage = "Confirm Executing SQL";
                    else
                        lConfirmMessage = Repository.Current.ReplaceFields(lConfirmMessage.Replace("{0}", pPublishActionData.EntityID));

                    lConfirmMessage = lConfirmMessage.Replace("<CR>", "\r\n");

                    DialogResult lConfirm = DialogResult.OK;
                    if (lConfirmMessage.ToUpper() != NOCONFIRMTEXT)
                        lConfirm = frmMain.MessageBox(lConfirmMessage, "Confirm Action", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

                    if (lConfirm == DialogResult.OK)
                    {
                        lSQL = Repository.Current.ReplaceFields(pPublishActionData.ExecuteSQL);

                        // Statements run in order, so if one fails, the earlier ones have already
                        // executed and control jumps to the catch.
                        if (lSQL != null && lSQL.Contains("<NEWSQL>"))
                        {
                            string[] lSqlCmds = lSQL.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string lSqlCmd in lSqlCmds)
                                ((SqlDataConnectionBase)lDataConnection).Execute(lSqlCmd);
                        }
                        else
                        {
                            ((SqlDataConnectionBase)lDataConnection).Execute(lSQL);
                        }

                        string lSuccessMessage = pPublishActionData.SuccessMessage;
                        if (string.IsNullOrEmpty(lSuccessMessage))
                            lSuccessMessage = "Action '{0}' executed successfully";

                        // <NONE> suppresses the success box. It is tested on the raw template,
                        // before {0} and field replacement.
                        if (lSuccessMessage.ToUpper() != NOCONFIRMTEXT)
                        {
                            string lSuccess = Repository.Current.ReplaceFields(lSuccessMessage.Replace("{0}", pPublishActionData.EntityID));
                            lSuccess = lSuccess.Replace("<CR>", "\r\n");
                            frmMain.MessageBox(lSuccess, "Action Succeeded!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        lAction = false; // Action was not cancelled
                    }
                    else
                        lAction = true; // Action was cancelled
                }
            }
            catch (Exception lEx)
            {
                // [ERRORMESSAGE] in the configured fail message takes the exception text, so
                // "Failed: [ERRORMESSAGE]" becomes "Failed: " followed by that text.
                lFailMessage = lFailMessage.Replace("[ERRORMESSAGE]", lEx.Message);
                lFailMessage = lFailMessage.Replace("<CR>", "\r\n"); // Replace AFTER replacing the error message placeholder as it might contain a CR....
                MessageBox.Show(lFailMessage, "Action failed...See log for details!", MessageBoxButtons.OK, MessageBoxIcon.Error);

                // lSQL is still null if the exception came before the SQL was built, so the log
                // then shows empty command text.
                BRAVEBEX.QA.Log.AddLogMessage(gConfiguration.Workspace.Title, BRAVEBEX.QA.LogInfoType.ERROR, string.Format("Error in ExecutePublishActionData:\r\nExecuteSQL CommandText:{0}\r\nErrorMessage:{1}", lSQL, GeneralUtil.GetCustomExceptionMessage(lEx)));

                lAction = true; // Abort queries when an error has occurred
            }
            return lAction;
        }

        /// <summary>
        /// Runs every item of ActionButton in order. Returns the number completed, -1 as soon as an
        /// item asks to stop, or 0 when there is no ActionButton.
        /// </summary>
        public int Execute(MainDataSet pMainDataSet, DataConnectionCollection pDataConnectionCollection, string pLogSource)
        {
            int lCntActions = 0;
            if (ActionButton != null)
            {
                bool lAbort = false;
                foreach (ActionData lActionData in ActionButton.Items)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.DEBUG, string.Format("ExecuteAction Start: {0}, Time: {1} ", lActionData.EntityID, DateTime.Now));
                    Debug.WriteLine(string.Format("ExecuteAction Start: {0}, Time: {1} ", lActionData.EntityID, DateTime.Now));

                    // Runs before the item's own action. A string result is a comma list of dialog
                    // IDs, each trimmed and reset, so "D1, D2" resets D1 and D2. A true result
                    // resets all dialogs, and any other result, such as false or a number, does
                    // nothing.
                    string lResetDialogExpression = lActionData.ResetDialogExpression;
                    if (!string.IsNullOrEmpty(lResetDialogExpression))
                    {
                        object lResetResult = Repository.Current.Evaluate(lResetDialogExpression);
                        if (lResetResult is string)
                        {
                            string[] lDialogIDArr = lResetResult.ToString().Split(',');
                            foreach (string lDialogID in lDialogIDArr)
                                Repository.Current.ResetDialog(lDialogID.Trim());
                        }
                        else if (lResetResult is bool && lResetResult.Equals(true))
                            Repository.Current.ResetDialogs();
                    }

                    // The first matching type test wins, so an item matching more than one of
                    // these types goes to the earliest branch.
                    if (lActionData is PublishSnapShotActionData)
                    {
                        lAbort = ExecutePublishSnapshot((PublishSnapShotActionData)lActionData, pMainDataSet.PDSTableList, pDataConnectionCollection);
                    }
                    else if (lActionData is PublishGridActionData)
                    {
                        lAbort = ExecutePublishGridActionData((PublishGridActionData)lActionData, pMainDataSet.PDSTableList, pMainDataSet.ActiveFilterStrings, pDataConnectionCollection, pLogSource);
                    }
                    else if (lActionData is PublishImportActionData)
                    {
                        lAbort = ExecutePublishImportActionData((PublishImportActionData)lActionData, pMainDataSet.PDSTableList, pDataConnectionCollection, pLogSource);
                    }
                    else if (lActionData is PublishActionData)
                    {
                        lAbort = ExecutePublishActionData((PublishActionData)lActionData, pDataConnectionCollection);
                    }
                    else
                    {
                        // The wait cursor is shown only around the item's own Execute.
                        Application.UseWaitCursor = true;
                        lAbort = lActionData.Execute();
                        Application.UseWaitCursor = false;
                    }

                    // Items that already ran are left as they are, and the remaining ones are
                    // skipped.
                    if (lAbort)
                    {
                        BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.DEBUG, string.Format("Action was cancelled by user", lActionData.EntityID, DateTime.Now));
                        return -1;
                    }

                    // An item is counted only after it finishes without an abort.
                    lCntActions++;
                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.DRILLDOWN, string.Format("ExecuteAction Stop: {0}, Time: {1} ", lActionData.EntityID, DateTime.Now));
                    Debug.WriteLine(string.Format("ExecuteAction Stop: {0}, Time: {1} ", lActionData.EntityID, DateTime.Now));
                }
            }
            return lCntActions;
        }
    }
}
