using DevExpress.XtraCharts;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using BRAVEBEX.Proteus.Configuration;


using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Util;


using BRAVEBEX.QA;


using DevExpress.XtraGrid.Views.Layout;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus.Data
{
    public partial class HistTable:
         DataTable
    {
        #region Sorting

        /// <summary>
        /// Orders series by Value when both sides have one, otherwise by Caption. A series with a
        /// Value is ranked ahead of one without; a pair with no Values falls back to caption order.
        /// </summary>
        private class SeriesDataComparer : IComparer
        {
            int IComparer.Compare(Object x, Object y)
            {
                SeriesData c = (SeriesData)x;
                SeriesData d = (SeriesData)y;
                int result = 0;
                bool isCompared = false;

                bool cValueNull = c.Value == null || (c.Value is DBNull);
                bool dValueNull = d.Value == null || (d.Value is DBNull);

                // Compare values when both are set
                if (!cValueNull && !dValueNull)
                {
                    // Comparer.Default needs both values to be mutually comparable, so mixed value
                    // types throw ArgumentException during the sort.
                    result = Comparer.Default.Compare(c.Value, d.Value);
                    isCompared = true;
                }
                else if (cValueNull != dValueNull)
                {
                    result = cValueNull ? 1 : -1;
                    isCompared = true;
                }

                if (!isCompared)
                    result = Comparer.Default.Compare(c.Caption, d.Caption);

                return result;
            }

        }
        #endregion Sorting
    }

}
