/*
 * A list of export definitions whose Find returns the first export whose EntityID equals the given
 * id, or null.
 */
using System.Collections.Generic;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    public class ExcelExports : List<ExcelExport>
    {

        public ExcelExport Find(string pEntityID)
        {
            ExcelExport lResult = null;
            foreach (ExcelExport i in this)
            {
                if (i.EntityID == pEntityID)
                {
                    lResult = i;
                    break;
                }
            }
            return lResult;
        }
    }
}
