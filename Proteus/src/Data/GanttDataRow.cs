/*
 * Backs one bar of a Gantt chart as a data row linked to a PDSTableRow. It caches Start and
 * Finish, keeps them between a minimum and a maximum date, and writes them into its own columns.
 * SetDataRowValue links the source row, sets the bounds and loads the dates. GetGanttDragtype with
 * pSaveResult set records where a drag began and whether it moves the bar or one end; each
 * SelectedDate assignment then applies the dragged distance, and UpDatePDSTableRow pushes the
 * result back to the source row, which corrects and recalculates it. Source columns are copied
 * here under a per-level prefix built from Index, and GetFormattedString fills {Field?Null:Format}
 * markers from either row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Data.Util;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using GeneralUtil = BRAVEBEX.Proteus.Util.GeneralUtil;

namespace Proteus.Data
{
  public class GanttDataRow : QSIDDataRow
  {
    /// <summary>
    /// Per-level field information, looked up by Description with Index as the key.
    /// </summary>
    private GanttLevelInfoList gGanttLevelInfoList = null;
    /// <summary>
    /// Bounds for every date this row holds. The extreme defaults remain until SetDataRowValue
    /// replaces them, and the Start and Finish getters fall back to them when a column has no date.
    /// </summary>
    private DateTime gMinDate = DateTime.MinValue;
    private DateTime gMaxDate = DateTime.MaxValue;

    /// <summary>
    /// Matches markers such as {Cost?0:N2}. FieldName may contain word characters, '#', '-', '.'
    /// and '/'. The optional text after '?' is used when the value is null, and everything after
    /// ':' up to the closing brace is the format string.
    /// </summary>
    public const string CURLY_PATTERN = "{(?<FieldName>[\\w#\\-\\./]+)(\\?(?<NullValue>[\\w#\\-\\./]+))?(:(?<FormatString>[^}]+))?}";


    public double ID
    {
      get
      {
        return gID;
      }
    }

    public bool AllowUpdate
    {
      get
      {
        return gAllowUpdate;
      }
      set
      {
        gAllowUpdate = value;
      }
    }

    public GanttDragType GanttDragType
    {
      get
      {
        return gGanttDragType;
      }
      set
      {
        gGanttDragType = value;
      }
    }


    public GanttDataType GanttDataType
    {
      get
      {
        return gGanttDataType;
      }
      set
      {
        gGanttDataType = value;
      }
    }

    public bool ValidStartAndFinishDate
    {
      get
      {
        return gValidStartAndFinishDate;
      }
      private set
      {
        gValidStartAndFinishDate = value;
      }
    }

    public string Column_Start
    {
      get
      {
        return gColumn_Start;
      }
    }

    public string Column_Finish
    {
      get
      {
        return gColumn_Finish;
      }
    }

    #region Gantt Adjustments
    // This is for all graphical displays
    // The adjustments are done prior to the data are stored in the database

    private DateTime AdjustStart(DateTime pDateTime)
    {
      // Clamps a dragged start to no earlier than gMinDate; later dates pass unchanged.
      DateTime _DateTime = pDateTime;

      if (_DateTime < gMinDate)
      {
        _DateTime = gMinDate;
      }

      return _DateTime;
    }

    private DateTime AdjustFinish(DateTime pDateTime)
    {
      // Clamps a dragged finish to no later than gMaxDate; earlier dates pass unchanged.
      DateTime _DateTime = pDateTime;

      if (_DateTime > gMaxDate)
      {
        _DateTime = gMaxDate;
      }

      return _DateTime;
    }

    /// <summary>
    /// Shifts both ends by the whole days in pTimeSpan. If the start would fall below gMinDate, it
    /// is pinned there and the finish is rebuilt from the original duration; only otherwise is the
    /// finish checked against gMaxDate the same way. Example: bounds from day 10, bar day 12 to day
    /// 15, move of -5 days: the start would be day 7, so it becomes day 10 and the finish day 13.
    /// </summary>
    private void AdjustMove(TimeSpan pTimeSpan)
    {
      DateTime _Start = Start;
      DateTime _Finish = Finish;

      DateTime _Start_Adj = _Start.AddDays(pTimeSpan.Days);
      DateTime _Finish_Adj = _Finish.AddDays(pTimeSpan.Days);
      TimeSpan _TimeSpan = _Finish - _Start;

      if (_Start_Adj < gMinDate)
      {
        _Start_Adj = gMinDate;
        _Finish_Adj = _Start_Adj + _TimeSpan;
      }
      else
        if (_Finish_Adj > gMaxDate)
      {
        _Finish_Adj = gMaxDate;
        _Start_Adj = _Finish_Adj - _TimeSpan;
      }

      // Start is assigned first so that the Finish setter measures its one-day minimum against the
      // new start.
      Start = _Start_Adj;
      Finish = _Finish_Adj;
    }

    #region SelectedDate events
    public DateTime SelectedDate
    {
      get
      {
        return gSelectedDate;
      }
      set
      {
        gSelectedDate = value;

        // The step since the previous drag position is counted in whole days and added to
        // gMovedDays, then the origin moves to this date, so successive assignments accumulate.
        // Example: origin day 3, assignments day 5 then day 4 give steps +2 and -1, so gMovedDays
        // is 1. GetGanttDragtype with pSaveResult set must run first to seed the origin and reset
        // the count.
        TimeSpan _TimeSpan = gSelectedDate - gDragStartDate;
        gMovedDays = gMovedDays + _TimeSpan.Days;
        gDragStartDate = gSelectedDate;

        // Dates change only while a source row is linked. With an Undefined drag type nothing
        // moves, but the progress date is still rebound.
        if (gPDSTableRow != null)
        {
          switch (GanttDragType)
          {
            case GanttDragType.AdjustFinish:
              {
                Finish = AdjustFinish(gSelectedDate);
              }
              break;
            case GanttDragType.AdjustStart:
              {
                Start = AdjustStart(gSelectedDate);
              }
              break;
            case GanttDragType.Move:
              {
                AdjustMove(_TimeSpan);
              }
              break;
          }

          Bind_ProgressDate();
        }
      }
    }

    /// <summary>
    /// Origin of the current drag step and the running total of whole days moved. GetGanttDragtype
    /// resets both, and the total is exposed to markers as Column_MovedDays.
    /// </summary>
    private DateTime gDragStartDate = DateTime.MinValue;
    private int gMovedDays = 0;
    #endregion

    #region ProgressDate and UpdatePDSTable
    public DateTime _ProgressDate
    {
      get
      {
        DateTime _Value = gPDSTableRow._ProgressDate;

        // A task whose verified span is under one whole day and which is more than half done gets
        // its progress date pushed one day later. Example: verified start and finish on day 7,
        // progress 0.6 and progress date day 7 give day 8; progress 0.5 leaves day 7.
        if ((gPDSTableRow._VerifiedFinish - gPDSTableRow._VerifiedStart).Days == 0)
        {
          // For all values for gPDSTableRow._ProgressDate, adjust by one day for finish date visiability

          if (Progress > 0.5)
          {
            _Value = _Value + new TimeSpan(1, 0, 0, 0);
            Console.Out.WriteLine("Adjust Progress : " + _Value);
          }
        }

        return _Value;
      }
    }

    /// <summary>
    /// Writes this row's dragged dates back into the linked source row and returns true; returns
    /// false when no source row is linked. RowChanged on the source table is disabled for the whole
    /// exchange and re-enabled on the same table afterwards.
    /// </summary>
    public bool UpDatePDSTableRow()
    {
      bool _Executed = false;

      System.Diagnostics.Debug.WriteLine("UpDatePDSTableRow (1) : " + DateTime.Now.Millisecond);

      if (gPDSTableRow != null)
      {
        // Done directly in the gantt chater
        //  Without disabling the rowchanged event, the result is rather messy and complicated.
        (((System.Data.DataRow)gPDSTableRow).Table as PDSTable).DisableRowChanged();

        // Start and Finish adjustments.
        // Changes are set in the GanttDataRow fields, so that graphical adjutments are not overwritten/required !!!!!!!!!!!!!!!!!!!!!!!!!
        // Data must be bound else they won't show.

        DateTime _OldStart = Start;
        DateTime _OldFinish = Finish;

        // AdjustFinish and AdjustStart set the dragged end on the source row and let it correct an
        // invalid pairing (true when the start moved, false when the finish moved). The corrected
        // values are then copied back, so this row shows what the source row accepted. Move copies
        // both ends without correction.
        switch (GanttDragType)
        {
          case GanttDragType.AdjustFinish:
            {
              gPDSTableRow.Finish = _OldFinish;
              gPDSTableRow.AdjustInvalidStartAndFinish(false);
              Finish = gPDSTableRow.Finish;
            }
            break;
          case GanttDragType.AdjustStart:
            {
              gPDSTableRow.Start = _OldStart;
              gPDSTableRow.AdjustInvalidStartAndFinish(true);
              Start = gPDSTableRow.Start;
              Finish = gPDSTableRow.Finish;
            }
            break;
          case GanttDragType.Move:
            {
              gPDSTableRow.Start = _OldStart;
              gPDSTableRow.Finish = _OldFinish;

              Start = gPDSTableRow.Start;
              Finish = gPDSTableRow.Finish;
            }
            break;
        }

        // Recalculate PDSTable data
        (gPDSTableRow.Table as PDSTable).DoInternalCalculations(gPDSTableRow);

        // Must use the same as where DisableRowChanged was called
        (gPDSTableRow.Table as PDSTable).EnableRowChanged();

        _Executed = true;
      }

      System.Diagnostics.Debug.WriteLine("UpDatePDSTableRow (2) : " + DateTime.Now.Millisecond);

      return _Executed;
    }

    /// <summary>
    /// Copies the possibly day-adjusted _ProgressDate into this row's _ProgressDate column, but
    /// only when a progress column is configured and a source row is linked.
    /// </summary>
    public void Bind_ProgressDate()
    {
      if (!string.IsNullOrEmpty(gColumn_Progress) )
      {
        if (gPDSTableRow != null )
        {
          SetValue("_ProgressDate", this._ProgressDate);
        }
      }
    }

    #endregion

    #endregion

    public PDSTableRow PDSTableRow
    {
      get
      {
        return gPDSTableRow;
      }
      set
      {
        gPDSTableRow = value;
      }
    }

    public bool Selected
    {
      get
      {
        return gSelected;
      }
      set
      {
        gSelected = value;
      }
    }

    /// <summary>
    /// Format of the per-level column prefix: with Index 2 it yields "_$2_", so a source column
    /// Cost is stored here as _$2_Cost. It is set to an empty string when unique field names are
    /// assumed.
    /// </summary>
    private string COLUMN_PREFIX = "_${0}_";

    private double gID = -1;
    private int gLevel = 0;
    private int gIndex = -1;

    private bool gAllowUpdate = false;
    private PDSTableRow gPDSTableRow = null;
    private GanttDragType gGanttDragType = GanttDragType.Undefined;
    private GanttDataType gGanttDataType = GanttDataType.Undefined;

    private bool gValidStartAndFinishDate = true;

    /// <summary>
    /// gStart uses MaxValue and gFinish uses MinValue to mean "not yet read"; the getters load from
    /// the row's columns on first access.
    /// </summary>
    private DateTime gStart = DateTime.MaxValue;
    private DateTime gFinish = DateTime.MinValue;
    private DateTime gSelectedDate = DateTime.MinValue;
    
    // Column_Description is in gGanttLevelInfo 
    private string gColumn_Start = "_$Start";
    private string gColumn_Finish = "_$Finish";
    private string gColumn_Progress = "";

    private bool gSelected = false;


    public GanttDataRow(DataRowBuilder pBuilder, double pID,
                        string pColumn_Start, string pColumn_Finish, string pColumn_Progress, // Table specific data
                        GanttLevelInfoList pGanttLevelInfoList,
                        bool pAssumeUniqueGanttFieldNames, 
                        string pLogSource)
      : base(pBuilder, pLogSource)
    {
      // With unique field names assumed, every lookup uses the source column name unchanged.
      if (pAssumeUniqueGanttFieldNames)
        COLUMN_PREFIX = "";

      gID = pID;

      gGanttLevelInfoList = pGanttLevelInfoList;

      gColumn_Start = pColumn_Start;
      gColumn_Finish = pColumn_Finish;

      gColumn_Progress = pColumn_Progress;
    }

    public object RowID
    {
      get
      {
        // Reading RowID has a side effect: a source row whose key is DBNull gets a new Guid, so
        // later reads return that same value. A linked source row is required.
        if (PDSTableRow.PrimKey is System.DBNull)
          PDSTableRow.PrimKey = Guid.NewGuid();

        return PDSTableRow.PrimKey;
      }
    }

    public int Level
    {
      get
      {
        return gLevel;
      }
      set
      {
        gLevel = value;
      }
    }

    public int Index
    {
      get
      {
        return gIndex;
      }
      set
      {
        gIndex = value;
      }
    }

    public int TableIndex { get; set; }

    public DateTime Start
    {
      get
      {
        // Lazy load: when the column holds no date, the MinValue default is replaced by gMinDate.
        if (gStart == DateTime.MaxValue)
        {
          gStart = GetDateTimeValue(Column_Start, DateTime.MinValue);
          if (gStart == DateTime.MinValue)
            gStart = gMinDate;
        }

        return gStart;
      }
      set
      {
        // Nothing happens when no start column is configured or the value is unchanged; otherwise
        // both the cache and the column are written.
        if (!string.IsNullOrEmpty(Column_Start))
        {
          if (gStart != value)
          {
            gStart = value;
            this[Column_Start] = value;

            DateTime _Finish = Finish;
            // If the finish lies less than one whole day after the new start, it moves to exactly
            // one day after it. TimeSpan.Days truncates toward zero, so a finish up to 23:59
            // before the start also counts. Example: start day 5 10:00 and finish day 5 18:00 give
            // 0 days, so the finish becomes day 6 10:00. A finish a full day or more before the
            // start is left alone.
            if (_Finish != DateTime.MaxValue)
            {
              long _Ticks = (_Finish - gStart).Ticks;
              TimeSpan _TimeSpan = new TimeSpan(_Ticks);
              if (_TimeSpan.Days == 0)
              {
                gFinish = gStart + new TimeSpan(1, 0, 0, 0);
                this[Column_Finish] = gFinish;
              }
            }
          }
        }
      }
    }

    public DateTime Finish
    {
      get
      {
        // Lazy load as in Start, but the MaxValue check runs on every read, so a finish of
        // MaxValue is always reported as gMaxDate.
        if (gFinish == DateTime.MinValue)
          gFinish = GetDateTimeValue(Column_Finish, DateTime.MaxValue);

        if (gFinish == DateTime.MaxValue)
          gFinish = gMaxDate;

        return gFinish;
      }
      set
      {
        if (!string.IsNullOrEmpty(Column_Finish))
        {
          if (gFinish != value)
          {
            gFinish = value;

            // Applies the same one-day minimum as the Start setter, before the column is written,
            // so the column never receives the shorter span.
            long _Ticks = (gFinish - Start).Ticks;
            TimeSpan _TimeSpan = new TimeSpan(_Ticks);
            if (_TimeSpan.Days == 0)
            {
              gFinish = Start + new TimeSpan(1, 0, 0, 0);
            }

            this[Column_Finish] = gFinish;
          }
        }
      }
    }

    public double Progress
    {
      get
      {
        return GetDoubleValue(gColumn_Progress);
      }
    }

    public string Description
    {
      get
      {
        // Two levels (table level and group level) (normally only table level used)
        string _FieldName = string.Format(COLUMN_PREFIX, Index) + gGanttLevelInfoList.FindOrAdd(Index).Column_Description;
        // The column name is the level prefix plus the description column registered for this
        // Index in the level info list.
        return GetStringValue(_FieldName);
      }
    }

    public string GetFormattedString(string pInput)
    {
      // A null input gives an empty string. Otherwise each marker is replaced through
      // ReplaceCurlyMarkers and text outside markers is kept.
      if (pInput == null)
        return "";

      object _Output = null;

      _Output = System.Text.RegularExpressions.Regex.Replace(pInput, CURLY_PATTERN, ReplaceCurlyMarkers);

      return _Output.ToString();
    }

    private string ReplaceCurlyMarkers(System.Text.RegularExpressions.Match pMatch)
    {
      string _FieldName = string.Format(COLUMN_PREFIX, Index);

      string _Column = pMatch.Groups["FieldName"].Value;
      string _NullValue = pMatch.Groups["NullValue"].Value;
      string _FormatString = pMatch.Groups["FormatString"].Value;

      object _Value = null;
      // Named markers read the linked source row or the drag counter directly. Any other name is
      // read from this row's prefixed column, but only when Index equals TableIndex; otherwise the
      // value stays null.
      switch (_Column)
      {
        case "Column_UniqueID":
          {
            _Value = RowID;
          }
          break;
        case "Column_Start":
          _Value = PDSTableRow.Start;
          break;
        case "Column_Finish":
          _Value = PDSTableRow.Finish;
          break;
        case "Column_Progress":
          _Value = PDSTableRow.Progress;
          break;
        case "Column_Description":
          _Value = PDSTableRow.Description;
          break;
        case "Column_MovedDays":
          _Value = gMovedDays;
          break;
        case "Column_Original_Start":
          if (PDSTableRow != null)
          {
            _Value = PDSTableRow._Original_Start;
          }
          break;
        case "Column_Original_Finish":
          if (PDSTableRow != null)
          {
            _Value = PDSTableRow._Original_Finish;
          }
          break;

        default:
          {
            try
            {
              if (Index == TableIndex)
              {
                _Value = this[_FieldName + _Column];
              }
            }
            catch (Exception ex)
            {
              // A missing column or failed read is logged and leaves the value null, so the marker
              // falls through to its null text.
              Log.AddLogMessage(LogSource, LogInfoType.Error, "ReplaceCurlyMarkers Failed : " + pMatch + " : " + _FieldName + _Column + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
          }
          break;
      }

      // For a null or DBNull value, a format string starting with SQL (any case) produces the
      // literal Null. Otherwise the text after '?' is used, which is empty when the marker has
      // none. Example: {Remark?n/a} with a null remark gives n/a.
      if (_Value == null || _Value is DBNull)
      {
        if (_FormatString.StartsWith("SQL", StringComparison.InvariantCultureIgnoreCase))
          _Value = "Null";
        else
          _Value = _NullValue;

        return _Value.ToString();
      }
      else
        return _Value.GetFormattedValue(_FormatString);
    }

    public bool ValidateData(Calendar pCalendar)
    {
      // False when no source row is linked; otherwise the source row's own validation against the
      // calendar.
      bool _Valid = false;

      if (PDSTableRow != null)
        _Valid = PDSTableRow.ValidateData(pCalendar);

      return _Valid;
    }

    /// <summary>
    /// Classifies a click at pStartDateTime against the bar, with pMargins as a tolerance in whole
    /// days; all comparisons are strict. The start zone is tested first, then the finish zone, then
    /// the interior, so on a bar shorter than two margins the start wins. Example: bar day 10 to
    /// day 20, margin 1: day 10 12:00 gives AdjustStart, day 15 Move, day 19 12:00 AdjustFinish,
    /// day 25 Undefined.
    /// </summary>
    public GanttDragType GetGanttDragtype(DateTime pStartDateTime, int pMargins, bool pSaveResult)
    {
      GanttDragType _GanttDragType = GanttDragType.Undefined;
      TimeSpan _Margins = new TimeSpan(pMargins, 0, 0, 0);

      DateTime _Start = Start;
      DateTime _Finish = Finish;

      // Unloaded or unbounded dates yield Undefined before any drag state is touched.
      if (_Start == DateTime.MinValue || _Finish == DateTime.MaxValue)
        return _GanttDragType;

      if (pSaveResult)
      {
        // Saving starts a new drag: the origin and moved-day count reset, and the type is stored
        // below for SelectedDate and UpDatePDSTableRow.
        gDragStartDate = pStartDateTime;
        gMovedDays = 0;
      }

      if (pStartDateTime < _Start + _Margins
        &&
        pStartDateTime > _Start - _Margins)
      {
        _GanttDragType = GanttDragType.AdjustStart;
      }
      else
        if (pStartDateTime < _Finish + _Margins
        &&
        pStartDateTime > _Finish - _Margins)
      {
        _GanttDragType = GanttDragType.AdjustFinish;
      }
      else
        if (pStartDateTime < _Finish
        &&
        pStartDateTime > _Start)
        _GanttDragType = GanttDragType.Move;

      if (pSaveResult)
        GanttDragType = _GanttDragType;

      return _GanttDragType;
    }

    /// <summary>
    /// Links the source row and loads this row's state from it, returning true. The source row is
    /// assigned before the date checks because they read its column names and dates. The owning
    /// table must be a GanttDataTable.
    /// </summary>
    public bool SetDataRowValue(PDSTableRow pPDSTableRow, DateTime pMinDate, DateTime pMaxDate, GanttDataType pGanttDataType, bool pAllowUpdate, bool pCheckDateFields, bool pSetColumnErrors)
    {
      gMinDate = pMinDate;
      gMaxDate = pMaxDate;

      // The bounds are also written into columns, so they are available as row data.
      SetValue("_MinDate", pMinDate);
      SetValue("_MaxDate", pMaxDate);

      Index = pPDSTableRow.Index;
      Level = pPDSTableRow.Level;
      GanttDataType = pGanttDataType;

      PDSTableRow = pPDSTableRow;
      AllowUpdate = pAllowUpdate;

      #region Start and Finish

      if (pCheckDateFields)
      {
        bool _StartFound = false;
        bool _FinishFound = false;

        // Start
        #region Start
        if (!string.IsNullOrEmpty(PDSTableRow.Column_Start))
        {
          DateTime _Start = PDSTableRow.Start;
          // A start outside the bounds becomes gMinDate and marks the row invalid.
          // ValidStartAndFinishDate is only ever set to false, and only in this method.
          if (_Start >= gMinDate && _Start <= gMaxDate)
          {
            Start = _Start;
          }
          else
          {
            Start = gMinDate;
            ValidStartAndFinishDate = false;
          }

          _StartFound = true;
        }
        #endregion

        // Finish
        #region Finish
        if (!string.IsNullOrEmpty(PDSTableRow.Column_Finish))
        {
          DateTime _Finish = PDSTableRow.Finish;
          if (_Finish >= gMinDate && _Finish <= gMaxDate)
          {
            Finish = _Finish;
          }
          else
          {
            // An out-of-range finish becomes one day after gMinDate. If gMinDate is
            // DateTime.MaxValue, AddDays would overflow, so today plus 1000 days is used instead.
            if (gMinDate == DateTime.MaxValue)
              Finish = DateTime.Today.AddDays(1000);
            else
              Finish = gMinDate.AddDays(1);

            ValidStartAndFinishDate = false;
          }

          _FinishFound = true;
        }
        #endregion

        // Only when both columns exist: the progress date is bound if the dates were valid, and
        // the table's counter is incremented either way.
        if (_StartFound && _FinishFound)
        {
          if (ValidStartAndFinishDate)
            Bind_ProgressDate();

          (Table as GanttDataTable).IncValidGanttDates();
        }
      }
      #endregion

      if (pSetColumnErrors)
        SetColumnErrors(PDSTableRow);

      return true;
    }

    public bool SetDataRowValue(PDSTableRow pPDSTableRow, DateTime pMinDate, DateTime pMaxDate,
                                GanttDataType pGanttDataType, bool pAllowUpdate,
                                bool pCopyDateFields, bool pSetColumnErrors,
                                string pGroupValue, string pGroupDescription)
    {
      bool _Return = SetDataRowValue(pPDSTableRow, pMinDate, pMaxDate, pGanttDataType, pAllowUpdate, pCopyDateFields, pSetColumnErrors); // Calls Bind_ProgressDate(), GAnttDataTable.IncValidGanttDates();

      // Group value and description are written after the base load.
      SetValue("_GroupValue", pGroupValue);
      SetValue("_GroupDescription", pGroupDescription);

      return _Return;
    }

    /// <summary>
    /// This function call used when the data passed for the chart is for the detail rows within the grid view
    /// </summary>
    /// <param name="pPDSTableRow"></param>
    /// <param name="pMinDate"></param>
    /// <param name="pMaxDate"></param>
    /// <param name="pGanttDataType"></param>
    /// <param name="pAllowUpdate"></param>
    /// <param name="pCopyDateFields"></param>
    /// <param name="pSetColumnErrors"></param>
    /// <param name="pGroupValue"></param>
    /// <param name="pGroupDescription"></param>
    /// <param name="pTableIndex"></param>
    /// <returns></returns>
    public bool SetDataRowValue(PDSTableRow pPDSTableRow, DateTime pMinDate, DateTime pMaxDate,
                                GanttDataType pGanttDataType, bool pAllowUpdate,
                                bool pCopyDateFields, bool pSetColumnErrors,
                                string pGroupValue, string pGroupDescription, int pTableIndex)
    {
      bool _Return = SetDataRowValue(pPDSTableRow, pMinDate, pMaxDate, pGanttDataType, pAllowUpdate, pCopyDateFields, pSetColumnErrors, pGroupValue, pGroupDescription); // Calls Bind_ProgressDate(), GAnttDataTable.IncValidGanttDates();

      // TableIndex is set last; ReplaceCurlyMarkers reads unnamed fields only when it equals
      // Index.
      TableIndex = pTableIndex;

      return _Return;
    }

    /// <summary>
    /// Propagates a change of one source column into this row. Returns true only for start, finish
    /// and _ProgressDate changes, and returns false at once when no source row is linked or it
    /// lacks the column.
    /// </summary>
    public bool SetDataRowValue(string pColumnFieldValue)
    {
      bool _Changed = false;

      // 'Exit' if no PDS It is empty
      if (!(gPDSTableRow?.Table.Columns.Contains(pColumnFieldValue) ?? false))
        return _Changed;

      try
      {
        // Names are matched with CompareTo, which is case-sensitive. A new start or finish that is
        // not a DateTime, such as DBNull, is ignored and the result stays false.
        if (pColumnFieldValue.CompareTo(PDSTableRow.Column_Start) == 0)
        {
          if (gPDSTableRow[PDSTableRow.Column_Start] is DateTime)
          {
            gPDSTableRow.Start = (DateTime)gPDSTableRow[gPDSTableRow.Column_Start];
            gPDSTableRow.AdjustInvalidStartAndFinish(true);
            // The source row's verified value after correction is used, so this row shows the
            // corrected start.
            Start = gPDSTableRow._VerifiedStart;
            _Changed=true;
          }
        }
        else if (pColumnFieldValue.CompareTo(PDSTableRow.Column_Finish) == 0)
        {
          if (gPDSTableRow[PDSTableRow.Column_Finish] is DateTime)
          {
            gPDSTableRow.Finish = (DateTime)gPDSTableRow[gPDSTableRow.Column_Finish];
            gPDSTableRow.AdjustInvalidStartAndFinish(false);
            Finish = PDSTableRow._VerifiedFinish;
            _Changed=true;
          }
        }
        else if (pColumnFieldValue.CompareTo("_ProgressDate") == 0)
        {
          Bind_ProgressDate();
          _Changed=true;
        }
        else
        {
          // Any other column is copied into this row's prefixed column; this does not count as a
          // change.
          string _Prefix = string.Format(COLUMN_PREFIX, Index);
          string _Source = _Prefix + pColumnFieldValue;

          SetValue(_Source, gPDSTableRow[pColumnFieldValue]);
        }

        // The name is compared again case-insensitively, and start or finish changes rebind the
        // progress date; a _ProgressDate change was already bound above.
        if (_Changed)
        {
          bool _StartChanged = false;
          bool _FinishChanged = false;

          if (!string.IsNullOrEmpty(PDSTableRow.Column_Start))
            _StartChanged = (pColumnFieldValue.ToLower().CompareTo(PDSTableRow.Column_Start.ToLower()) == 0);

          if (!string.IsNullOrEmpty(PDSTableRow.Column_Finish))
            _FinishChanged = (pColumnFieldValue.ToLower().CompareTo(PDSTableRow.Column_Finish.ToLower()) == 0);


          if (_StartChanged || _FinishChanged)
          {
            Bind_ProgressDate();
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure is logged and the result so far is returned.
        Log.AddLogMessage(LogSource, LogInfoType.Error, "SetDataRowValue Failed : " + pColumnFieldValue + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
      }

      return _Changed;
    }

    /// <summary>
    /// Copies the source row's per-column error messages onto this row's prefixed columns. Its row
    /// error goes onto the prefixed unique-ID column here and onto the unique-ID column of the
    /// source row. A failure on one column is logged and the rest are still processed.
    /// </summary>
    public int SetColumnErrors(PDSTableRow pPDSTableRow)
    {
      int _Count = 0;

      string _FieldName = string.Format(COLUMN_PREFIX, gIndex);

      System.Collections.IDictionaryEnumerator _ColumnErrorEnumerator = pPDSTableRow.ErrorMsgHashTable.GetEnumerator();
      while (_ColumnErrorEnumerator.MoveNext())
      {
        string ColumnFieldvalue = _ColumnErrorEnumerator.Key.ToString();
        string ColumnErrormsgvalue = _ColumnErrorEnumerator.Value.ToString();

        string _ColumnFieldValue = _FieldName + ColumnFieldvalue;
        try
        {
          SetColumnError(_ColumnFieldValue, ColumnErrormsgvalue);
        }
        catch (Exception ex)
        {
          Log.AddLogMessage(LogSource, LogInfoType.Error, "GanttDataRow.SetColumnError Failed : " + ColumnFieldvalue + " : " + ColumnErrormsgvalue + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
        }
      }

      if (!string.IsNullOrEmpty(pPDSTableRow.RowError))
      {
        string _ColumnFieldValue = _FieldName + pPDSTableRow.Column_UniqueID;
        try
        {
          SetColumnError(_ColumnFieldValue, pPDSTableRow.RowError);
          pPDSTableRow.SetColumnError(pPDSTableRow.Column_UniqueID, pPDSTableRow.RowError); // Column UniqueID is always = Table Name UniqueID
        }
        catch (Exception ex)
        {
          Log.AddLogMessage(LogSource, LogInfoType.Error, "GanttDataRow.SetColumnError Failed : " + _ColumnFieldValue + " : " + pPDSTableRow.RowError + " : " + GeneralUtil.GetCustomExceptionMessage(ex));
        }
      }

      return _Count;
    }

    /// <summary>
    /// Fixed date columns. IsDateValueFixed adds the prefix before looking up, while
    /// AddDateValueFixed stores the name as given and skips duplicates.
    /// </summary>
    private List<string> gFixedDateValues = new List<string>();

    public bool IsDateValueFixed(string pColumnName)
    {
      string _Prefix = string.Format(COLUMN_PREFIX, Index);

      string _Source = _Prefix + pColumnName;

      return gFixedDateValues.Contains(_Source);
    }

    public void AddDateValueFixed(string pColumnName)
    {
      if (!gFixedDateValues.Contains(pColumnName))
        gFixedDateValues.Add(pColumnName);
    }

  }
}
