using System.Data;
using System.Diagnostics;
using System.IO;
using DevExpress.XtraGrid.Views.Grid;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using Proteus.Data;

namespace SPPObjects
{
    /// <summary>
    /// A grid's rows as a planner layout file: the grid data table with its schema, written as
    /// "&lt;layout name&gt;.spp" in the temp folder.
    /// </summary>
    public class SPPLayout
    {
        private GridDataTable gGridDataTable;
        private string gName;

        public SPPLayout(PDSTableList pPDSTableList, GridView pGridView, GridDataTable pGridDataTable, string pName, Workspace pWorkspace)
        {
            gGridDataTable = pGridDataTable;
            gGridDataTable.TableName = gName = pName;
        }

        public string GenerateSPP(bool pLaunchFile, string pLogSource)
        {
            string lFilePath = Path.Combine(Path.GetTempPath(), gName + ".spp");
            gGridDataTable.WriteXml(lFilePath, XmlWriteMode.WriteSchema);
            BRAVEBEX.QA.Log.AddLogMessage(pLogSource, BRAVEBEX.QA.LogInfoType.Info, "Generated spp file from Grid.  Filename: " + lFilePath);
            if (pLaunchFile) Process.Start(lFilePath);
            return lFilePath;
        }
    }
}
