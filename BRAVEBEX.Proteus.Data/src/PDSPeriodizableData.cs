/*
 * Wraps one PDSTableRow and one PFP configuration entry as a PeriodizableData item for
 * timephasing. Value, DurationPercent, SpreadType, AltStart and AltFinish are each read from the
 * row the first time they are asked for, then cached behind a flag. Any setter stores its value
 * and sets that flag, so later reads never go back to the row. The getters depend on each other:
 * the first read of Value reads SpreadType, which in turn may read AltStart and AltFinish. Only
 * the second constructor sets PDSTableRow and PFP, which these lazy getters read.
 */
using System;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class PDSPeriodizableData : Garlevan.Project.Timephasing.PeriodizableData
    {
        public PDSTableRow PDSTableRow { get; private set; }
        /// <summary>
        /// PFP.Index is the position passed to PDSTableRow.GetPDS_ColumnValue, and the Alt*Field
        /// and DurationPercentField names are looked up as columns of the same row.
        /// </summary>
        private Configuration.Data.PFP PFP { get; set; }

        private String LogSource { get; set; }

        #region Caching Values
        /// <summary>
        /// Cache flag for Value; it stays false until the first read or any assignment.
        /// </summary>
        private bool gCalculatedValue = false;

        /// <summary>
        /// Value to be used in SpreadFields. If 'SpreadType' is 'None' the value will be returned as 0.
        /// </summary>
        public override Double Value
        {
            get
            {
                // GetPDS_ColumnValue returns 0 in several cases: the index is past the PFP list,
                // the entry is not a field, the cell is DBNull, or the conversion throws. So a
                // cached 0 can mean missing data as well as a real zero.
                if (!gCalculatedValue)
                {
                    // A None spread type forces 0 even when the column holds a number. This
                    // includes the case where the SpreadType getter downgrades to None because of
                    // a missing alternate column.
                    if (SpreadType != Garlevan.Project.Timephasing.SpreadType.None)
                        base.Value = this.PDSTableRow.GetPDS_ColumnValue(PFP.Index);
                    else
                        base.Value = 0;

                    gCalculatedValue = true;
                }
                return base.Value;
            }
            set
            {
                // Setting the flag first means a later read returns this assigned value instead of
                // reloading the column.
                gCalculatedValue = true;
                base.Value = value;
            }
        }

        private bool gCalculatedDurationPercent = false;
        private Double gDurationPercent = 0;
        /// <summary>
        /// Value to be used for DurationPercent. Defaults to zero, but may be retrieved from a local property
        /// Only used when SpreadType is 'UseDurationPercent'
        /// </summary>
        public override Double DurationPercent
        {
            get
            {
                if (!gCalculatedDurationPercent)
                {
                    if (PFP != null && !String.IsNullOrEmpty(PFP.DurationPercentField))
                    {
                        object oPercent = PDSTableRow[PFP.DurationPercentField];
                        // Only a boxed Double is taken. DBNull, a missing DurationPercentField or
                        // any other numeric type leaves the default 0.
                        if (oPercent is Double)
                            gDurationPercent = (Double)oPercent;
                    }
                    gCalculatedDurationPercent = true;
                }
                return gDurationPercent;
            }
            set
            {
                gCalculatedDurationPercent = true;
                gDurationPercent = value;
            }
        }



        private Garlevan.Project.Timephasing.SpreadType gSpreadType = Garlevan.Project.Timephasing.SpreadType.None;
        private bool gCalculatedSpreadType = false;
        /// <summary>
        /// A value derived from this object's Row/Table/Assignment/PFP configurations 
        /// - or - configured at the time of instantiation, depending on how it was created.
        /// </summary>
        public override Garlevan.Project.Timephasing.SpreadType SpreadType
        {
            get
            {
                if (!gCalculatedSpreadType)
                {
                    // This is a downgrade only: it can turn a configured type into None but never
                    // sets any other type. AltStart or AltFinish is null only when the named
                    // column is absent from the table. A present but non-date cell gives MinValue
                    // instead, so it does not force None. For example, if AltStartField names a
                    // column the table lacks, AltStart is null, the type becomes None, and Value
                    // reads as 0.
                    if ((!String.IsNullOrEmpty(PFP.AltStartField) && !AltStart.HasValue) ||
                        (!String.IsNullOrEmpty(PFP.AltFinishField) && !AltFinish.HasValue))
                    {
                        gSpreadType = Garlevan.Project.Timephasing.SpreadType.None;
                    }
                    gCalculatedSpreadType = true;
                }
                return gSpreadType;
            }
            set
            {
                gCalculatedSpreadType = true;
                gSpreadType = value;
            }
        }

        private DateTime? gAltStart = default(DateTime?);
        private bool gCalculatedAltStart = false;
        public override Nullable<DateTime> AltStart
        {
            get
            {
                if (!gCalculatedAltStart)
                {
                    object oAltStart = null;
                    if (!String.IsNullOrEmpty(PFP.AltStartField))
                    {
                        if (PDSTableRow.Table.Columns.Contains(PFP.AltStartField))
                        {
                            oAltStart = PDSTableRow[PFP.AltStartField];
                            // Any non-DateTime cell, including DBNull, becomes MinValue rather
                            // than null.
                            if (oAltStart is DateTime)
                                gAltStart = Convert.ToDateTime(PDSTableRow[PFP.AltStartField]);
                            else
                                gAltStart = DateTime.MinValue;
                        }
                        else
                        {
                            // gAltStart stays null here, which drives the SpreadType downgrade.
                            // The flag below is still set, so this error is logged at most once
                            // per object.
                            BRAVEBEX.QA.Log.AddLogMessage(LogSource, QA.LogInfoType.Error, String.Format("Alternate Spreadfields contain invalid Start field reference in Periodized Field '{0}' (Level {1}).", PFP.Caption, PDSTableRow.Level));
                        }
                    }
                    // With no AltStartField configured, the cached result is null, and SpreadType
                    // ignores it because that check needs a field name.
                    gCalculatedAltStart = true;
                }
                return gAltStart;
            }

            set
            {
                gCalculatedAltStart = true;
                gAltStart = value;
            }
        }

        private DateTime? gAltFinish = default(DateTime?);
        private bool gCalculatedAltFinish = false;
        public override Nullable<DateTime> AltFinish
        {
            get
            {
                if (!gCalculatedAltFinish)
                {
                    object oAltFinish = null;
                    if (!String.IsNullOrEmpty(PFP.AltFinishField))
                    {
                        if (PDSTableRow.Table.Columns.Contains(PFP.AltFinishField))
                        {
                            oAltFinish = PDSTableRow[PFP.AltFinishField];
                            // As with AltStart, a DBNull or other non-date value becomes MinValue.
                            if (oAltFinish is DateTime)
                                gAltFinish = Convert.ToDateTime(PDSTableRow[PFP.AltFinishField]);
                            else
                                gAltFinish = DateTime.MinValue;
                        }
                        else
                        {
                            // gAltFinish stays null, which makes the SpreadType getter return
                            // None.
                            BRAVEBEX.QA.Log.AddLogMessage(LogSource, QA.LogInfoType.Error, String.Format("Alternate Spreadfields contain invalid Finish field reference in Periodized Field '{0}' (Level {1}).", PFP.Caption, PDSTableRow.Level));
                        }
                    }
                    gCalculatedAltFinish = true;
                }
                return gAltFinish;
            }

            set
            {
                gCalculatedAltFinish = true;
                gAltFinish = value;
            }
        }


        #endregion

        /// <summary>
        /// Minimal Constructor.  Values in this object can be set by its owner.
        /// </summary>
        public PDSPeriodizableData(string pProfileId, string pLogSource) : base()
        {
            // This constructor sets only ProfileID and LogSource; the row and PFP stay null.
            this.ProfileID = pProfileId;
            this.LogSource = pLogSource;
        }

        /// <summary>
        /// An Instantiation Constructor which obtains primary values from configured information.
        /// </summary>
        public PDSPeriodizableData(PDSTableRow pPDSTableRow, Configuration.Data.PFP pPFP, string pProfileId, string pLogSource)
        {
            this.PDSTableRow = pPDSTableRow;
            this.PFP = pPFP;

            // Setting SpreadType here marks it as already calculated, so the flag is cleared after
            // the switch to let the alternate-field check in the getter run.
            switch (pPFP.SpreadType)
            {
                case Configuration.Data.PFPSpreadType.StartToFinish:
                    this.SpreadType = Garlevan.Project.Timephasing.SpreadType.StartToFinish;
                    break;
                case Configuration.Data.PFPSpreadType.StartToTimeNow:
                    this.SpreadType = Garlevan.Project.Timephasing.SpreadType.StartToTimeNow;
                    break;
                case Configuration.Data.PFPSpreadType.TimeNowToFinish:
                    this.SpreadType = Garlevan.Project.Timephasing.SpreadType.TimeNowToFinish;
                    break;
                case Configuration.Data.PFPSpreadType.FinishToFinish:
                    this.SpreadType = Garlevan.Project.Timephasing.SpreadType.FinishToFinish;
                    break;
                case Configuration.Data.PFPSpreadType.StartToStart:
                    this.SpreadType = Garlevan.Project.Timephasing.SpreadType.StartToStart;
                    break;
                // Any other PFPSpreadType value maps to None, and so Value will read as 0.
                default:
                    this.SpreadType = Garlevan.Project.Timephasing.SpreadType.None;
                    break;
            }
            gCalculatedSpreadType = false;
            this.ProfileID = pProfileId;
            this.LogSource = pLogSource;
        }
    }
}
