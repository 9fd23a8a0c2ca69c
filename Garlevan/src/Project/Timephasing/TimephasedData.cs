/*
 * Keeps dated nullable values in a bindable list, with lookups by exact date and by nearest
 * earlier date. It can also find the maximum and the latest non-null item, and make a date-ordered
 * copy that merges duplicate dates. The list itself is unordered, so each lookup scans every item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Garlevan.Project.Timephasing
{
    public class TimephasedDataCollection : BindingList<TimephasedDataItem>
    {
        public string Name { get; set;}

        /// <summary>
        /// Compares the full DateTime, including the time of day, and returns the first match or
        /// null.
        /// </summary>
        public TimephasedDataItem GetItem(DateTime pDate)
        {
            foreach (TimephasedDataItem lData in this)
                if (lData.Date == pDate)
                    return lData;

            return null;
        }

        /// <summary>
        /// Only strictly earlier items count. On equal distance the item that comes first in the
        /// list wins.
        /// </summary>
        public TimephasedDataItem GetLastItemBefore(DateTime pDate)
        {
            TimephasedDataItem lRetVal = null;

            foreach (TimephasedDataItem lData in this)
            {
                if (lData.Date < pDate &&
                    ( lRetVal == null || pDate.Subtract(lData.Date).TotalDays < pDate.Subtract(lRetVal.Date).TotalDays))
                    lRetVal = lData;
            }

            return lRetVal;
        }

        /// <summary>
        /// Returns 0 when there is no earlier item, but null when the earlier item's Value is null.
        /// </summary>
        public double? GetLastValueBefore(DateTime pDate)
        {
            TimephasedDataItem lItem = GetLastItemBefore(pDate);

            if (lItem != null)
                return lItem.Value;
            else
                return 0;
        }

        /// <summary>
        /// Returns true when no Value is above zero. This includes null and negative values and an
        /// empty list, since comparing null is false.
        /// </summary>
        public bool IsAllDataZero()
        {
            bool lResult = true;

            foreach (TimephasedDataItem lData in this)
                if (lData.Value > 0)
                {
                    lResult = false;
                    break;
                }

            return lResult;
        }

        /// <summary>
        /// Starts at 0, so an empty or all-negative list returns 0 rather than null.
        /// </summary>
        public double? GetMaxValue()
        {
            double? lResult = 0;

            foreach (TimephasedDataItem lData in this)
                if (lData.Value > lResult)
                    lResult = lData.Value;

            return lResult;
        }

        /// <summary>
        /// Returns the latest-dated item with a non-null Value, or null if there is none. On equal
        /// dates the item earlier in the list is kept.
        /// </summary>
        public TimephasedDataItem GetLastItem()
        {
            TimephasedDataItem lResult = null;

            foreach (TimephasedDataItem lData in this)
                if (lData.Value != null)
                {
                    if (lResult == null)
                        lResult = lData;
                    else
                    {
                        if (lData.Date > lResult.Date)
                            lResult = lData;
                    }
                }

            return lResult;
        }

        /// <summary>
        /// Items with the same date are summed into the first one met. That object is shared with
        /// this list, so its Value also changes here. A null on either side makes the sum null.
        /// </summary>
        public TimephasedDataCollection GetSortedTimephasedDataCollection() 
        {
            TimephasedDataCollection retVal = new TimephasedDataCollection();

            retVal.Name = Name;

            SortedDictionary<DateTime, TimephasedDataItem> lTmpSortedList = new SortedDictionary<DateTime, TimephasedDataItem>();


            foreach (TimephasedDataItem lData in this)
            {
                if (!lTmpSortedList.ContainsKey(lData.Date)) 
                    lTmpSortedList.Add(lData.Date, lData);
                else
                {
                    TimephasedDataItem lData1 = lTmpSortedList[lData.Date];

                    lData1.Value = lData1.Value + lData.Value;
                }

            }

            foreach (TimephasedDataItem lTmp in lTmpSortedList.Values)
                retVal.Add(lTmp);

            return retVal;
        }
    }

    public class TimephasedDataItem
    {
        public DateTime Date { get; set;}
        
        public double? Value { get; set;}

        public double? Value2 
        { 
            get
            {
                return 0;
            }
            
        }

        public object Clone()
        {
            return new TimephasedDataItem() { Date = Date, Value = Value };
        }
    }
}
