/*
 * Splits the rows of a data view into pages, one PageData for each distinct text form of a chosen
 * field's value, and keeps the pages sorted. Add fills the list and records the split field. The
 * Find overloads and FindName then look up a page by its name or its value.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;

#endregion

namespace Proteus
{
    public class PageDataDataList : List<PageData>
    {
        /// <summary>
        /// The field that has been used for the split
        /// </summary>
        public String SplitField { get; private set; }

        /// <summary>
        /// Find page by Name
        /// </summary>
        public PageData Find(string pName)
        {
            PageData lPageData = null;
            foreach (PageData lItem in this)
            {
                // Matches with culture-sensitive String.CompareTo, whereas FindName uses ordinal
                // ==. The first match wins, and null is returned when none is found.
                if (lItem.Name.CompareTo(pName) == 0)
                {
                    lPageData = lItem;
                    break;
                }
            }
            return lPageData;
        }

        /// <summary>
        /// Find page by Value
        /// </summary>
        public PageData Find(object pValue)
        {
            PageData lPageData = null;
            foreach (PageData lItem in this)
            {
                // With object operands, == is reference equality. A boxed number equal in value to
                // a page's Value but held in a different box does not match.
                if (lItem.Value == pValue)
                {
                    lPageData = lItem;
                    break;
                }
            }
            return lPageData;
        }


        /// <summary>
        /// Find page by Name
        /// </summary>
        public PageData FindName(string pName)
        {
            PageData lPageData = null;
            foreach (PageData lItem in this)
            {
                if (lItem.Name == pName)
                {
                    lPageData = lItem;
                    break;
                }
            }
            return lPageData;
        }

        /// <summary>
        /// Rebuilds the list from scratch and returns how many pages were created. It returns -1
        /// after logging when a row cannot be read, for example when pSplitField is not a column;
        /// the list then keeps the pages added before the error.
        /// </summary>
        public int Add(int pIndex, DataView pDataView, string pSplitField, string pLogSource)
        {
            int lCount = 0;
            Clear();

            SplitField = pSplitField;

            Object lObject = null;

            try
            {
                foreach (DataRowView lDataRowView in pDataView)
                {
                    // Every row in the view must be a PDSTableRow; any other row type throws and
                    // ends in the -1 path.
                    PDSTableRow lDataRow = (PDSTableRow)lDataRowView.Row;

                    lObject = lDataRow[pSplitField];
                    string lValueStr = null;
                    if (lObject != null && lObject != System.DBNull.Value)
                    {
                        if (lObject is double || lObject is Single)
                        {
                            // Floating-point values become pages by their rounded integer text.
                            // Both 2.4 and 2.0 land on page "2", whose Value is the first of them
                            // seen. Convert.ToInt32 rounds halves to even, so 2.5 gives "2" and
                            // 3.5 gives "4".
                            lValueStr = System.Convert.ToString(System.Convert.ToInt32(lObject));
                        }
                        else
                        {
                            lValueStr = SQL.SqlFormat(lObject, DatabaseType.MSAccess).Trim(new char[] { '\'' });
                            // Null, DBNull and values that format to an empty string all share the
                            // "<blank>" page.
                            if (string.IsNullOrEmpty(lValueStr)) lValueStr = "<blank>";
                        }
                    }
                    else
                        lValueStr = "<blank>";

                    // The string argument binds to the Find(string) overload, so rows are grouped
                    // by their text form rather than by their raw value.
                    PageData lPageData = Find(lValueStr);

                    if (lPageData == null)
                    {
                        lPageData = new PageData(lValueStr, pIndex);
                        lPageData.Value = lObject;
                        this.Add(lPageData);
                        lCount++;
                    }

                    lPageData.PDSTableRowList.Add(lDataRow);
                }

                // Every page here carries the same pIndex, so the order comes only from
                // PageData.CompareTo's value or name comparison.
                Sort();

                return lCount;

            }
            catch (Exception e)
            {
                Log.AddLogMessage(pLogSource, LogInfoType.Error, "Error when creating split histogram: Most likely the splitfield '" + pSplitField + "' does not exist this dataser.  Windows message: " + GeneralUtil.GetCustomExceptionMessage(e));
                return -1;
            }
        }
    }
}
