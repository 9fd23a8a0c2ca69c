/*
 * Builds the row set an action runs on, shows it in a grid, and runs per-row SQL when the user
 * confirms. The two public constructors first chain to the private one, which stores the action
 * settings and builds the form. Each then fills Rows, one from a filtered data-set view and one
 * from a two-dimensional object array. OK calls ExecuteRows, which formats the SQL for each row,
 * splits it and runs each part. Only a non-negative result closes the dialog, so a failure leaves
 * it open.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Action;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace Proteus.Actions
{
    /// <summary>
    /// Shows the rows an action will run on (the data set's rows under the action's filter, or the rows of
    /// an imported Excel range whose top row holds the field names). OK runs the action's RowExecuteSQL once
    /// per row on the destination connection, with {Field} replaced by the row's values ({Field:SQL} gives
    /// a quoted SQL literal) and &lt;NEWSQL&gt; separating statements; the dialog closes with OK when all ran.
    /// </summary>
    public class DialogExecuteAction : XtraForm
    {
        private PublishActionData gActionData;
        private string gRowExecuteSQL;
        private DataConnectionCollection gDataConnectionCollection;
        private string gLogSource;
        private GridControl gGridControl = new GridControl { Dock = DockStyle.Fill };

        /// <summary>The rows the action runs on.</summary>
        public DataView Rows { get; private set; }

        public DialogExecuteAction(PublishGridActionData pActionData, ActiveFilterStringList pActiveFilterStrings, DataConnectionCollection pDataConnectionCollection, PDSTable pPDSTable, bool pIsAdmin, string pLogSource)
            : this(pActionData, pActionData.RowExecuteSQL, pDataConnectionCollection, pLogSource)
        {
            // The filter is either the parent filter from the active filters, or the action's own
            // ActiveFilter with repository fields replaced. A null ActiveFilter counts as empty.
            string lFilter = pActionData.UseCurrentFilter ? pActiveFilterStrings.GetParentFilter(pPDSTable.PDSTableList, pPDSTable) : Repository.Current.ReplaceFields(pActionData.ActiveFilter ?? "");
            SetRows(pPDSTable.GetFilteredDataView(lFilter));
        }

        public DialogExecuteAction(PublishImportActionData pActionData, DataConnectionCollection pDataConnectionCollection, object[,] pData, PDSTable pPDSTable, bool pIsAdmin, string pLogSource)
            : this(pActionData, pActionData.RowExecuteSQL, pDataConnectionCollection, pLogSource)
        {
            DataTable lTable = new DataTable();
            // The array's own lower bounds are used, so an array starting at 1 works as well as
            // one starting at 0.
            int lFirstRow = pData.GetLowerBound(0), lFirstCol = pData.GetLowerBound(1);
            // Reading stops at the first empty header cell. For example, headers A, B, null, D
            // give two columns, and column D's data is ignored.
            for (int lCol = lFirstCol; lCol <= pData.GetUpperBound(1) && pData[lFirstRow, lCol] != null; lCol++)
                lTable.Columns.Add(pData[lFirstRow, lCol].ToString());
            // Every later row becomes a data row, even when all of its cells are null.
            for (int lRow = lFirstRow + 1; lRow <= pData.GetUpperBound(0); lRow++)
            {
                DataRow lDataRow = lTable.NewRow();
                for (int lCol = 0; lCol < lTable.Columns.Count; lCol++)
                    lDataRow[lCol] = pData[lRow, lFirstCol + lCol] ?? DBNull.Value;
                lTable.Rows.Add(lDataRow);
            }
            SetRows(lTable.DefaultView);
        }

        private DialogExecuteAction(PublishActionData pActionData, string pRowExecuteSQL, DataConnectionCollection pDataConnectionCollection, string pLogSource)
        {
            gActionData = pActionData;
            gRowExecuteSQL = pRowExecuteSQL;
            gDataConnectionCollection = pDataConnectionCollection;
            gLogSource = pLogSource;
            Text = "Execute Action";
            Width = 700; Height = 450;
            StartPosition = FormStartPosition.CenterParent;
            SimpleButton lOK = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            SimpleButton lCancel = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            // The OK button has no DialogResult of its own, so it closes the dialog only when
            // ExecuteRows succeeds.
            lOK.Click += (s, e) => { if (ExecuteRows() >= 0) { DialogResult = DialogResult.OK; Close(); } };
            PanelControl lButtons = new PanelControl { Dock = DockStyle.Bottom, Height = 30 };
            lButtons.Controls.Add(lOK);
            lButtons.Controls.Add(lCancel);
            // The grid is added before the bottom panel, so the Fill grid gets only the space the
            // panel leaves.
            Controls.Add(gGridControl);
            Controls.Add(lButtons);
            CancelButton = lCancel;
        }

        private void SetRows(DataView pRows)
        {
            Rows = pRows;
            gGridControl.DataSource = pRows;
        }

        public void SetDialogTitleText(string pText)
        {
            // Empty text, or <NONE> in any letter case, keeps the default title. Otherwise {0}
            // becomes the EntityID and <CR> becomes a space.
            if (!string.IsNullOrEmpty(pText) && pText.ToUpper() != "<NONE>")
                Text = Repository.Current.ReplaceFields(pText.Replace("{0}", gActionData.EntityID)).Replace("<CR>", " ");
        }

        /// <summary>
        /// Runs the row SQL for every row; returns the number of rows run, or -1 after a failure (logged and
        /// shown with the action's FailMessage, [ERRORMESSAGE] replaced by the error).
        /// </summary>
        public int ExecuteRows()
        {
            int lCount = 0;
            string lSQL = "";
            try
            {
                // A connection of another type throws InvalidCastException, which the catch below
                // handles like a SQL error.
                SqlDataConnectionBase lDataConnection = (SqlDataConnectionBase)gDataConnectionCollection.Find(gActionData.DestinationDataConnectionID);
                // Empty RowExecuteSQL runs nothing and returns 0, which still counts as success.
                if (!string.IsNullOrEmpty(gRowExecuteSQL))
                    foreach (DataRowView lRow in Rows)
                    {
                        lSQL = GridUtil.GetFormattedString(lRow.Row, gRowExecuteSQL);
                        // Empty pieces, such as one after a trailing <NEWSQL>, are skipped.
                        foreach (string lSqlCmd in lSQL.Split(new string[] { "<NEWSQL>" }, StringSplitOptions.RemoveEmptyEntries))
                            lDataConnection.Execute(lSqlCmd);
                        // A row is counted only after all of its statements have run.
                        lCount++;
                    }
            }
            catch (Exception lEx)
            {
                // lSQL holds the last row's formatted SQL, or "" if the failure came before the
                // first row.
                Log.AddLogMessage(gLogSource, LogInfoType.Error, string.Format("Error in DialogExecuteAction:\r\nExecuteSQL CommandText:{0}\r\nErrorMessage:{1}", lSQL, GeneralUtil.GetCustomExceptionMessage(lEx)));
                string lFailMessage = string.IsNullOrEmpty(gActionData.FailMessage) ? "Error occurred when running Actionbutton" : gActionData.FailMessage;
                // <CR> in the fail message becomes a line break.
                frmMain.MessageBox(lFailMessage.Replace("[ERRORMESSAGE]", lEx.Message).Replace("<CR>", "\r\n"), "Action failed...See log for details!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            return lCount;
        }
    }
}
