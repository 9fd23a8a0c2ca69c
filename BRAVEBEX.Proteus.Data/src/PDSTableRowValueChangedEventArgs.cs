/*
 * Event data that carries the PDS table rows whose values changed; one constructor seeds the list
 * with a single row and the other with the contents of a given list.
 */
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class PDSTableRowValueChangedEventArgs : EventArgs
    {
        public List<PDSTableRow> PDSTableRowList
        {
            get { return gPDSTableRowList; }
            set { gPDSTableRowList = value; }
        }
        private List<PDSTableRow> gPDSTableRowList = new List<PDSTableRow>();

        public PDSTableRowValueChangedEventArgs(PDSTableRow pPDSTableRow)
        {
            gPDSTableRowList.Add(pPDSTableRow);
        }

        /// <summary>
        /// Copies the items into this object's own list, so later changes to the caller's list are
        /// not seen here.
        /// </summary>
        public PDSTableRowValueChangedEventArgs(List<PDSTableRow> pPDSTableRowList)
        {
            gPDSTableRowList.AddRange(pPDSTableRowList);
        }
    }
}
