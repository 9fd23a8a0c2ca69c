/*
 * Holds one table cell's value together with the tooltip text shown for it; the constructor sets
 * both, and either can be replaced later through its property.
 */
using System;

namespace Proteus.Data
{
    public class HistCellData
    {
        #region Properties
        private Object gValue;
        public Object Value { get { return gValue; } set { gValue = value; } }

        private String gTooltip;
        public String Tooltip { get { return gTooltip; } set { gTooltip = value; } }

        #endregion Properties

        #region Instance

        public HistCellData(Object pValue, String pTooltip)
        {
            Value = pValue;
            Tooltip = pTooltip;
        }
        #endregion Instance
    }

}
