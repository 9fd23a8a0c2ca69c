/*
 * Keeps a list of RefreshPDSTable objects for a main data set, one per PDSTable added together
 * with its timestamp column name. It stores the workspace title of that data set, and Clear
 * empties the list.
 */
using System.Collections.Generic;
using BRAVEBEX.Proteus.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class RefreshPDSTableList
    {
        MainDataSet gMainDataSet;
        List<RefreshPDSTable> gData = new List<RefreshPDSTable>();
        string gLogSource = "";

        public RefreshPDSTableList(MainDataSet pMainDataSet)
            : base()
        {
            gMainDataSet = pMainDataSet;
            gLogSource = gMainDataSet.Workspace.Title;
        }

        internal void Clear()
        {
            gData.Clear();
        }

        internal void Add(PDSTable pPDSTable, string pColumn_TimeStamp)
        {
            gData.Add(new RefreshPDSTable(pPDSTable, pColumn_TimeStamp));
        }
    }
}
