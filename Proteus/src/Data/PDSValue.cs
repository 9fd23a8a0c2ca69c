/*
 * One line of a value list: either a category line for a data set or a data line for one of its
 * series. Value turns the stored numbers into display text, picking one of four slots by Status,
 * ValueType and the unit's UseCalendar flag. The setters raise a change for Value whenever the
 * slot that feeds it may have changed, so bound controls refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

using BRAVEBEX.Proteus.Configuration;


namespace Proteus.Data
{
    public class PDSValue : INotifyPropertyChanged
    {
        #region NotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion NotifyPropertyChanged

        #region Properties
        private static NumberFormatInfo gProvider = new NumberFormatInfo();

        private String gName;
        private Color gColor;

        private RecordType gStatus = RecordType.Data;
        public RecordType Status
        {
            get
            {
                return gStatus;
            }
        }

        /// <summary>
        /// Raises a Value change only when the type really changes, since the type decides which
        /// slots Value reads.
        /// </summary>
        private ValueType gValueType = ValueType.Accumulated;
        public ValueType ValueType
        {
            get
            {
                return gValueType;
            }
            set
            {
                if (gValueType != value)
                {
                    gValueType = value;
                    this.OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Always raises a Value change, even when the same unit is set again, because UseCalendar
        /// chooses between slots.
        /// </summary>
        private ValueUnit gValueUnit = null;
        public ValueUnit ValueUnit
        {
            get
            {
                return gValueUnit;
            }
            set
            {
                gValueUnit = value;
                this.OnPropertyChanged("Value");
            }
        }

        public String Name
        {
            get
            {
                return gName;
            }
        }
        public Color Color
        {
            get
            {
                return gColor;
            }
        }


        /// <summary>
        /// Value1 and Value3 feed Value for accumulated lines (without and with the calendar), and
        /// Value2 and Value4 for periodic lines. For category lines, Value1 and Value2 are the
        /// counts shown. Every slot starts at -1; the constructor fills only Value1 and Value2, so
        /// Value3 and Value4 keep -1 until set.
        /// </summary>
        private Double? gValue1 = -1;
        public Double? Value1
        {
            get
            {
                return gValue1;
            }
            set
            {
                gValue1 = value;
                // Raises a change only while the type is Accumulated. The calendar flag is not
                // checked, so the change is raised for either slot of the pair.
                if (gValueType == ValueType.Accumulated)
                    this.OnPropertyChanged("Value");
            }
        }

        private Double? gValue2 = -1;
        public Double? Value2
        {
            get
            {
                return gValue2;
            }
            set
            {
                gValue2 = value;
                if (gValueType == ValueType.Periodic)
                    this.OnPropertyChanged("Value");
            }
        }

        private Double? gValue3 = -1;
        public Double? Value3
        {
            get
            {
                return gValue3;
            }
            set
            {
                gValue3 = value;
                if (gValueType == ValueType.Accumulated)
                    this.OnPropertyChanged("Value");
            }
        }

        private Double? gValue4 = -1;
        public Double? Value4
        {
            get
            {
                return gValue4;
            }
            set
            {
                gValue4 = value;
                if (gValueType == ValueType.Periodic)
                    this.OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Category lines show the first two slots as a pair: 12 and 40 give "(12 of 40)". Data
        /// lines show one slot: Value2 or Value4 for Periodic and Value1 or Value3 otherwise,
        /// taking the second of each pair when the unit uses the calendar. A null slot gives "N/A".
        /// "#,##0" rounds to whole numbers with the current culture's group separator, so 1234.6
        /// becomes 1,235 under comma grouping.
        /// </summary>
        public String Value
        {
            get
            {
                if (Status == RecordType.Category)
                {
                    if (gValue1.HasValue && gValue2.HasValue)
                        return "(" + gValue1.Value.ToString("#,##0") + " of " + gValue2.Value.ToString("#,##0") + ")";
                    else
                        return "N/A";
                }
                else
                {
                    // A missing unit counts as not using the calendar.
                    bool lUseCalendar = false;
                    if (gValueUnit != null)
                        lUseCalendar = gValueUnit.UseCalendar;

                    if (gValueType == ValueType.Periodic)
                    {
                        if (lUseCalendar == false)
                            if (gValue2.HasValue)
                                return gValue2.Value.ToString("#,##0");
                            else
                                return "N/A";
                        else
                        if (gValue4.HasValue)
                            return gValue4.Value.ToString("#,##0");
                        else
                            return "N/A";
                    }
                    else
                    {
                        if (lUseCalendar == false)
                            if (gValue1.HasValue)
                                return gValue1.Value.ToString("#,##0");
                            else
                                return "N/A";
                        else
                        if (gValue3.HasValue)
                            return gValue3.Value.ToString("#,##0");
                        else
                            return "N/A";
                    }
                }
            }
        }

        private Int32 gID = -1;
        public Int32 ID
        {
            get
            {
                return gID;
            }
        }
        /// <summary>
        /// ParentID stays -1 unless one is given; data lines built by PDSValueList.LoadData hold
        /// the ID of their category line.
        /// </summary>
        private Int32 gParentID = -1;
        public Int32 ParentID
        {
            get
            {
                return gParentID;
            }
        }

        private Int32 gIndex = -1;
        public Int32 Index
        {
            get
            {
                return gIndex;
            }
        }

        /// <summary>
        /// PFPIndex is -1 for category lines built by LoadData and the PFP's index for data lines.
        /// </summary>
        private Int32 gColID = -1;
        public Int32 PFPIndex
        {
            get
            {
                return gColID;
            }
        }
        #endregion

        #region Instance
        /// <summary>
        /// Chains to the full constructor with ParentID -1.
        /// </summary>
        public PDSValue(Int32 pIndex, Int32 pColID, String pName, Color pColor, RecordType pStatus, Double pValue1, Double pValue2, Int32 pID) : this(pIndex, pColID, pName, pColor, pStatus, pValue1, pValue2, pID, -1)
        {
        }
        public PDSValue(Int32 pIndex, Int32 pColID, String pName, Color pColor, RecordType pStatus, Double pValue1, Double pValue2, Int32 pID, Int32 pParentID)
        {
            gIndex = pIndex;

            gColID = pColID;
            gName = pName;
            gColor = pColor;
            gStatus = pStatus;
            gValue1 = pValue1;
            gValue2 = pValue2;
            gID = pID;
            gParentID = pParentID;
            gProvider.NumberDecimalDigits = 2;
        }

        #endregion
    }
}
