/*
 * Shows action buttons as a read-only tree with one "Actions" folder holding a node per button,
 * and runs a button's actions when its node's popup menu item is clicked. Each node keeps its
 * ActionButton, and that ActionButton's Tag keeps its ActionButtonData, which is how a click finds
 * the data to execute. Init must run first, because it stores the configuration and dataset the
 * click handler uses.
 */
using Proteus.Config;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Action;
using BRAVEBEX.Proteus.Data.Data;
using System.Collections.Generic;

namespace Proteus.Actions
{
    public class ActionObjectTree : ObjectTree
    {
        private QSConfiguration gConfiguration;

        public void Init(QSConfiguration pConfiguration, MainDataSet pMainDataSet, List<ActionButtonData> pActionButtonDataList)
        {
            gConfiguration = pConfiguration;
            gMainDataSet = pMainDataSet;

            AddActionButtons(pActionButtonDataList);
            InitTreeReadOnly();

            LoadPopupMenuItemClick += new ObjectTreePopupMenuItemClickEventHandler(ActionObjectTree_LoadPopupMenuItemClick);
        }

        private void ActionObjectTree_LoadPopupMenuItemClick(object sender, ObjectTreePopupMenuItemClickEventArgs e)
        {
            // UserData holds the ActionButton set in LoadData; Execute's result is not used here.
            ActionButton lActionButton = (ActionButton)e.FolderHierarchyData.UserData;
            if (lActionButton.Tag != null && lActionButton.Tag is ActionButtonData)
            {
                ((ActionButtonData)lActionButton.Tag).Execute(gMainDataSet, gConfiguration.Connections, GetLogSource());
            }
        }

        private int AddActionButtons(List<ActionButtonData> pActionButtonDataList)
        {
            int lCntParent = 0;

            lCntParent = LoadData(pActionButtonDataList);

            return lCntParent;
        }

        public int LoadData(List<ActionButtonData> pActionButtonDataList)
        {
            int lCount = 0;

            // Each call rebuilds the node list from scratch.
            gObjectDataList.Clear();
            // The root folder gets a new Guid and Guid.Empty as its parent; each button node uses
            // the root's ID as its parent.
            FolderHierarchyData lFolderDataList = new FolderHierarchyData(FolderType.Actions, System.Guid.NewGuid(), System.Guid.Empty, "Actions", "", false, 0, true);
            gObjectDataList.Add(lFolderDataList);

            foreach (ActionButtonData lABD in pActionButtonDataList)
            {
                // Entries with no ActionButton get no node.
                if (lABD.ActionButton != null)
                {
                    // This back-reference lets the popup handler reach the data from the node.
                    lABD.ActionButton.Tag = lABD;
                    FolderHierarchyData lFHD = new FolderHierarchyData(FolderType.Actions, System.Guid.NewGuid(), lFolderDataList.ID, lABD.ActionButton.Caption, "", false, 0, true);
                    lFHD.UserData = lABD.ActionButton;
                    gObjectDataList.Add(lFHD);
                }
            }
            return lCount;
        }

        /// <summary>
        /// Uses the workspace title, or "" when the configuration or the workspace is not set.
        /// </summary>
        private string GetLogSource()
        {
            if (gConfiguration != null && gConfiguration.Workspace != null)
                return gConfiguration.Workspace.Title;
            else
                return "";
        }
    }
}
