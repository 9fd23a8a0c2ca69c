/*
 * Adapts a PDS table row, or another IPeriodizable, into the item that the Garlevan periodizer
 * spreads over time. PeriodizableRow keeps a start and finish window, a calendar, a profile and an
 * index, and it builds its Values array fresh on each read. For a PDS table row without values it
 * derives one entry per PFP from the row's columns; otherwise it copies the wrapped item's
 * entries, negating them if asked. PeriodizableRowSplit wraps a PDS table row and narrows that
 * array to the single entry at its Index, so one field can be periodized on its own.
 */
using System;

using Garlevan.Project.Timephasing;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class PeriodizableRow : IPeriodizable
    {
        /// <summary>
        /// Secondary index, set only by the PDSTableRow constructor; it is zero otherwise.
        /// </summary>
        public int Index2 { get; private set; }

        protected DateTime gStart;      // Start of Period
        protected DateTime gFinish;     // End of Period

        protected string gCalendarID;

        /// <summary>
        /// The wrapped item that supplies the calendar, the values and the field lookups.
        /// </summary>
        protected IPeriodizable IPeriodizable;

        protected double gProgress = 0;
        /// <summary>
        /// Array length used by GetValues when the wrapped item is not a PDSTableRow.
        /// </summary>
        protected int gPFPListTotCount = 0;
        /// <summary>
        /// When true, GetValues negates each copied value.
        /// </summary>
        protected bool gCreateNegativeValues = false;

        protected string gLogSource;

        protected SpreadProfileCollection gSpreadProfileCollection;

        public PeriodizableRow()
        {
        }

        /// <summary>
        /// Chains to the general constructor with negation off, then registers this object as the
        /// row's last used wrapper.
        /// </summary>
        public PeriodizableRow(PDSTableRow pPDSTableRow, DateTime pStart, DateTime pFinish, double pProgress, int pIndex, int pIndex2, int pPFPListTotCount, string pProfileId, SpreadProfileCollection pSpreadProfileCollection, string pLogSource)
            : this(pPDSTableRow, pStart, pFinish, pProgress, pIndex, pPFPListTotCount, false, pProfileId, pSpreadProfileCollection, pLogSource)
        {
            pPDSTableRow.LastUsedPeriodizableRow = this;
            Index2 = pIndex2;
        }

        public PeriodizableRow(IPeriodizable pPeriodizableRow, DateTime pStart, DateTime pFinish, double pProgress, int pIndex, int pPFPListTotCount, bool pCreateNegativeValues, string pProfileId, SpreadProfileCollection pSpreadProfileCollection, string pLogSource)
        {
            IPeriodizable = pPeriodizableRow;
            gStart = pStart;
            // A finish before the start is clamped to the start; for example, a start on day 10
            // and a finish on day 5 give a zero-length window on day 10.
            if (pFinish < pStart)
                gFinish = pStart;
            else
                gFinish = pFinish;
            gProgress = pProgress;
            gCalendarID = pPeriodizableRow.CalendarID;
            Index = pIndex;
            ProfileId = pProfileId;
            gPFPListTotCount = pPFPListTotCount;
            gLogSource = pLogSource;
            gSpreadProfileCollection = pSpreadProfileCollection;
            gCreateNegativeValues = pCreateNegativeValues;
        }

        public DateTime Start
        {
            get { return gStart; }
        }

        public DateTime Finish
        {
            get { return gFinish; }
        }

        public double Progress
        {
            get { return gProgress; }
        }

        /// <summary>
        /// Every slot starts as an empty entry with SpreadType None, so any slot not filled below
        /// spreads nothing.
        /// </summary>
        protected PeriodizableData[] GetValues()
        {
            int lCount = gPFPListTotCount;

            if (IPeriodizable is PDSTableRow)
                lCount = ((PDSTableRow)IPeriodizable).GetPDSTable.PFPList.Count; // Use total PFP Count

            PDSPeriodizableData[] lResult = new PDSPeriodizableData[lCount];

            for (int i = 0; i < lCount; i++) // Use PFP count
            {
                lResult[i] = new PDSPeriodizableData(ProfileId, gLogSource);
                lResult[i].SpreadType = SpreadType.None;
            }

            // The PFP branch runs only when the wrapped PDS table row carries no values of its
            // own; values that are already set are copied in the other branch.
            if ((IPeriodizable.Values == null) && (IPeriodizable is PDSTableRow))
            {
                /* PDSTableRow */

                PDSTableRow lRow = (PDSTableRow)IPeriodizable;

                for (int i = 0; i < lCount; i++) // Use PFP count
                {
                    PFP lPFP = lRow.GetPDSTable.PFPList[i];

                    string lProfileId = ProfileId;
                    if (!gSpreadProfileCollection.ContainsKey(lProfileId))
                        lProfileId = "Linear";

                    PDSPeriodizableData lPeriodisableData = lResult[i];

                    SpreadType lSpreadType = SpreadType.None;

                    DateTime? lAltStart = null;
                    object lDt = null;
                    // If the alternate start names an existing column, it becomes that cell's
                    // date, or DateTime.MinValue when the cell is not a DateTime (for example
                    // DBNull). If no such column exists, a warning is logged and the date stays
                    // null.
                    if (!string.IsNullOrEmpty(lPFP.AltStartField))
                    {
                        if (lRow.Table.Columns.Contains(lPFP.AltStartField))
                        {
                            lDt = lRow[lPFP.AltStartField];

                            if (lDt is DateTime)
                                lAltStart = Convert.ToDateTime(lRow[lPFP.AltStartField]);
                            else
                                lAltStart = DateTime.MinValue;
                        }
                        else
                        {
                            Log.AddLogMessage(gLogSource, LogInfoType.Warning, String.Format("Alternate Spreadfields contain invalid Start field reference in Periodized Field '{0}' (Level {1}).", lPFP.Caption, lRow.Level));
                        }
                    }

                    DateTime? lAltFinish = null;
                    lDt = null;
                    // The alternate finish follows the same rules as the alternate start above.
                    if (!string.IsNullOrEmpty(lPFP.AltFinishField))
                    {
                        if (lRow.Table.Columns.Contains(lPFP.AltFinishField))
                        {
                            lDt = lRow[lPFP.AltFinishField];

                            if (lDt is DateTime)
                                lAltFinish = Convert.ToDateTime(lRow[lPFP.AltFinishField]);
                            else
                                lAltFinish = DateTime.MinValue;
                        }
                        else
                        {
                            Log.AddLogMessage(gLogSource, LogInfoType.Warning, String.Format("Alternate Spreadfields contain invalid Finish field reference in Periodized Field '{0}' (Level {1}).", lPFP.Caption, lRow.Level));
                        }
                    }

                    // A spread type is mapped only when each alternate field is either unset or
                    // resolved. A configured field naming a missing column leaves its date null,
                    // which forces SpreadType None.
                    if ((String.IsNullOrEmpty(lPFP.AltStartField) || (lAltStart.HasValue)) && (String.IsNullOrEmpty(lPFP.AltFinishField) || (lAltFinish.HasValue)))
                    {
                        // The five PFP spread types map one-to-one; any other value gives None.
                        switch (lPFP.SpreadType)
                        {
                            case PFPSpreadType.StartToFinish:
                                lSpreadType = SpreadType.StartToFinish;
                                break;
                            case PFPSpreadType.StartToTimeNow:
                                lSpreadType = SpreadType.StartToTimeNow;
                                break;
                            case PFPSpreadType.TimeNowToFinish:
                                lSpreadType = SpreadType.TimeNowToFinish;
                                break;
                            case PFPSpreadType.FinishToFinish:
                                lSpreadType = SpreadType.FinishToFinish;
                                break;
                            case PFPSpreadType.StartToStart:
                                lSpreadType = SpreadType.StartToStart;
                                break;
                            default:
                                lSpreadType = SpreadType.None;
                                break;
                        }
                    }
                    else
                    {
                        lSpreadType = SpreadType.None;
                    }

                    // Only rows that will spread read the column value; all other rows carry 0.
                    if (lSpreadType != SpreadType.None)
                        lPeriodisableData.Value = lRow.GetPDS_ColumnValue(lPFP.Index);
                    else
                        lPeriodisableData.Value = 0;

                    double lDurationPercent = 0;
                    lDt = null;
                    // Only a cell holding a Double is used. Any other content, or a missing column
                    // (which logs a warning), leaves the duration percent at 0.
                    if (!string.IsNullOrEmpty(lPFP.DurationPercentField))
                    {
                        if (lRow.Table.Columns.Contains(lPFP.DurationPercentField))
                        {
                            lDt = lRow[lPFP.DurationPercentField];

                            if (lDt is Double)
                                lDurationPercent = Convert.ToDouble(lRow[lPFP.DurationPercentField]);
                        }
                        else
                        {
                            Log.AddLogMessage(gLogSource, LogInfoType.Warning, String.Format("DurationPercent contain invalid field reference in Periodized Field '{0}' (Level {1}).", lPFP.Caption, lRow.Level));
                        }
                    }

                    lPeriodisableData.SpreadType = lSpreadType;
                    lPeriodisableData.ProfileID = ProfileId;
                    lPeriodisableData.AltStart = lAltStart;
                    lPeriodisableData.AltFinish = lAltFinish;
                    lPeriodisableData.DurationPercent = lDurationPercent;
                }
            }
            else
            {
                /* Resource Assignment Row */

                for (int i = 0; i < IPeriodizable.Values.Length; i++)
                {
                    // Entries map by position into the result array; a null entry leaves its slot
                    // at SpreadType None.
                    PeriodizableData lPeriodizableData = IPeriodizable.Values[i];

                    PDSPeriodizableData lPDSPeriodizableData = lResult[i];

                    if (lPeriodizableData != null)
                    {
                        lPDSPeriodizableData.Actual = lPeriodizableData.Actual;
                        lPDSPeriodizableData.ActualType = lPeriodizableData.ActualType;
                        lPDSPeriodizableData.ProfileID = lPeriodizableData.ProfileID;
                        lPDSPeriodizableData.SpreadType = lPeriodizableData.SpreadType;
                        lPDSPeriodizableData.AltStart = lPeriodizableData.AltStart;
                        lPDSPeriodizableData.AltFinish = lPeriodizableData.AltFinish;
                        lPDSPeriodizableData.DurationPercent = lPeriodizableData.DurationPercent;
                        // Example: with negation on, 12.5 is stored as -12.5; every other field is
                        // copied unchanged.
                        if (gCreateNegativeValues)
                            lPDSPeriodizableData.Value = -1 * lPeriodizableData.Value;
                        else
                            lPDSPeriodizableData.Value = lPeriodizableData.Value;
                    }
                    else
                        lPDSPeriodizableData.SpreadType = SpreadType.None;
                }
            }

            return lResult;
        }

        /// <summary>
        /// Recomputed on each read, so every access returns new entry objects.
        /// </summary>
        public virtual PeriodizableData[] Values
        {
            get { return GetValues(); }
        }

        public string CalendarID
        {
            get { return gCalendarID; }
        }

        public int Index { get; protected set; }

        public string ProfileId { get; protected set; }

        public string GetValue(string pField)
        {
            // A null or empty field name returns "" without consulting the wrapped item.
            if (String.IsNullOrEmpty(pField))
                return "";
            else
            {
                return IPeriodizable.GetValue(pField);
            }
        }
    }


    public class PeriodizableRowSplit : PeriodizableRow
    {
        /// <summary>
        /// Passes the row's own start and finish, zero progress and no negation, and uses pPFPIndex
        /// as Index. GetValues replaces the total count of 0 with the table's PFP count.
        /// </summary>
        public PeriodizableRowSplit(PDSTableRow pIPeriodizable, int pPFPIndex, string pProfileId, SpreadProfileCollection pSpreadProfileCollection, string pLogSource)
            : base(pIPeriodizable, pIPeriodizable.Start, pIPeriodizable.Finish, 0, pPFPIndex, 0, false, pProfileId, pSpreadProfileCollection, pLogSource)
        {
            gCalendarID = pIPeriodizable.CalendarID;
        }

        public override PeriodizableData[] Values
        {
            get
            {
                // Copies the chosen entry into a new single-element array.
                PDSPeriodizableData[] lResult = new PDSPeriodizableData[1];

                PeriodizableData[] lValues = base.GetValues();
                // Index picks the field; it must lie within the PFP list, or the array access
                // throws.
                PeriodizableData lPeriodizableData = lValues[this.Index];

                PDSPeriodizableData lPeriodisableData = new PDSPeriodizableData(ProfileId, gLogSource);

                if (lPeriodizableData != null)
                {
                    lPeriodisableData.Actual = lPeriodizableData.Actual;
                    lPeriodisableData.ActualType = lPeriodizableData.ActualType;
                    lPeriodisableData.ProfileID = lPeriodizableData.ProfileID;
                    lPeriodisableData.SpreadType = lPeriodizableData.SpreadType;
                    lPeriodisableData.AltStart = lPeriodizableData.AltStart;
                    lPeriodisableData.AltFinish = lPeriodizableData.AltFinish;
                    lPeriodisableData.DurationPercent = lPeriodizableData.DurationPercent;
                    // The value is copied as it is; negation never applies here because the
                    // constructor passes false.
                    lPeriodisableData.Value = lPeriodizableData.Value;
                }
                else
                    lPeriodisableData.SpreadType = SpreadType.None;

                lResult[0] = lPeriodisableData;

                return lResult;
            }
        }
    }
}
