/*
 * Wraps an ActionButtonData in a DevExpress toolbar button that keeps the dataset, connections and
 * log source that Execute needs, so a click runs the button's actions without any other context.
 * ActionButtonItemList builds these buttons and gives each one the next ID in sequence.
 */
using DevExpress.XtraBars;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data.Data;
using System.Collections.Generic;

namespace Proteus.Actions
{
    public class ActionButtonItem : BarLargeButtonItem
    {
        private ActionButtonData gActionButtonData;
        private MainDataSet gMainDataSet;
        private DataConnectionCollection gDataConnectionCollection;
        private string gLogSource;

        public ActionButtonData ActionButtonData
        {
            get { return gActionButtonData; }
            set { gActionButtonData = value; }
        }

        /// <summary>
        /// pActionButtonData.ActionButton must be set, because the caption and tooltip are read
        /// from it. The ID also forms the name, so 7 gives "ActionButton7".
        /// </summary>
        public ActionButtonItem(ActionButtonData pActionButtonData, MainDataSet pMainDataSet, DataConnectionCollection pDataConnectionCollection, int pID, string pLogSource)
            : base()
        {
            gActionButtonData = pActionButtonData;
            gMainDataSet = pMainDataSet;
            gDataConnectionCollection = pDataConnectionCollection;
            gLogSource = pLogSource;

            Border = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            Caption = pActionButtonData.ActionButton.Caption;
            Hint = pActionButtonData.ActionButton.ToolTip;
            Id = pID;
            Name = "ActionButton" + pID;
            Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

            this.ItemClick += new ItemClickEventHandler(ActionButton_ItemClick);
        }

        /// <summary>
        /// Discards Execute's result, whether a count or -1.
        /// </summary>
        void ActionButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            gActionButtonData.Execute(gMainDataSet, gDataConnectionCollection, gLogSource);
        }

        /// <summary>
        /// Performs the same run as a click but returns the number of completed actions, or -1 when
        /// one stopped.
        /// </summary>
        public int Execute()
        {
            return gActionButtonData.Execute(gMainDataSet, gDataConnectionCollection, gLogSource);
        }

    }

    public class ActionButtonItemList : List<ActionButtonItem>
    {
        /// <summary>
        /// Each Add uses this value and then increments it, so starting at 10 the first two buttons
        /// get 10 and 11.
        /// </summary>
        private int gNextID = 0;

        public ActionButtonItemList(int pNextID)
            : base()
        {
            gNextID = pNextID;
        }

        public ActionButtonItem Add(ActionButtonData pActionButtonData, MainDataSet pMainDataSet, DataConnectionCollection pDataConnectionCollection, string pLogSource)
        {
            ActionButtonItem lABI = new ActionButtonItem(pActionButtonData, pMainDataSet, pDataConnectionCollection, gNextID, pLogSource);
            gNextID++;
            // Resolves to List<ActionButtonItem>.Add, because the argument is an ActionButtonItem.
            Add(lABI);
            return lABI;
        }

    }
}
