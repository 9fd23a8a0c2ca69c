/*
 * Represents one page of a split: the data rows that share one value of a split field, with that
 * value, its name and the index of the data set it came from. Pages sort by data set index, then
 * by value or name, so a list of them can be ordered with a plain Sort.
 */
#region

using System;
using System.Collections.Generic;

#endregion

namespace Proteus
{
    public class PageData : IComparable
    {
        private string gName = "";
        private List<BRAVEBEX.Proteus.Data.Data.PDSTableRow> gPDSTableRowList = new List<BRAVEBEX.Proteus.Data.Data.PDSTableRow>();
        private int gDataSetIndex = -1;

        public PageData(string pName, int pDataSetIndex)
        {
            gName = pName;
            gDataSetIndex = pDataSetIndex;
        }

        public string Name
        {
            get { return gName; }
        }

        public List<BRAVEBEX.Proteus.Data.Data.PDSTableRow> PDSTableRowList
        {
            get { return gPDSTableRowList; }
        }

        public int DataSetIndex
        {
            get { return gDataSetIndex; }
        }

        public Object Value { get; set; }

        /// <summary>
        /// Returns Value as text, or an empty string when Value is null or DBNull. The
        /// "&lt;blank&gt;" placeholder for an empty split value also comes back as an empty string,
        /// and the result never falls back to Name.
        /// </summary>
        public string GetValue()
        {
            String lStr = Name;
            if (Value != null && !(Value is System.DBNull))
            {
                lStr = Value.ToString();
                if (lStr == "<blank>") lStr = "";
            }
            else
                lStr = "";
            return lStr;
        }

        /// <summary>
        /// Lower data set indexes sort first. Within one index, two Double values compare by
        /// number, so 3.0 comes before 10.0 even though the name "10" sorts before "3" as text. Any
        /// other pair falls back to a culture-sensitive comparison of Name. Any argument that is
        /// not a PageData throws, including null.
        /// </summary>
        public int CompareTo(object pOther)
        {
            if (!(pOther is PageData)) throw new Exception("Can not compare to " + pOther.GetType());
            var lOtherPageData = (PageData)pOther;

            if (DataSetIndex > lOtherPageData.DataSetIndex)
            {
                return 1;
            }
            else if (DataSetIndex < lOtherPageData.DataSetIndex)
            {
                return -1;
            }
            else
            {
                if (this.Value is Double && lOtherPageData.Value is Double)
                {
                    Double lValue = (Double)this.Value;
                    Double lValueOther = (Double)lOtherPageData.Value;
                    if (lValue > lValueOther) return 1;
                    else if (lValue < lValueOther) return -1;
                    else return 0;
                }
                else
                    return Name.CompareTo(lOtherPageData.Name);
            }
        }
    }
}
