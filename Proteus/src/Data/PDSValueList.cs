/*
 * Holds the flat list of category and data lines behind a value panel and keeps them in step with
 * a HistTable. LoadData builds the lines from the data sets. UpdateData then fills each data
 * line's slots from the matching periodic and cumulated rows at one period column. SetValueType,
 * SetUnit and the ValueUnit property push display settings to every line so its Value text
 * changes, and GetValueAndUnitType describes the current settings as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;


using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;

using BRAVEBEX.QA;


namespace Proteus.Data
{
    public class PDSValueList : BindingList<PDSValue>
    {
        #region Properties

        /// <summary>
        /// Set by UpdateData and read only by GetValueAndUnitType.
        /// </summary>
        private String gDisplayUnit = "";

        private ValueUnit gValueUnit = null;
        public ValueUnit ValueUnit
        {
            get
            {
                return gValueUnit;
            }
            // Setting the unit also applies it to every current line.
            set
            {
                gValueUnit = value;
                SetUnit(value);
            }
        }

        private ValueType gValueType = ValueType.Accumulated;
        public ValueType ValueType
        {
            get
            {
                return gValueType;
            }
            // Changed only through SetValueType, which also updates every line.
            private set
            {
                gValueType = value;
            }
        }

        #endregion

        #region Methods
        public void LoadData(PDSTableList pPDSTableList, ActiveFilterStringList pActiveFilterStrings, String pLogSource)
        {
            Clear();

            int lRow = 0;
            int lLastFilterIndex = -1;
            for (int lPDSTableListIndex = 0; lPDSTableListIndex < pPDSTableList.Count; lPDSTableListIndex++)
            {
                PDSTable lPDSTable = pPDSTableList.GetPDSTable(lPDSTableListIndex);
                if (lPDSTable.PFPList.Count > 0)
                {
                    // Connect to parent
                    lLastFilterIndex = lRow;

                    // The row count before filtering becomes the category line's Value2, and the
                    // filtered count its Value1, shown as "(filtered of total)".
                    Int32 gAllAvailableRowCount = lPDSTable.Rows.Count;

                    var lFilteredDataView = default(DataView);
                    String lFilterString = "";

                    // If the filter lookup fails, the error is logged and the view is built with
                    // the empty filter string. If building the view also fails, the filtered count
                    // is 0.
                    try
                    {
                        lFilterString = pActiveFilterStrings.GetParentFilter(pPDSTableList, lPDSTable);
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogMessage(
                            pLogSource,
                        LogInfoType.Error,
                        String.Format("Level {0}, Invalid startup filter string {1}, {2}", lPDSTable.Index, lFilterString, GeneralUtil.GetCustomExceptionMessage(ex)));
                    }

                    try
                    {
                        lFilteredDataView = lPDSTable.GetFilteredDataView(lFilterString);
                    }
                    catch (Exception ex)
                    {
                        Log.AddLogMessage(pLogSource, LogInfoType.Error, String.Format("Level {0}, Invalid startup filter string {1}, {2}", lPDSTable.Index, lFilterString, GeneralUtil.GetCustomExceptionMessage(ex)));
                    }
                    var lAllAvailableRowCount = lFilteredDataView != null ? lFilteredDataView.Count : 0;

                    Add(new PDSValue(lPDSTableListIndex, -1, lPDSTable.Name, lPDSTable.Color, RecordType.Category, lAllAvailableRowCount, gAllAvailableRowCount, lRow++));

                    for (int lPFPListIndex = 0; lPFPListIndex < lPDSTable.PFPList.Count; lPFPListIndex++)
                    {
                        BRAVEBEX.Proteus.Configuration.Data.PFP lPFP = lPDSTable.PFPList[lPFPListIndex];
                        if (lPFP != null)
                        {
                            if (lPFP.HideFromUI == false)
                            {
                                // Transparency is subtracted from full alpha, so "40" gives alpha
                                // 215. An empty value leaves the bar opaque at 255, and an
                                // unparseable one is logged and does the same.
                                int lTransparency = 0;

                                if (String.IsNullOrEmpty(lPFP.BarTransparency) == false)
                                {
                                    try
                                    {
                                        lTransparency = Convert.ToInt32(lPFP.BarTransparency);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.AddLogMessage(pLogSource, LogInfoType.Error, String.Format("Level {0}, Invalid BarTransparency {1}, {2}", lPDSTable.Index, lPFP.BarTransparency, GeneralUtil.GetCustomExceptionMessage(ex)));
                                    }
                                }

                                // Data lines start with 0 in both slots until UpdateData replaces
                                // them. New lines have no ValueUnit until the unit is set on the
                                // list again.
                                Add(new PDSValue(lPDSTableListIndex, lPFP.Index, lPFP.Caption, ColorHelper.ColorFromString(lPFP.BarColor, 255 - lTransparency), RecordType.Data, 0, 0, lRow++, lLastFilterIndex));
                            }
                        }
                    }
                }
            }
            // The new entries show the list's value type, as SetValueType keeps them.
            SetValueType(ValueType);
        }

        /// <summary>
        /// For one period column, clears each data line's four slots and refills them from the
        /// HistTable rows found by data set index and PFPIndex. The periodic row writes Value2, or
        /// Value4 when the row was divided by hours per day, and the cumulated row writes Value1 or
        /// Value3 in the same way. Category lines keep their counts. Returns true when the list has
        /// any line.
        /// </summary>
        public bool UpdateData(HistTable pHistTable, HistDataColumn pHistDataColumn, string pDisplayUnit)
        {
            bool lResult = false;

            gDisplayUnit = pDisplayUnit;
            foreach (PDSValue lPDSValue in this)
            {
                // Clearing to null makes a line with no matching row, or with a cell that is not a
                // Double, show "N/A".
                if (lPDSValue.PFPIndex >= 0)
                    lPDSValue.Value1 = lPDSValue.Value2 = lPDSValue.Value3 = lPDSValue.Value4 = null;   // Clear the value first

                HistDataRow lPeriodicRow = pHistTable.FindRow(lPDSValue.Index, lPDSValue.PFPIndex, false);
                HistDataRow lAccumulatedRow = pHistTable.FindRow(lPDSValue.Index, lPDSValue.PFPIndex, true);

                // Value4 and Value3 are the slots PDSValue shows when the unit uses the calendar.
                // HistTable's engine path divides by hours per day when the unit is null or uses
                // the calendar.
                if (lPeriodicRow != null)
                {
                    if (lPeriodicRow[pHistDataColumn] is Double)
                    {
                        if (lPeriodicRow.DivideByHoursPerDay == false)
                        {
                            lPDSValue.Value2 = (Double)lPeriodicRow[pHistDataColumn];
                        }
                        else
                        {
                            lPDSValue.Value4 = (Double)lPeriodicRow[pHistDataColumn];
                        }
                    }
                }

                if (lAccumulatedRow != null)
                {
                    if (lAccumulatedRow[pHistDataColumn] is Double)
                    {
                        if (lAccumulatedRow.DivideByHoursPerDay == false)
                        {
                            lPDSValue.Value1 = (Double)lAccumulatedRow[pHistDataColumn];
                        }
                        else
                        {
                            lPDSValue.Value3 = (Double)lAccumulatedRow[pHistDataColumn];
                        }
                    }
                }

                lResult = true;
            }
            return lResult;
        }

        /// <summary>
        /// Copies the count pair from a category line to every category line in this list with the
        /// same data set Index; an input that is not a category line changes nothing.
        /// </summary>
        private bool UpdateCategory(PDSValue pPDSValue)
        {
            bool lResult = false;

            if (pPDSValue != null)
            {
                foreach (PDSValue lPDSValue in this)
                {
                    if ((lPDSValue.Index == pPDSValue.Index) && (pPDSValue.Status == RecordType.Category) && (lPDSValue.Status == RecordType.Category))
                    {
                        lPDSValue.Value1 = pPDSValue.Value1;
                        lPDSValue.Value2 = pPDSValue.Value2;
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Returns true whenever the input list is non-empty, whether or not any line matched.
        /// </summary>
        public bool UpdateCategory(List<PDSValue> pPDSValues)
        {
            bool lResult = false;

            if (pPDSValues != null)
            {
                if (pPDSValues.Count > 0)
                {
                    foreach (PDSValue lPDSValue in pPDSValues)
                    {
                        UpdateCategory(lPDSValue);
                    }
                    lResult = true;
                }
            }

            return lResult;
        }

        /// <summary>
        /// Each line raises a Value change only when its type actually changes.
        /// </summary>
        public void SetValueType(ValueType pValueType)
        {
            this.ValueType = pValueType;

            foreach (PDSValue lPDSValue in this)
            {
                lPDSValue.ValueType = pValueType;
            }
        }

        /// <summary>
        /// Each line raises a Value change even when its unit is unchanged.
        /// </summary>
        public void SetUnit(ValueUnit pValueUnit)
        {
            foreach (PDSValue lPDSValue in this)
            {
                lPDSValue.ValueUnit = pValueUnit;
            }
        }

        /// <summary>
        /// Returns an empty string for an empty list. Otherwise it joins the type word, the unit
        /// caption when a unit is set, and the display unit from the last UpdateData: Periodic with
        /// caption X and display unit Y gives "Periodic X for period Y".
        /// </summary>
        public string GetValueAndUnitType()
        {
            String lResult = "";

            if (this.Count > 0)
            {
                switch (ValueType)
                {
                    case ValueType.Periodic:
                        lResult = "Periodic";
                        break;
                    case ValueType.Accumulated:
                        lResult = "Cumulated";
                        break;
                }

                if (ValueUnit != null)
                    lResult = lResult + " " + ValueUnit.Caption;

                if (String.IsNullOrEmpty(gDisplayUnit) == false)
                    lResult = lResult + " for period " + gDisplayUnit;
            }

            return lResult;
        }
        #endregion

       
    }

  

   
}
