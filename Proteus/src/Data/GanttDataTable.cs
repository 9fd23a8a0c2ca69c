using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;

using BRAVEBEX.QA;

namespace Proteus.Data
{
  /// <summary>
  /// Flattens rows from several plan levels into one table. Each level's columns get a level prefix
  /// unless unique names are assumed, and each row gets a unique numeric ID.
  /// </summary>
  public class GanttDataTable : DataTable
  {
    #region Fields
    private double gNextID = 0;
    // uses "_$" rather than "_$." so the gantt chart does not remove periods while the data is held in a datatable
    private string COLUMN_PREFIX = "_${0}_";
    private string gLogSource;

    private GanttInfoList gGanttInfoList  = new GanttInfoList();
    private GanttLevelInfoList gGanttLevelInfoList = new GanttLevelInfoList();

    private string gColumn_UniqueID = "ID";
    private string gColumn_Start = "_$Start";
    private string gColumn_Finish = "_$Finish";
    private string gColumn_Progress = "_$Progress";
    private bool gReady = false;
    private PDSTable gPDSTable = null;

    private int gValidGanttDates = 0;
    private bool gAssumeUniqueGanttFieldNames = false;
    #endregion

    #region Properties

    /// <summary>
    /// Every read of the getter returns the current value and then advances it. For example, with
    /// gNextID at 5 a read returns 5 and leaves 6, so each read hands out a fresh row id.
    /// </summary>
    public double NextID
    {
      get 
      { 
        double Result = gNextID;
        gNextID++;
        return Result; 
      }

      set 
      { 
        gNextID = value; 
      }
    }

    public double MinId
    {
      get ;
      private set; 
    }
    public double MaxId
    {
      get;
      private set;
    }

    public DateTime MinDate
    {
      get;
      private set;
    }
    public DateTime MaxDate
    {
      get ;
      private set;
    }
    public string Column_UniqueID
    {
      get { return gColumn_UniqueID; }
    }

    public string Column_Start
    {
      get { return gColumn_Start; }
    }

    public string Column_Finish
    {
      get { return gColumn_Finish; }
    }

    public string Column_Progress
    {
      get { return gColumn_Progress; }
    }

    public bool Ready
    {
      get { return gReady; }
      set { gReady = value; }
    }

    public PDSTable PDSTable
    {
      get { return gPDSTable; }
      private set { gPDSTable = value; }
    }
    /// <summary>
    /// Counted up by callers and reset by a top-level Init; HasValidGanttDates is true once it is
    /// above zero.
    /// </summary>
    public int IncValidGanttDates()
    {
      gValidGanttDates++;
      return gValidGanttDates;
    }
    public bool HasValidGanttDates
    {
      get 
      {
        Debug.WriteLine("HasValidGanttDates: " + gValidGanttDates);
        return gValidGanttDates > 0; 
      }
    }

    #endregion Properties
    private List<int> gLevels = new List<int>();

    public GanttDataTable(bool pAssumeUniqueGanttFieldNames , string pLogSource)
    {
      this.gLogSource = pLogSource;
      this.gAssumeUniqueGanttFieldNames = pAssumeUniqueGanttFieldNames;
      // With unique field names the format string is empty, so every level's columns keep their
      // source names. A name that already exists from another level is skipped rather than added
      // twice.
      if (gAssumeUniqueGanttFieldNames) COLUMN_PREFIX = "";

      this.Columns.Add(this.Column_UniqueID, typeof(Double));

      this.Columns.Add(this.Column_Start, typeof(DateTime));

      this.Columns.Add(this.Column_Finish, typeof(DateTime));

      this.Columns.Add(this.Column_Progress, typeof(Double));

      this.Columns.Add("_ProgressDate", typeof(DateTime));

      this.Columns.Add("_MinDate", typeof(DateTime));

      this.Columns.Add("_MaxDate", typeof(DateTime));

      this.Columns.Add("_GroupValue", typeof(String));
      this.Columns.Add("_GroupDescription", typeof(String));

      // ID is the primary key, so row ids must be unique, which NextID supplies.
      this.PrimaryKey = new DataColumn[] { this.Columns[Column_UniqueID] };
    }

#pragma warning disable HAA0302 // Display class allocation to capture closure
    protected override DataRow NewRowFromBuilder(DataRowBuilder pBuilder)
#pragma warning restore HAA0302 // Display class allocation to capture closure
    {
      // Passes the gNextID field rather than the NextID property, so building a row never consumes
      // an id; ids are consumed only where the Add methods read NextID.
      return new GanttDataRow(pBuilder, this.gNextID , Column_Start, Column_Finish
        , gColumn_Progress , gGanttLevelInfoList, gAssumeUniqueGanttFieldNames, gLogSource);
    }

#pragma warning disable HAA0302 // Display class allocation to capture closure
    protected override System.Type GetRowType()
#pragma warning restore HAA0302 // Display class allocation to capture closure
    {
      return typeof(GanttDataRow);
    }
    /// <summary>
    /// Sets both the Min and Max dates
    /// </summary>
    public void InitDates(DateTime pMinDate , DateTime pMaxDate)
    {
      this.MinDate = pMinDate;
      this.MaxDate = pMaxDate;
    }
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
    public int  Init(PDSTable pPDSTable , PDSTableList pPDSTableList, bool pTopLevel )
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
    {
      Log.AddTraceMessage(LogInfoType.Success , "GanttData Init: " + pPDSTable.Level);
      // Only the top-level call restarts ids and the valid-date count, so nested levels keep
      // counting and their ids stay unique in the shared table.
      if (pTopLevel) this.NextID = 0;

      int Result = 0;
      // save the header level to be used for dates later
      this.PDSTable = pPDSTable;

      if (pTopLevel) gValidGanttDates = 0;

      // add in a primary key that tells you the row
      this.PrimaryKey = null;
      // add in columns for every level that is selected to be in the Gantt Chart
      // also add in columns for each Start and Finish that will populate the
      // Start and Finish columns if user makes a change.
      for (int I = 0; I < pPDSTableList.Count; I++)
      {
        PDSTable LEVEL = pPDSTableList.GetPDSTable(I);
        if (LEVEL != null )
        {
          // find the GanttLevelInfo object is there is one
          GanttLevelInfo LevelInfo = this.gGanttLevelInfoList.FindOrAdd(LEVEL.Index);
          if (LevelInfo != null)
          {
            LevelInfo.Column_UniqueID = LEVEL.Column_UniqueID;
            LevelInfo.Column_Start = LEVEL.Column_Start;
            LevelInfo.Column_Finish = LEVEL.Column_Finish;
            LevelInfo.Column_Progress = LEVEL.Column_Progress;
            LevelInfo.Column_Description = LEVEL.Column_Description;
            LevelInfo.Gantt_AllowUpdate = LEVEL.Gantt_AllowUpdate;
            LevelInfo.Gantt_Column_EarliestStart = LEVEL.Gantt_Column_EarliestStart;
            LevelInfo.Gantt_Column_LatestFinish = LEVEL.Gantt_Column_LatestFinish;
            LevelInfo.Gantt_Column_ExecuteSQL = LEVEL.Gantt_Column_ExecuteSQL;
            // Columns for a level are created once per level info, so a repeated Init does not add
            // them again.
            if (LevelInfo.CreatedColumns == false)
            {
              string TableName = string.Format(COLUMN_PREFIX, LEVEL.Index) ;
              foreach (DataColumn columnInTable in LEVEL.Columns)
              {
                string ColumnName = TableName + columnInTable.ColumnName ;
                if (this.Columns.Contains(ColumnName) == false )
                  this.Columns.Add(new DataColumn(TableName + columnInTable.ColumnName, columnInTable.DataType));
              }
              LevelInfo.CreatedColumns = true;
            }

            // set the primary key
            this.PrimaryKey = new DataColumn[] { this.Columns[Column_UniqueID] };
            // Counts the levels that got a LevelInfo, not the columns added.
            Result++;
          }
        }
      }
      return Result;
    }
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
    /// <summary>
    /// An empty table leaves both at -1. The first row seeds both values and later rows widen them.
    /// </summary>
    public void GetMinAndMaxId()
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
    {
      MinId = -1;
      MaxId = -1;
      foreach (GanttDataRow GanttRow in this.Rows)
      {
        if (MinId == -1)
        {
          MinId = GanttRow.ID;
          MaxId = GanttRow.ID;
        }
        else
        {
          if (MinId > GanttRow.ID) MinId = GanttRow.ID;
          if (MaxId < GanttRow.ID) MaxId = GanttRow.ID;
        }
      }
    }
    public GanttDataRow FindDataRow(double pValue)
    {
      GanttDataRow Result = null;
      if (this.Rows.Count > 0)
      {
        try
        {
          // there is an extra hidden row in there because the index is based on 0
          int RowIndex = Convert.ToInt16(pValue) + 1;
          foreach (GanttDataRow GRow in this.Rows)
          {
            if (GRow.ID == RowIndex)
            {
              Result = GRow;
              break;
            }
          }          
        }
        catch (Exception)
        {
        }
      }
      return Result;
    }
    public int Add(int pTableIndex, PDSTableRow pPDSTableRow  , GanttDataType pGanttDataType)
    {
      return this.Add(pTableIndex , pPDSTableRow, pGanttDataType, "", "");
    }
    public int Add(int pTableIndex, PDSTableRow pPDSTableRow, GanttDataType pGanttDataType , string pGroupValue , string pGroupDescription)
    {
      // create the new row with the unique id
      string TableName = string.Format(COLUMN_PREFIX, pPDSTableRow.Index);
      int Result = 0;
      // Only the ID is set here; every other column starts null until copied below.
      GanttDataRow GanttRow = (GanttDataRow)this.Rows.Add(new object[] { NextID });
      // keep the Start and Finish in range of MinDate and MaxDate
      GanttRow.AllowUpdate = ((BRAVEBEX.Proteus.Data.Data.PDSTable)pPDSTableRow.Table).Gantt_AllowUpdate;

      // go through all the columns in the table and if they exist in the 
      // gantt table then set the values
      foreach (DataColumn Column in pPDSTableRow.Table.Columns)
      {
        // A failing column is logged and skipped; the row is still added and Add always returns 1.
        try
        {
          string GanttColumnName = TableName + Column.ColumnName;
          if (Columns.Contains(GanttColumnName) == true)
          {
            object Value = pPDSTableRow.GetObjectValue(Column.ColumnName);
            if (Value is DateTime)
            {
              // Dates outside the range are moved one day inside it. For example, a value before
              // MinDate becomes MinDate plus one day. Header rows instead clamp to the bounds
              // themselves.
              if ((DateTime)Value < MinDate)
                Value = MinDate.AddDays(1);
              else if ((DateTime)Value > MaxDate)
                Value = MaxDate.AddDays(-1);
            }
            GanttRow.SetValue(GanttColumnName, Value);
          }
        }
        catch (Exception ex)
        {
          Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt Add Row Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
        }
      }
      Result++;

      // see if you can set the start and finish for this column
      GanttRow.SetDataRowValue(pPDSTableRow, MinDate, MaxDate , pGanttDataType , ((BRAVEBEX.Proteus.Data.Data.PDSTable)pPDSTableRow.Table).Gantt_AllowUpdate,  true, true, pGroupValue , pGroupDescription, pTableIndex);  

      return Result;
    }
    /// <summary>
    /// Adds one header row from the first row of the list and returns the number of columns copied.
    /// A null or empty list adds nothing and returns 0.
    /// </summary>
    public int AddChildHeader(List<PDSTableRow> pPDSTableRowList, GanttDataType pGanttDataType)
    {
      int Result = 0;
      if ((pPDSTableRowList != null) && (pPDSTableRowList.Count > 0))
      {
        // for all the scanned columns in the first row add its name in the
        // header. The Header row and the autocomputed last should have the same scanned
        // columns. 
        PDSTableRow DataRow = pPDSTableRowList[0];
        // setup the prefix for the column name
        string TableName = string.Format(COLUMN_PREFIX, DataRow.Index);
        GanttDataRow GanttRow = (GanttDataRow)this.Rows.Add(new object[] { NextID });
        // go through all columns and not the primary key column (which is ID4 for that table)
        foreach (DataColumn Column in DataRow.Table.Columns)
        {
          // Parent columns and the source's own unique id column are not copied.
          bool ParentColumn = (Column is QSDataColumn) && ((QSDataColumn)Column).ParentCol;
          if (ParentColumn == false)
          {
            if (Column.ColumnName.CompareTo(DataRow.Column_UniqueID) != 0)
              try
              {
                object value = DataRow[Column.ColumnName];
                if (value is DateTime)
                {
                  // if start or finish then make sure it doesnt exceed the end of the time period - Max Date
                  DateTime Time = (DateTime)value;
                  // Unlike Add, dates are clamped onto MinDate and MaxDate exactly.
                  if (Time > MaxDate)
                    Time = MaxDate;
                  else if (Time < MinDate)
                    Time = MinDate;
                  GanttRow[TableName + Column.ColumnName] = Time;
                }
                else
                  GanttRow[TableName + Column.ColumnName] = value;

                Result++;
              }
              catch (Exception ex)
              {
                Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt Add Child Header Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
              }
          }
        }
        GanttRow.SetDataRowValue(DataRow, MinDate, MaxDate, pGanttDataType , false , true , false);
      }
      return Result;
    }
    /// <summary>
    /// Adds one footer row from the first row of the list. Values, dates included, are copied
    /// without clamping.
    /// </summary>
    public int AddChildFooter(List<PDSTableRow> pPDSTableRowList)
    {
      int Result = 0;
      if ((pPDSTableRowList != null) && (pPDSTableRowList.Count > 0))
      {
        // for all the scanned columns in the first row add its name in the
        // header. The Header row and the autocomputed last should have the same scanned
        // columns. 
        PDSTableRow DataRow = pPDSTableRowList[0];
        string TableName = string.Format(COLUMN_PREFIX, DataRow.Index);
        GanttDataRow GanttRow = (GanttDataRow)this.Rows.Add(new object[] { NextID });
        foreach (DataColumn Column in DataRow.Table.Columns)
        {
          bool ParentColumn = (Column is QSDataColumn) && ((QSDataColumn)Column).ParentCol;
          if (ParentColumn == false)
          {
            if (Column.ColumnName.CompareTo(DataRow.Column_UniqueID) != 0)
              try
              {
                GanttRow[TableName + Column.ColumnName] = DataRow[Column.ColumnName];
                Result++;
              }
              catch (Exception ex)
              {
                Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt Add Child Footer Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
              }
          }
        }
        GanttRow.SetDataRowValue(DataRow, MinDate, MaxDate, GanttDataType.ColumnFooter, false, true, true);
      }
      return Result;
    }
    /// <summary>
    /// Only the last row is examined; footers elsewhere in the table stay.
    /// </summary>
    public bool RemoveLastRowIfItIsAChildFooter()
    {
      bool Result = false;

      if (Rows.Count > 0)
      {
        int LastRow = Rows.Count - 1;
        // get the last row and if it is a child footer then remove it
        GanttDataRow GanttRow = (GanttDataRow)this.Rows[LastRow];
        if (GanttRow.GanttDataType == GanttDataType.ColumnFooter)
        {
          this.Rows.Remove(GanttRow);
          Result = true;
        }
      }
      return Result;
    }
    /// <summary>
    /// Adds one group header row built from the first row of the list. A null or empty list adds
    /// nothing and returns 0.
    /// </summary>
    public int AddGroupHeader(List<PDSTableRow> pPDSTableRowList, string pGroupValue, string pGroupDescription, DateTime pMinDate , DateTime pMaxDate)
    {
      int Result = 0;
      if ((pPDSTableRowList != null) && (pPDSTableRowList.Count > 0))
      {
        // for all the scanned columns in the first row add its name in the
        // header. The Header row and the autocomputed last should have the same scanned
        // columns. 
        PDSTableRow DataRow = pPDSTableRowList[0];
        // setup the prefix for the column name
        string TableName = string.Format(COLUMN_PREFIX, DataRow.Index);
        GanttDataRow GanttRow = (GanttDataRow)this.Rows.Add(new object[] { NextID });
        // go through all columns and not the primary key column (which is ID4 for that table)
        foreach (DataColumn Column in DataRow.Table.Columns)
        {
          bool ParentColumn = (Column is QSDataColumn) && ((QSDataColumn)Column).ParentCol;
          if (ParentColumn == false)
          {
            if (Column.ColumnName.CompareTo(DataRow.Column_UniqueID) != 0)
              try
              {
                object value = DataRow[Column.ColumnName];
                if (value is DateTime)
                {
                  // if start or finish then make sure it doesnt exceed the end of the time period - Max Date
                  DateTime Time = (DateTime)value;
                  if (Time > MaxDate)
                    Time = MaxDate;
                  else if (Time < MinDate)
                    Time = MinDate;
                  GanttRow[TableName + Column.ColumnName] = Time;
                }
                else
                  GanttRow[TableName + Column.ColumnName] = value;

                Result++;
              }
              catch (Exception ex)
              {
                Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt Add Child Header Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
              }
          }
        }
        // The row's own range comes from pMinDate and pMaxDate, while the copied column values
        // were clamped to the table's MinDate and MaxDate.
        GanttRow.SetDataRowValue(DataRow, pMinDate, pMaxDate, GanttDataType.GroupHeader, false, true, true, pGroupValue , pGroupDescription);
      }
      return Result;
    }
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
    /// <summary>
    /// Only Normal rows are searched. The first row whose RowID text matches pRowId is updated. A
    /// null pRowId, or no match, returns false.
    /// </summary>
    public bool SetDataRowValue(object pRowId, string pColumnFieldValue)
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
    {
      bool Result = false;
      if (pRowId != null)
      {
        try
        {
          foreach (GanttDataRow GanttRow in this.Rows)
          {
            if (GanttRow.GanttDataType == GanttDataType.Normal)
            {
              if (GanttRow.RowID != null)
              {
                // compare the row ids as strings
                if (GanttRow.RowID.ToString().CompareTo(pRowId.ToString()) == 0)
                {
                  Result = GanttRow.SetDataRowValue(pColumnFieldValue);
                  break;
                }
              }
              else
              {
                Result = false;
              }
            }
          }
        }
        catch (Exception ex)
        {
          Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt SetDataRowValue Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
          Result = false;
        }
      }
      return Result;
    }
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
    /// <summary>
    /// Returns the number of rows updated, which is every row unless an exception stops the loop.
    /// </summary>
    public int SetSelected(bool pValue)
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
    {
      int Result = 0;
      try
      {
        foreach (GanttDataRow GanttRow in this.Rows)
        {
          GanttRow.Selected = pValue;
          Result++;
        }
      }
      catch (Exception ex)
      {
        Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt SetSelected Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
      }
      return Result;
    }
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
    /// <summary>
    /// Unlike SetDataRowValue, this compares case-insensitively, does not filter by row type, and
    /// updates every matching row.
    /// </summary>
    public bool SetSelected(object pRowId, bool pValue)
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
    {
      bool Result = false;
      try
      {
        foreach (GanttDataRow GanttRow in this.Rows)
        {
          if (GanttRow.RowID.ToString().ToLower().CompareTo(pRowId.ToString().ToLower()) == 0)
          {
            GanttRow.Selected = pValue;
            Result = true;
          }
        }
      }
      catch (Exception ex)
      {
        Log.AddLogMessage(gLogSource, LogInfoType.Error, "Gantt SetSelected Failed : " + GeneralUtil.GetCustomExceptionMessage(ex));
      }
      return Result;
    }
    public bool Find(int pIndex)
    {
      bool Result = false;
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
      foreach (int index in gLevels)
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
      {
        if (index == pIndex)
        {
          Result = true;
          break;
        }
      }
      return Result;
    }

    /// <summary>
    /// CompareTo makes this match case-sensitive, whereas Columns.Contains ignores case.
    /// </summary>
    public bool DoesColumnNameExist(string pColumnName)
    {
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
      bool Result = false;
      foreach (DataColumn Column in this.Columns)
      {
        if (Column.ColumnName.CompareTo(pColumnName) == 0)
        {
          Result = true;
          break;
        }
      }
      return Result;
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
    }

    /// <summary>
    /// Tries the name as given, then with the level prefix. On success with the prefix, pColumnName
    /// is rewritten; for example, "Start" with index 2 becomes "_$2_Start". On failure it is left
    /// unchanged.
    /// </summary>
    public bool VerifyColumnName(ref string pColumnName, int pIndex)
    {
      bool Result = false;

      // if it already has the prefix then the column exists
      if (Columns.Contains(pColumnName))
      {
        Result = true;
      }
      else
      {
        // try adding the prefix for the given index and it it exists return 
        // the new column name
        string GanttColumnName = string.Format(COLUMN_PREFIX, pIndex) + pColumnName;
        if (Columns.Contains(GanttColumnName))
        {
          pColumnName = GanttColumnName;
          Result = true;
        }
      }
      return Result;
    }

    /// <summary>
    /// If the Column values for the start and finish are null then it sets them to the MinDate.
    /// This is raised as an assumption that all tasks that are valid in other tables will 
    /// atleast have a start and finish dates
    /// </summary>
    /// <returns>Returns how many values were fixed</returns>
    public int FixDateTimeColumnValues(string pColumnName)
    {
      int Result = 0;
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
      foreach (GanttDataRow GRow in this.Rows)
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
      {
        // get the datetime of the column iun the table
        DateTime Value = GRow.GetDateTimeValue(pColumnName, DateTime.MinValue); 
        // if the datetime is null then set to minDate
        if (Value == DateTime.MinValue)
        {
          GRow.SetValue(pColumnName , MinDate);
          // Records which column was filled in so the row can tell fixed dates from real ones.
          GRow.AddDateValueFixed(pColumnName);
          Result++;
        }
      }
      return Result;
    }
    public void DumpToConsole()
    {
      Console.Out.WriteLine("GanttDataTable::DumpToConsole " );
#pragma warning disable HAA0502 // Explicit new reference type allocation
#pragma warning disable HAA0401 // Possible allocation of reference type enumerator
      // Output is column by column, listing every row's value under each column.
      foreach (DataColumn Column in this.Columns)
      {
        Console.Out.WriteLine(String.Format("{0}, {1}", Column.ColumnName, Column.DataType));
        int RowIndex = 0;
        foreach (GanttDataRow GRow in this.Rows)
        {
          Console.Out.WriteLine(String.Format("{0} = {1}", RowIndex++, GRow[Column]));
        }
      }
#pragma warning restore HAA0401 // Possible allocation of reference type enumerator
#pragma warning restore HAA0502 // Explicit new reference type allocation
    }
  }
}
