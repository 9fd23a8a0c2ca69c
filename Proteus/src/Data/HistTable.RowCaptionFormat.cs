/*
 * Holds the format HistTable uses to join a data set name with a series caption.
 */
using System;
using System.Data;

namespace Proteus.Data
{
    public partial class HistTable:
         DataTable
    {
        #region Properties
        private String gRowCaptionFormatString = "{0} - {1}";
        #endregion Properties
    }

}
