/*
 * A list of cell entries that starts with a given number of null slots, so callers can assign
 * entries by index.
 */
using System.Collections.Generic;


namespace Proteus.Data
{
    public class HistCellDataList : List<HistCellData>
    {
        #region Methods

        #endregion Methods

        #region Instance

        public HistCellDataList(int pSize) : base()
        {
            for (int lIndex = 0; lIndex < pSize; lIndex++)
            {
                Add(null);
            }
        }

        #endregion Instance
    }

}
