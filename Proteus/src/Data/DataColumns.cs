/*
 * Flattens a DevExpress master-detail GridView into one DataTable, including its grouping and its
 * created detail views, and each flat row keeps a link to the PDSTableRow it came from.
 * GenerateGridDataTable is the entry point. It builds a GridDataTable, calls Init to lay out eight
 * fixed columns, then the group columns, then the top-level view's data columns, and then walks
 * the visible rows. A group row stores its value on a group column through AddGroupValue, and each
 * data row added afterwards through Add copies those values along with its own fields.
 * CreateDetailGridSeries recurses into detail views and sets the level and indentation of the rows
 * it adds. GridDataRow is the row type the table creates, with typed accessors and a curly-brace
 * template formatter, and HistDataColumn is a DataColumn carrying an id and a from/to date pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using BRAVEBEX.Evaluator;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

namespace Proteus.Data
{
    /// <summary>
    /// The first eight columns are fixed: ID, PDS id, indented PDS id, level, start, finish,
    /// progress and description. Init appends the group and data columns after them, so those start
    /// at ordinal 8. Outside Init the ID column is the primary key.
    /// </summary>
    public class GridDataTable : DataTable
    {
        /// <summary>
        /// Reading advances the counter before returning it, so the first read gives 1 and each
        /// later read gives a new value, which Add uses as the primary key. Setting it moves the
        /// sequence, and the next read returns the set value plus one.
        /// </summary>
        public int NextID
        {
            get { gNextID++; return gNextID; }
            set { gNextID = value; }
        }
        private int gNextID = 0;
        /// <summary>
        /// Under this default rule, Add copies values by matching column names between the row's
        /// list and the top-level list. MatchColIndex would write them by position instead.
        /// </summary>
        private ColumnMatchRule gColumnMatchRule = ColumnMatchRule.MatchColCaption;

        public string Column_UniqueID
        {
            get { return gColumn_UniqueID; }
        }
        public string Column_Level
        {
            get { return gColumn_Level; }
        }
        public string Column_PDSID
        { 
            get {return gColumn_PDSID;}
        }
        public string Column_PDSID_Indented
        {
            get { return gColumn_PDSID_Indented; }
        }
        public string Column_Start
        { 
            get {return gColumn_Start;}
        }
        public string Column_Finish
        { 
            get {return gColumn_Finish;}
        }
        public string Column_Progress
        { 
            get {return gColumn_Progress;}
        }
        public string Column_Description
        { 
            get {return gColumn_Description;}
        }
        public bool Ready
        {
            get { return gReady; }
            set { gReady = value; }
        }

        /// <summary>
        /// Set by Init. Add reads its Index to pick the column list this table was built with, so
        /// Add needs Init to have run with a non-null PDSTable.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.PDSTable TopLevelPDSTable
        {
            get { return gTopLevelPDSTable; }
            set { gTopLevelPDSTable = value; }
        }

        private string gColumn_UniqueID = "ID";
        private string gColumn_Level = "_Level";
        private string gColumn_PDSID = "_PDSID";
        private string gColumn_PDSID_Indented = "_PDSID_Indented";
        private string gColumn_Start = "_$Start";
        private string gColumn_Finish = "_$Finish";
        private string gColumn_Progress = "_$Progress";
        private string gColumn_Description = "_$Description";
        private bool   gReady = false;

        private BRAVEBEX.Proteus.Data.Data.PDSTable gTopLevelPDSTable = null;
        /// <summary>
        /// Ordinal of the first column after the eight fixed ones added in the constructor. Group
        /// values are written from here on, so this number must follow any change to the fixed
        /// columns.
        /// </summary>
        private int gColumn_Offset = 8;

        private GridDataColumnListList gGridDataColumnListList = new GridDataColumnListList();	// A collection of lists referencing columns in the gridview, processed from highest to lowest
        private List<int> gLevels = new List<int>();
        private string gLogSource;

        /// <summary>
        /// The log source is passed on to every GridDataRow this table creates. The order of the
        /// Columns.Add calls below fixes the ordinals that gColumn_Offset counts.
        /// </summary>
        public GridDataTable(string pLogSource)
        {
            gLogSource = pLogSource;

            // Add the default columns
            Columns.Add(Column_UniqueID, typeof(int));
            Columns.Add(Column_PDSID, typeof(string));
            Columns.Add(Column_PDSID_Indented, typeof(string));
            Columns.Add(Column_Level, typeof(int));
            Columns.Add(Column_Start, typeof(DateTime));
            Columns.Add(Column_Finish, typeof(DateTime));
            Columns.Add(Column_Progress, typeof(double));
            Columns.Add(Column_Description, typeof(string));

            PrimaryKey = new DataColumn[] { Columns[Column_UniqueID] };
        }

        /// <summary>
        /// DataTable calls this whenever it creates a row, and the current counter is used without
        /// advancing it. In Add, Rows.Add(NextID) evaluates NextID first, so the new row's ID field
        /// and its ID cell both get the same value, e.g. 5.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
        {
            return new GridDataRow(pBuilder, gNextID, Column_PDSID, Column_Start, Column_Finish, Column_Progress, Column_Description, gLogSource);
        }

        protected override Type GetRowType()
        {
            return typeof(GridDataRow);
        }

        public GridDataColumnList GetGroupColumns()
        {
            return gGridDataColumnListList.GroupColumns;
        }

        /// <summary>
        /// Lays out the columns from the PDSTable carried by the view's Tag, which must be a
        /// PDSGridInfo. It returns 0 when that PDSTable is null, and also returns 0 otherwise,
        /// since no rows are added here. The primary key is cleared while columns are added and is
        /// restored only inside the branch that runs when the column list collection is non-empty.
        /// </summary>
        public int Init(GridView pGridView, List<string> pMandatoryColumns)
        {
            BRAVEBEX.Proteus.Data.Data.PDSTable lPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;

            if (lPDSTable == null) return 0;
            Log.AddTraceMessage(LogInfoType.Message, "GridData Init: " + lPDSTable.Level);

            int lRowsAdded = 0;

            // Remembered for Add, which maps every row's columns onto this level's list.
            TopLevelPDSTable = lPDSTable;

            PrimaryKey = null;

            string tColumnPrefix = "";

            // Get all columns from all levels

            gGridDataColumnListList.Init(pGridView, pMandatoryColumns);

            // Add the grouping columns
            if (gGridDataColumnListList.GroupColumns.Count > 0)
            {
                // Group columns come right after the fixed eight, in the order of GroupColumns.
                // Add writes their values by position starting at gColumn_Offset, so it depends on
                // this order.
                foreach (GridDataColumn gdc in gGridDataColumnListList.GroupColumns)
                {
                    DataColumn dc = new DataColumn(tColumnPrefix + gdc.GridColumn.FieldName, gdc.GridColumn.ColumnType);
                    dc.Caption = gdc.GridColumn.GetCaption();
                    Columns.Add(dc);
                }
            }

            // Add Data Columns
            if (gGridDataColumnListList.Count > 0)
            {

                // Get relevant GridDataColumnList
                GridDataColumnList lGridDataColumnList = gGridDataColumnListList.Find(TopLevelPDSTable.Index);
                // Add the normal columns
                foreach (GridDataColumn gdc in lGridDataColumnList)
                {
                    // The grid column's FieldName becomes the table's column name, and that is the
                    // name Add writes to under the default rule.
                    DataColumn dc = new DataColumn(tColumnPrefix + gdc.GridColumn.FieldName, gdc.GridColumn.ColumnType);
                    dc.Caption = gdc.GridColumn.GetCaption();

                    if (!Columns.Contains(dc.ColumnName))
                        Columns.Add(dc);
                    else
                    {
                        // this error can be triggered when this function is called more than once
                        // but also when more that one view has a column which is exactly the same
                        Debug.WriteLine("GridDataTable::Init : " + dc.ColumnName);
                    }
                }

                PrimaryKey = new DataColumn[] { Columns[Column_UniqueID] };
            }

            return lRowsAdded;
        }

        /// <summary>
        /// Finds a row by its numeric ID or, when the text is not a number, by the linked
        /// PDSTableRow's primary key. Convert.ToInt16 throws for non-numeric text or for values
        /// outside -32768..32767, and that exception switches the search to a case-insensitive key
        /// comparison. For example, "12" finds ID 12, while "ab12" is compared against PrimKey. A
        /// numeric value with no matching ID returns null without trying the key, and null input
        /// converts to 0.
        /// </summary>
        public GridDataRow FindDataRow(string pValue)
        {
            GridDataRow lValue = null;

            try
            {
                int lLookupID = Convert.ToInt16(pValue);
                foreach (GridDataRow gdr in this.Rows)
                {
                    if (gdr.ID == lLookupID)
                    {
                        lValue = gdr;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                foreach (GridDataRow gdr in this.Rows)
                {
                    // The key comparison needs PDSTableRow to be set on every row, which Add does,
                    // and PrimKey to be a string.
                    string lLookupValue = (string)gdr.PDSTableRow.PrimKey;
                    if (lLookupValue.ToLower().CompareTo(pValue.ToLower()) == 0)
                    {
                        lValue = gdr;
                        break;
                    }
                }
            }

            return lValue;
        }


        /// <summary>
        /// Stores the value on the group column whose Index equals the grid's row level, and Add
        /// then reads that value for every following data row. The returned flag stays false on
        /// every path. An exception while setting a value is logged for that column and the loop
        /// continues.
        /// </summary>
        public bool AddGroupValue(int pGroupLevel, object pValue)
        {
            bool lValue = false;

            if (gGridDataColumnListList.GroupColumns.Count > 0)
            {
                foreach (GridDataColumn lGridDataColumn in gGridDataColumnListList.GroupColumns)
                {
                    try
                    {
                        // Group columns are numbered by group level, so only this level's column
                        // takes the value.
                        if (lGridDataColumn.Index == pGroupLevel)
                            lGridDataColumn.Value = pValue;
                    }
                    catch (Exception lException)
                    {
                        Log.AddLogMessage(gLogSource, LogInfoType.Error, string.Format("GridDataTable:Add Group Value failed: {0}", lException.Message));
                    }
                 }
            }
            return lValue;
        }

        /// <summary>
        /// Appends one flat row for a PDSTableRow. It returns 1 when both the row's column list and
        /// the top-level list are found, otherwise 0. The row is added in both cases, but in the
        /// second case it carries only its group values and session fields.
        /// </summary>
        public int Add(BRAVEBEX.Proteus.Data.Data.PDSTableRow pPDSTableRow)
        {
            int lDataTableChange = 0;

            // Add to the table
            GridDataRow nr = (GridDataRow)Rows.Add(NextID);
            // The source row's table decides whether this flat row may be edited.
            nr.AllowUpdate = ((BRAVEBEX.Proteus.Data.Data.PDSTable)pPDSTableRow.Table).Gantt_AllowUpdate;

            int tGroupColumnOffset = 0;

            // Add Group Columns
            if (gGridDataColumnListList.GroupColumns.Count > 0)
            {
                foreach (GridDataColumn lGridDataColumn in gGridDataColumnListList.GroupColumns)
                {
                    try
                    {
                        // Group values land in consecutive ordinals from 8, in the order Init
                        // added the group columns, so with two group columns they go to ordinals 8
                        // and 9. tGroupColumnOffset keeps this count for the positional copy
                        // below.
                        nr[gColumn_Offset + tGroupColumnOffset++] = lGridDataColumn.Value;
                    }
                    catch (Exception lException)
                    {
                        Log.AddLogMessage(gLogSource, LogInfoType.Error, string.Format("GridDataTable:Add Group Value failed: {0}", lException.Message));
                    }
                }
            }

            // Get the relevant lists
            GridDataColumnList lFromGridDataColumnList = gGridDataColumnListList.Find(pPDSTableRow.Index);
            // Both lists come from the same collection. The first describes the source row's own
            // level, and the second the columns this table was built with.
            GridDataColumnList lToGridDataColumnList = gGridDataColumnListList.Find(TopLevelPDSTable.Index);

            if (lFromGridDataColumnList != null && lToGridDataColumnList != null)
            {
                int i = 0;

                GridDataColumn lFromGridDataColumn = null;
                GridDataColumn lToGridDataColumn = null;

                while ( i< lFromGridDataColumnList.Count)
                {
                    lFromGridDataColumn = lFromGridDataColumnList[i];
                    // The top-level list is indexed by the same position as this row's list. When
                    // the top-level list is shorter, there is no entry at this position.
                    lToGridDataColumn = (i < lToGridDataColumnList.Count) ? lToGridDataColumnList[i] : null;

                    string lFromBindingPath = lFromGridDataColumn.GridColumn.FieldName;
                    string lToBindingPath = (lToGridDataColumn != null) ? lToGridDataColumn.GridColumn.FieldName : null;

                    // Copy values
                    // If Unique ID set the PDSID column in the gdt
                    if (lFromBindingPath.ToLower().CompareTo(pPDSTableRow.Column_UniqueID.ToLower()) == 0)
                    {
                        nr[Column_PDSID] = pPDSTableRow.UniqueID;
                    }
                    else if (lFromBindingPath.ToLower().CompareTo(pPDSTableRow.Column_Start.ToLower()) == 0)
                    {
                        // Field names are compared case-insensitively against the PDSTableRow's
                        // configured column names. Only the first matching branch runs, and every
                        // field, matched or not, is still copied below.
                        nr[Column_Start] = pPDSTableRow._VerifiedStart;
                    }
                    else if (lFromBindingPath.ToLower().CompareTo(pPDSTableRow.Column_Finish.ToLower()) == 0)
                    {
                        // One day is added to the verified finish, so a task finishing on the 10th
                        // ends at the start of the 11th in this table.
                        nr[Column_Finish] = pPDSTableRow._VerifiedFinish.AddDays(1);
                    }
                    else if (pPDSTableRow.Column_Progress != null && lFromBindingPath.ToLower().CompareTo(pPDSTableRow.Column_Progress.ToLower()) == 0)
                    {
                        // Progress is the only name checked for null, so a PDSTableRow without a
                        // progress column skips this branch.
                        nr[Column_Progress] = pPDSTableRow.Progress;
                    }
					else if (lFromBindingPath.ToLower().CompareTo(pPDSTableRow.Column_Description.ToLower()) == 0)
					{
						nr[Column_Description] = pPDSTableRow.Description;
					}

                    // Copy all the columns regardless
                    try
                    {
                        // Under MatchColIndex the value goes to the column at the same position
                        // past the fixed and group columns. With two group columns, list entry 3
                        // goes to ordinal 3 + 2 + 8 = 13.
                        if (gColumnMatchRule == ColumnMatchRule.MatchColIndex)
                        {
                            nr[i + tGroupColumnOffset + gColumn_Offset] = pPDSTableRow[lFromBindingPath];
                        }
                        else
                        {
                            // Under the default rule, the source column is matched by name in the
                            // top-level list. The value is written only when such a column exists
                            // and the source table really has that field; otherwise nothing is
                            // copied for this column.
                            GridDataColumn tToGridDataColumn = lToGridDataColumnList.FindByColumnName(lFromGridDataColumn);

                            if (tToGridDataColumn != null)
                            {
                                if (pPDSTableRow.Table.Columns.Contains(lFromBindingPath))
                                {
                                    nr[tToGridDataColumn.GridColumn.FieldName] = pPDSTableRow[lFromBindingPath];
                                }
                            }
                        }
                    }
                    catch (Exception lException)
                    {
                        // A failure, such as a value of the wrong type for the target column, is
                        // logged, and the loop moves on to the next column.
                        Log.AddLogMessage(gLogSource, LogInfoType.Error, string.Format("GridDataTable:Add failed: {0}", lException.Message));
                    }
                    i++;
                }
                lDataTableChange++;
            }

            // Session values
            nr.Index = pPDSTableRow.Index;
            // These are plain properties on the row, not cells. Level here is the PDSTableRow's
            // own level, while the _Level cell is set by the callers after Add returns.
            nr.Level = pPDSTableRow.Level;
            nr.PDSTableRow = pPDSTableRow;

            return lDataTableChange;
        }

        /// <summary>
        /// Linear search of gLevels for the given index, returning true on the first match.
        /// </summary>
        public bool Find(int pIndex)
        {
            bool lReturn = false;
            foreach (int lInt in gLevels)
            {
                if (lInt == pIndex)
                {
                    lReturn = true;
                    break;
                }
            }
            return lReturn;
        }

        /// <summary>
        /// string.CompareTo is case-sensitive and culture-aware, whereas Columns.Contains in Init
        /// ignores case, so "Name" and "NAME" count as different here.
        /// </summary>
        public bool DoesColumnNameExist(string pColumnName)
        {
            bool lReturn = false;
            foreach (DataColumn lDC in Columns)
            {
                if (lDC.ColumnName.CompareTo(pColumnName) == 0)
                {
                    lReturn = true;
                    break;
                }
            }
            return lReturn;
        }

		/// <summary>
		/// Recursively appends the rows of every created detail view under one master row, depth
		/// first, so each detail row is followed by its own detail rows before the next sibling.
		/// Relations without a detail view are skipped. A detail view whose Tag has no PDSTable
		/// ends the call with 0. Otherwise it returns the number of rows added at this level and
		/// below.
		/// </summary>
		private static int CreateDetailGridSeries(GridView pGridView, int pCurrRowHandle, ref GridDataTable pGridDataTable)
		{
			int tRowsAdded = 0;
			for (int iRelation = 0; iRelation < pGridView.GetRelationCount(pCurrRowHandle); iRelation++)
			{
				var tDetailView = (GridView)pGridView.GetDetailView(pCurrRowHandle, iRelation);
				if (tDetailView == null) continue;

				BRAVEBEX.Proteus.Data.Data.PDSTable tPDSTable = ((PDSGridInfo)tDetailView.Tag).PDSTable;

				if (tPDSTable == null) return 0;

				// Rows are matched back to the PDSTable by the unique ID cell value through
				// Rows.Find, which searches that table's primary key.
				GridColumn tPDSIDGridColumn = tDetailView.Columns.ColumnByFieldName(tPDSTable.Column_UniqueID);

				// First, try to use the grid view's column in order to get the value for the PDSTableRow
				object tColumnValue;

				// Save all the PDSTableRows in a list as a subsequent pass is required/needed to grab the grandchildren
				List<BRAVEBEX.Proteus.Data.Data.PDSTableRow> tPDSTableRows = new List<BRAVEBEX.Proteus.Data.Data.PDSTableRow>();

                int tRowHandle = tDetailView.GetVisibleRowHandle(0);
                var tRowHandles = new List<int>();
                if (tDetailView.RowCount > 0)
                {
                    for (int i = 0; i < tDetailView.RowCount; i++)
                    {
                        // Visible position i is mapped to a row handle. -1 marks an invalid handle
                        // and is skipped, so tRowHandles holds only real handles.
                        tRowHandle = tDetailView.GetVisibleRowHandle(i);
                        if (tRowHandle == -1)
                            continue;
                        tRowHandles.Add(tRowHandle);

                        tColumnValue = tDetailView.GetRowCellValue(tRowHandle, tPDSIDGridColumn);

                        BRAVEBEX.Proteus.Data.Data.PDSTableRow tPDSTableRow = (BRAVEBEX.Proteus.Data.Data.PDSTableRow)(tPDSTable.Rows.Find(tColumnValue));
                        if (tPDSTableRow != null)
                        {
                            tPDSTableRows.Add(tPDSTableRow);
                        }
                    }

					// j picks the handle for each recursive call, taken from tRowHandles in the
					// order the handles were collected.
					int j = 0;
					// Add all those rows first
					foreach (BRAVEBEX.Proteus.Data.Data.PDSTableRow tRow in tPDSTableRows)
					{
						pGridDataTable.Add(tRow);
						// Set the level
						pGridDataTable.Rows[pGridDataTable.Rows.Count - 1][pGridDataTable.Column_Level] = tPDSTable.Level - 1;
						// The row just added is the last one. Its level is the table level minus
						// one, and its indented id is that level times three spaces before the PDS
						// id; for example, table level 3 gives level 2 and six spaces.
						pGridDataTable.Rows[pGridDataTable.Rows.Count - 1][pGridDataTable.Column_PDSID_Indented] = "".PadRight(3 * (tPDSTable.Level - 1), ' ') + pGridDataTable.Rows[pGridDataTable.Rows.Count - 1][pGridDataTable.Column_PDSID];
						tRowsAdded++;

						// Now see if there are any children in their grandview
						tRowsAdded += CreateDetailGridSeries(tDetailView, tRowHandles[j++], ref pGridDataTable);
					}
				}
			}
			return tRowsAdded;
		}

		/// <summary>
		/// Builds the flat table from the view's visible rows in display order and returns it, or
		/// returns null when the view's Tag carries no PDSTable. Data rows have non-negative
		/// handles, while group rows have negative ones and only update the pending group value.
		/// </summary>
		public static GridDataTable GenerateGridDataTable(GridView pGridView, string pLogSource)
        {
            GridDataTable lValue = new GridDataTable(pLogSource);

            BRAVEBEX.Proteus.Data.Data.PDSTable lPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;

            if (lPDSTable == null) return null;

            int lPreviousLevel = lPDSTable.Level;

            // Get the fields that are needed to create data table and load in the grid data columns list
            List<string> tMandatoryColumns = new List<string>();
            // These four field names are handed to Init as the mandatory columns. Progress may be
            // null here, and Add checks for that case.
            tMandatoryColumns.Add(lPDSTable.Column_UniqueID);
            tMandatoryColumns.Add(lPDSTable.Column_Start);
            tMandatoryColumns.Add(lPDSTable.Column_Finish);
            tMandatoryColumns.Add(lPDSTable.Column_Progress);

            lValue.Init(pGridView, tMandatoryColumns);
 
            GridColumn lColumn = pGridView.Columns.ColumnByFieldName(lPDSTable.Column_UniqueID);
            object tColumnValue;
            int lRowHandle = int.MinValue;

            int i = 0;
            bool tKeepEnumerating = true;
            while (i < pGridView.RowCount && tKeepEnumerating)
            {
                // Index i is a visible position, and the handle tells a data row (0 or more) from
                // a group row (negative).
                lRowHandle = pGridView.GetVisibleRowHandle(i);
                if (lRowHandle >= 0)
                {
                    // The row's unique ID cell is the key used to find its PDSTableRow. A row that
                    // is not found adds nothing itself, but its detail rows are still collected
                    // below.
                    tColumnValue = pGridView.GetRowCellValue(lRowHandle, lColumn);
                    BRAVEBEX.Proteus.Data.Data.PDSTableRow lPDSTableRow = (BRAVEBEX.Proteus.Data.Data.PDSTableRow)(lPDSTable.Rows.Find(tColumnValue));
                    if (lPDSTableRow != null)
                    {
                        lValue.Add(lPDSTableRow);
                        // Set the level
                        lValue.Rows[lValue.Rows.Count - 1][lValue.Column_Level] = lPreviousLevel - 1;
                        // Top-level rows get their level and indentation from the view's own
                        // table, e.g. level 1 gives 0 and no spaces.
                        lValue.Rows[lValue.Rows.Count - 1][lValue.Column_PDSID_Indented] = "".PadRight(3 * (lPDSTable.Level - 1), ' ') + lValue.Rows[lValue.Rows.Count - 1][lValue.Column_PDSID];

                    }

                    // See if there are any children rows that need to be added as well
                    CreateDetailGridSeries(pGridView, lRowHandle, ref lValue);
                }
                else if (pGridView.IsGroupRow(lRowHandle))
                {
                    // Group row
                    object tGroupValue = pGridView.GetGroupRowValue(lRowHandle);
                    // The group column of this row's level gets this value. It stays in place until
                    // the next group row of that level, so each data row added afterwards carries
                    // the value of each group above it.
                    lValue.AddGroupValue(pGridView.GetRowLevel(lRowHandle), tGroupValue);
                }
                i++;
            }
            
            // The final row count is written to standard output for tracing.
            Console.Out.WriteLine("GenerateGridDataTable: " + lValue.Rows.Count);
            return lValue;
        }
    }

    /// <summary>
    /// Row type created by GridDataTable. It carries a fixed ID, the names of the table's fixed
    /// columns so its typed accessors know where to read, and the PDSTableRow it was copied from.
    /// </summary>
    public class GridDataRow : BRAVEBEX.Proteus.Data.Data.QSIDDataRow
    {
        public int ID
        { 
            get { return gID;}
        }

        public bool AllowUpdate
        {
            get { return gAllowUpdate; }
            set { gAllowUpdate = value; }
        }

        public string Column_PDSID
        {
            get { return gColumn_PDSID;}
        }
        public string Column_Start
        {
            get { return gColumn_Start; }
        }
        public string Column_Finish
        {
            get { return gColumn_Finish; }
        }
        public string Column_Description
        {
            get { return gColumn_Description; }
        }
        /// <summary>
        /// Returns DateTime.MaxValue when no start column is named, and otherwise reads through
        /// GetDateTimeValue with MaxValue as its fallback. Finish follows the same pattern with
        /// MinValue.
        /// </summary>
        public DateTime Start
        { 
            get 
            {
                if (!string.IsNullOrEmpty(gColumn_Start))
                    return GetDateTimeValue(gColumn_Start, DateTime.MaxValue);
                else
                    return DateTime.MaxValue;
            }
        }
        public DateTime Finish
        { 
            get
            {
                if (!string.IsNullOrEmpty(gColumn_Finish))
                    return GetDateTimeValue(gColumn_Finish, DateTime.MinValue);
                else
                    return DateTime.MinValue;
            }
        }
        /// <summary>
        /// A DBNull cell counts as 0. Any other value is unboxed as a double, which the table's
        /// double-typed progress column holds.
        /// </summary>
        public double Progress
        { 
            get 
            {
                if (!string.IsNullOrEmpty(gColumn_Progress))
                    return ((this[gColumn_Progress] == DBNull.Value) ? 0 : (double)this[gColumn_Progress]);
                else
                    return 0;
            }
        }
        /// <summary>
        /// A DBNull cell reads as an empty string.
        /// </summary>
        public string Description
        { 
            get 
            {
                if (!string.IsNullOrEmpty(gColumn_Description))
                    return ((this[gColumn_Description] == DBNull.Value) ? "" : (string)this[gColumn_Description]);
                else
                    return "";
            }
        }

        public BRAVEBEX.Proteus.Data.Data.PDSTableRow PDSTableRow
        {
            get {return gPDSTableRow;}
            set {gPDSTableRow = value;}
        }

        public bool Selected
        {
            get {return gSelected; }
            set {gSelected = value; }
        }

        private int gID = -1;
        private int gLevel = 0;
        private int gIndex = -1;
        private bool gAllowUpdate = false;

        private BRAVEBEX.Proteus.Data.Data.PDSTableRow gPDSTableRow = null;
        private DateTime gStart = DateTime.MaxValue;
        private DateTime gFinish = DateTime.MinValue;
        private DateTime gSelectedDate = DateTime.MinValue;
        private DateTime gDragStartDate = DateTime.MinValue;

        /// <summary>
        /// These defaults are replaced by the constructor with the column names GridDataTable
        /// passes in.
        /// </summary>
        private string gColumn_PDSID = "";
        private string gColumn_Start = "_$Start";
        private string gColumn_Finish = "_$Finish";
        private string gColumn_Progress = "";
        private string gColumn_Description = "";

        private bool gSelected = false;
        
        public GridDataRow(DataRowBuilder pBuilder, int pID, string pColumn_PDSID, string pColumn_Start, string pColumn_Finish, string pColumn_Progress, string pColumn_Description, string pLogSource) : base(pBuilder, pLogSource)
        {
            gID = pID;
            gColumn_PDSID = pColumn_PDSID;
            gColumn_Start = pColumn_Start;
            gColumn_Finish = pColumn_Finish;
            gColumn_Progress = pColumn_Progress;
            gColumn_Description = pColumn_Description;
        }

        /// <summary>
        /// Throws NullReferenceException until PDSTableRow has been set, which Add does after
        /// creating the row.
        /// </summary>
        public string RowID
        {
            get { return PDSTableRow.PrimKey.ToString(); }
        }

        public int Level
        {
            get { return gLevel; }
            set { gLevel = value; }
        }
        public int Index
        {
            get { return gIndex; }
            set { gIndex = value; }
        }

        /// <summary>
        /// Matches markers of the form {Field} with optional ?NullValue and :Format parts. The
        /// field and null value may contain letters, digits, underscore, #, -, . and /, and the
        /// format runs up to the closing brace. For {Name?none:X}, FieldName is Name, NullValue is
        /// none and FormatString is X.
        /// </summary>
        public const string CURLY_PATTERN = @"{(?<FieldName>[\w#\-\./]+)(\?(?<NullValue>[\w#\-\./]+))?(:(?<FormatString>[^}]+))?}";

        /// <summary>
        /// Replaces every marker in the text with this row's value and keeps the text outside
        /// markers. Null input gives an empty string.
        /// </summary>
        public string GetFormattedString(string pInput)
        {
            if (pInput == null) return "";

            object tMessage = null;
            tMessage = System.Text.RegularExpressions.Regex.Replace(pInput, CURLY_PATTERN, new System.Text.RegularExpressions.MatchEvaluator(ReplaceCurlyMarkers));
            return tMessage.ToString();
        }

        /// <summary>
        /// The name Column_UniqueID stands for the linked PDSTableRow's primary key. Any other name
        /// is read as a column of this row.
        /// </summary>
        private string ReplaceCurlyMarkers(System.Text.RegularExpressions.Match pMatch)
        {
            string lPropertyType = "";

            string lFieldName = pMatch.Groups["FieldName"].Value;
            string lNullValue = pMatch.Groups["NullValue"].Value;
            string lFormatString = pMatch.Groups["FormatString"].Value;

            object lReturnValue = null;

            switch (lFieldName)
            {
                case "Column_UniqueID":
                    lReturnValue = this.RowID;
                    break;
                default:
                    try
                    {
                        // lPropertyType is empty, so the marker name is used as the column name
                        // exactly as written. An unknown column throws, is logged, and leaves the
                        // value null.
                        lReturnValue = this[lPropertyType + lFieldName];
                    }
                    catch (Exception e)
                    {
                        Log.AddLogMessage(this.LogSource, LogInfoType.Debug, "ReplaceCurlyMarkers Failed : " + pMatch + " : " + lPropertyType + lFieldName + " : " + GeneralUtil.GetCustomExceptionMessage(e));
                    }
                    break;
            }

		    // A missing or DBNull value becomes the text Null when the format starts with SQL in
		    // any case. Otherwise it becomes the marker's null value, which is empty when the
		    // marker has none; for example, {Code?none} on a DBNull cell gives "none". Other
		    // values are formatted by ExpressionStringValue using the format part.
		    if (lReturnValue == null || lReturnValue is DBNull)
            {
                if (lFormatString.StartsWith("SQL", StringComparison.InvariantCultureIgnoreCase))
                    lReturnValue = "Null";
                else
                    lReturnValue = lNullValue;
                
                return lReturnValue.ToString();
            }
            else
                return ExpressionStringValue.GetFormattedValue(lReturnValue, lFormatString);
        }


        /// <summary>
        /// Copies the PDSTableRow's per-column error messages onto the same-named columns of this
        /// row, then puts its row error on the unique ID column of both rows. A key that fails is
        /// logged and skipped. The returned count stays 0.
        /// </summary>
        public int SetColumnErrors(BRAVEBEX.Proteus.Data.Data.PDSTableRow pPDSTableRow)
        {
            int lErrorCount = 0;
            // Update Columns that are error 
            string tColumnPrefix = "";
            IDictionaryEnumerator lIDictionaryEnumerator = pPDSTableRow.ErrorMsgHashTable.GetEnumerator();
            while (lIDictionaryEnumerator.MoveNext())
            {
                string tKey = lIDictionaryEnumerator.Key.ToString();
                string tValue = lIDictionaryEnumerator.Value.ToString();
                string tFieldName = tColumnPrefix + tKey;
                try
                {
                    SetColumnError(tFieldName, tValue);
                }
                catch (Exception lException)
                {
                    Log.AddLogMessage(this.LogSource, LogInfoType.Debug, "GridDataRow.SetColumnError Failed : " + tKey + " : " + tValue + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
                }
            }

            if (!string.IsNullOrEmpty(pPDSTableRow.RowError))
            {
                string tFieldName = tColumnPrefix + pPDSTableRow.Column_UniqueID;
                try
                {
                    SetColumnError(tFieldName, pPDSTableRow.RowError);
                    // The row error is also stored as a column error on the source row, so both
                    // rows show it on the same column.
                    pPDSTableRow.SetColumnError(pPDSTableRow.Column_UniqueID, pPDSTableRow.RowError);
                }
                catch (Exception lException)
                {
                    Log.AddLogMessage(this.LogSource, LogInfoType.Debug, "GridDataRow.SetColumnError Failed : " + tFieldName + " : " + pPDSTableRow.RowError + " : " + GeneralUtil.GetCustomExceptionMessage(lException));
                }
            }
            return lErrorCount;
        }
    }

    /// <summary>
    /// A DataColumn identified by a number, which becomes its ColumnName (id 5 gives "5"), with a
    /// caption and a from/to date pair. NumberOfObjects is the only value that can change after
    /// construction.
    /// </summary>
    public class HistDataColumn : DataColumn
    {
        public int Id 
        { 
            get {return gId;}
        }
        public DateTime FromDate
        { 
            get {return gFromDate;}
        }
        public DateTime ToDate
        { 
            get {return gToDate;}
        }
        public int NumberOfObjects
        { 
            get {return gNumberOfObjects;}
            set {gNumberOfObjects = value;}
        }

        private int gId = -1;
        private DateTime gFromDate = DateTime.MaxValue;
        private DateTime gToDate = DateTime.MinValue;
        private int gNumberOfObjects = 0;

        public HistDataColumn(int pId, string pCaption, Type pDataType, DateTime pFromDate, DateTime pToDate): base (pId.ToString(), pDataType)
        { 
            gId = pId;
            gFromDate = pFromDate;
            gToDate = pToDate;
            Caption = pCaption;
        }
    }
}
