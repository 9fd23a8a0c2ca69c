/*
 * Confirmation dialog that lists the changed rows of one PDS table before they are written, with a
 * second tab showing the SQL statement, connection string, result and error flag of each pending
 * save. The caller constructs it, calls Init to build the save list and bind both grids, then
 * shows it. Save runs each statement through its row and records successes and errors. DoSave
 * closes on success, or rebuilds the lists so the user can keep working in the dialog.
 * gSaveDataList is shared by the save loop, the SQL grid and the counts the caller reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Proteus.Data;

namespace Proteus
{
	public partial class DialogSaveData : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Reads from whichever save list is current, which Init and a failed DoSave both replace.
		/// </summary>
		public int NoInErrors { get {	return gSaveDataList.NumberInError; }}
		public int NoSaved { get { return gNoSaved; }}


		/// <summary>
		/// Set the title of the dialog box (default is 'This dialog shows a list of data that has been changed and are ready to be saved')
		/// </summary>
		/// <param name="pTitleText"></param>
		public void SetDialogTitleText(string pTitleText) { gMessageLabel.Text = pTitleText; }

		#region Private class specific attributes
		private BRAVEBEX.Proteus.Data.Data.PDSTable gPDSTable = null;
		private BRAVEBEX.Proteus.Data.Data.PDSTableList gPDSTableList = null;
		private BRAVEBEX.Proteus.Data.Data.SaveDataList gSaveDataList = new BRAVEBEX.Proteus.Data.Data.SaveDataList();
		private bool gIsAdmin = false;
		private System.Collections.Generic.Dictionary<string, BRAVEBEX.Proteus.Data.Data.DataColumnInfo> gPDSTableColumns = new System.Collections.Generic.Dictionary<string, BRAVEBEX.Proteus.Data.Data.DataColumnInfo>();
		private Data.GanttDataTable gGanttDataTable = null;
		System.Windows.Forms.Cursor gDefaultCursor;
		private int gNoSaved = 0;
		/// <summary>
		/// Format pattern for the per-table field prefix: a table Index of 3 gives "_$3_", so field
		/// "Qty" becomes "_$3_Qty".
		/// </summary>
		private const string COLUMN_PREFIX = "_${0}_";
		private bool gAllowSavePDSChange = false;
		/// <summary>
		/// When true at the time the dialog is shown, the Shown handler runs DoSave at once without
		/// a click; the handler then clears it.
		/// </summary>
		public bool SimulateClickOnOKWhenOpeningDialogue { get; set; }
		#endregion

		/// <summary>
		/// Tab headers are shown only for admins; without headers, non-admins stay on the initially
		/// selected grid page and cannot switch to the SQL list.
		/// </summary>
		public DialogSaveData(BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable, BRAVEBEX.Proteus.Data.Data.PDSTableList pPDSTableList, bool pAssumeUniqueGanttFieldNames, bool pIsAdmin, bool pAllowSavePDSChange, string pLogSource)
		{
			InitializeComponent();
			gGanttDataTable = new GanttDataTable(pAssumeUniqueGanttFieldNames, pLogSource) ;
			gPDSTable = pPDSTable;
			gPDSTableList = pPDSTableList;
			gIsAdmin = pIsAdmin;
			gAllowSavePDSChange = pAllowSavePDSChange;
			if (gIsAdmin)
				cXtraTabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.True;
			else
				cXtraTabControl.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;

			// Reset here, so a caller must set it after construction and before showing the
			// dialog.
			SimulateClickOnOKWhenOpeningDialogue = false;
			this.Shown += DialogSaveData_Shown;
		}

		private void DialogSaveData_Shown(object sender, EventArgs e)
		{
			if(SimulateClickOnOKWhenOpeningDialogue)
				DoSave();

			SimulateClickOnOKWhenOpeningDialogue = false;
		}

		/// <summary>
		/// Unbinds both grids, then rebuilds gGanttDataTable for the list's date range with every
		/// row that is Modified, Added or Deleted.
		/// </summary>
		private void InitData()
		{
			gGridControl.DataSource = null;
			cSqlListGridControl.DataSource = null;
			gGanttDataTable.Clear();
			gGanttDataTable.InitDates(gPDSTableList.Day_First, gPDSTableList.Day_Last);
			gGanttDataTable.Init(gPDSTable, gPDSTableList, true);
			foreach (BRAVEBEX.Proteus.Data.Data.PDSTableRow CurrentPDSTableRow in gPDSTable.Rows)
			{
				// Unless PDS changes may be saved, a row also needs changed external rows to be
				// included.
				if (gAllowSavePDSChange || CurrentPDSTableRow.ExternalTableRowList.DataHasChanged())
				{
					if ((CurrentPDSTableRow.RowState == System.Data.DataRowState.Modified) || (CurrentPDSTableRow.RowState == System.Data.DataRowState.Added) || CurrentPDSTableRow.RowState == System.Data.DataRowState.Deleted)
					{
						gGanttDataTable.Add(gPDSTable.Index, CurrentPDSTableRow, GanttDataType.Normal);
					}
				}
			}
		}

		public int Init(string pLayout, bool pAssumeUniqueGanttFieldNames)
		{
			return Init(pLayout, pAssumeUniqueGanttFieldNames, true);
		}

		/// <summary>
		/// Returns the number of grid rows, or 0 when the save list is empty even if rows were
		/// added; both grids are bound and the layout is restored only when both counts are above
		/// zero.
		/// </summary>
		public int Init(string pLayout, bool pAssumeUniqueGanttFieldNames, bool pSetGridEditorControls)
		{
			InitData();
			gPDSTable.BuildSaveDataList(gAllowSavePDSChange);
			gSaveDataList = gPDSTable.SaveDataList;

			// Now fill in the grid control...
			// This is quite tricky. Need to create data table and assign it to grid.
			// Data table contains fake data to be interpreted by the grid
			gGanttDataTable.Rows.Clear();
			// The table filled by InitData is cleared and refilled here from the save list, so the
			// grid shows exactly the rows that have pending SQL.
			gGanttDataTable.Init(gPDSTable, gPDSTableList, true);

			// One row can own several save entries; this list keeps each row to a single grid
			// line, e.g. a row with two statements adds one line.
			List<BRAVEBEX.Proteus.Data.Data.PDSTableRow> CurrentList = new List<BRAVEBEX.Proteus.Data.Data.PDSTableRow>();
			foreach (BRAVEBEX.Proteus.Data.Data.SaveData CurrentSaveData in gSaveDataList)
			{
				if (!CurrentList.Contains(CurrentSaveData.PDSTableRow))
				{
					gGanttDataTable.Add(gPDSTable.Index, CurrentSaveData.PDSTableRow, GanttDataType.Normal);
					CurrentList.Add(CurrentSaveData.PDSTableRow);
				}
			}
			int lInitRowCount = gGanttDataTable.Rows.Count;
			if (lInitRowCount > 0 && gSaveDataList.Count > 0)
			{
				gGridControl.DataSource = gGanttDataTable;

				Proteus.Util.PDSGridUtil.RestoreGridViewLayout(gGridView, pLayout);
				gGridView.HideFindPanel();
				gGridView.OptionsView.ShowGroupPanel = false;
				gGridView.OptionsView.ShowFooter = false;
				gGridView.ColumnPanelRowHeight = 25;

				if (pSetGridEditorControls)
					BRAVEBEX.Proteus.Controls.CreateControls.SetGridEditorControls(gGridView, null, null, null);

				// Need to remove reference to original Pds in column name.
				string lColumnPrefix = string.Format(COLUMN_PREFIX, gPDSTable.Index);
				// The Gantt table stores fields with the table prefix while the saved layout uses
				// bare names. Each grid column whose prefixed name exists is rebound to it and
				// keeps its bare name as caption. Columns with no match are left unchanged.
				if (pAssumeUniqueGanttFieldNames)
					lColumnPrefix = "";

				foreach (DevExpress.XtraGrid.Columns.GridColumn CurrentColumn in gGridView.Columns)
				{
					string lActualName = lColumnPrefix + CurrentColumn.FieldName;
					if (gGanttDataTable.DoesColumnNameExist(lActualName))
					{
						CurrentColumn.Caption = CurrentColumn.FieldName;
						CurrentColumn.FieldName = lActualName;
					}
					else
					{
						// Field used say for master/detail views and for use in calculations.
						// Not used in gantt charts
					}
				}
				cSqlListGridControl.DataSource = gSaveDataList;
			}
			if (gSaveDataList.Count > 0)
				return lInitRowCount;
			else
				return 0;
		}

		/// <summary>
		/// Attempts every entry even after a failure, counting successes in gNoSaved, then copies
		/// each row's error string onto its PDS row. It returns true only when NumberInError is
		/// zero after ResetNumberInError.
		/// </summary>
		public bool Save()
		{
			SetWaitCursor("Saving Data");
			bool lOK = false;
			gNoSaved = 0;
			foreach (BRAVEBEX.Proteus.Data.Data.SaveData CurrentSaveData in gSaveDataList)
			{
				bool lSaveOK = CurrentSaveData.CanUpdateDataRow.Save(CurrentSaveData.SQL, false);
				if (lSaveOK)
				{
					CurrentSaveData.SetSaveOK();
					gNoSaved++;
					if (CurrentSaveData.Delete)
					{
						// The row is taken out of the table only after its delete statement has
						// succeeded.
						gPDSTable.Rows.Remove(CurrentSaveData.CanUpdateDataRow); // Now permanently remove this deleted row.
					}
				}
				else
				{
					// A failed entry takes the row's RowError as its Result, which the SQL list
					// grid displays.
					CurrentSaveData.Result = CurrentSaveData.CanUpdateDataRow.RowError;
					CurrentSaveData.InError = true;
				}
			}

			// Set modified flag for gantt grid
			foreach (GanttDataRow CurrentRow in gGanttDataTable.Rows)
			{
				if (CurrentRow.PDSTableRow != null)
				{
					// An empty error string clears the row's modified flag; otherwise the error is
					// set on the row.
					string lError = gSaveDataList.GetErrorString(CurrentRow.PDSTableRow);
					if (string.IsNullOrEmpty(lError))
						CurrentRow.PDSTableRow.SetModified(false);
					else
						CurrentRow.PDSTableRow.RowError = lError;
				}
			}
			gSaveDataList.ResetNumberInError();

			lOK = gSaveDataList.NumberInError == 0;

			RestoreWaitCursor();
			return lOK;
		}

		/// <summary>
		/// Shows the main form's small wait screen; every call is paired with RestoreWaitCursor.
		/// </summary>
		protected void SetWaitCursor(string pDescription)
		{
			frmMain.Current.ShowSmallWaitScreen(pDescription);
		}

		protected void RestoreWaitCursor()
		{
			frmMain.Current.HideSmallWaitScreen();
		}

		private void cSave_Click(object sender, EventArgs e)
		{
			try
			{
				DoSave();
			}
			catch (Exception lException)
			{
				MessageBox.Show(lException.Message);
			}
		}

		/// <summary>
		/// Used by both the Save button and the automatic save in Shown.
		/// </summary>
		private void DoSave()
		{
			if (Save())
			{
				Close();
			}
			else
			{
				// The Save button carries DialogResult.Yes, so the modal dialog would close after
				// the click; setting None keeps it open.
				DialogResult = System.Windows.Forms.DialogResult.None;
				MessageBox.Show(string.Format("Cannot save: {0} rows contains errors", gSaveDataList.NumberInError));
				// Reinit, to remove problems when user cancels
				// Need this because we continue editting the dialog.
				SetWaitCursor("Error during save");
				// Rebuilds from the row states that Save has just changed, and rebinds the grids
				// without recreating their columns, so the user's layout is kept.
				InitData();
				gPDSTable.BuildSaveDataList(gAllowSavePDSChange);
				gSaveDataList = gPDSTable.SaveDataList;
				// Dont recreate the grid datacolumns, because thats just problems for the user
				gGridControl.DataSource = gGanttDataTable;
				cSqlListGridControl.DataSource = gSaveDataList;
				RestoreWaitCursor();
			}
		}

		/// <summary>
		/// Only closes: the button's DialogResult.Cancel reports the choice to the caller, and
		/// nothing is saved or reverted here.
		/// </summary>
		private void cCancel_Click(object sender, EventArgs e)
		{
			Close();

		}

		/// <summary>
		/// Closes with DialogResult.No from the button; no save is attempted.
		/// </summary>
		private void cDontSave_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
