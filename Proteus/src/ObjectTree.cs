/*
 * Shows a two-level folder and item tree bound to gObjectDataList, and turns actions on its rows
 * into events that carry the matching FolderHierarchyData. An Init overload must run first: it
 * stores the folder type, creator and admin flag, then loads the list and binds it. A plain
 * right-click on a cell focuses that row, sets button visibility from ShownPopupButtons and the
 * gDefault… fields, and opens the menu. The menu's Popup handler then narrows that choice by row
 * level and by whether the folder is public. Menu handlers map the focused node's Id into
 * gObjectDataList, confirm or prompt, update the list or tree, and raise their event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.Utils;

using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus
{
    /// <summary>
    /// User control that lists saved items in a two-level tree. Level 0 rows are folders and level
    /// 1 rows are items. Each node's Id is used as an index into gObjectDataList, so the tree must
    /// stay bound to that list for lookups to hit the right entry.
    /// </summary>
    public class ObjectTree : UserControl
    {
		/// <summary>
		/// Set by every Init overload. It forms the dialog captions ("Add …", "Copy …"), the
		/// tooltip title, and the folder type given to gObjectDataList.Add for new items and
		/// copies.
		/// </summary>
		protected FolderType gFolderType;
        /// <summary>
        /// Base colour for the folder-row gradient in CustomDrawNodeCell. It can be changed through
        /// FolderRowColor.
        /// </summary>
        private Color gFolderColor = System.Drawing.Color.Silver;
        /// <summary>
        /// These four colours paint item rows in CustomDrawNodeCell. The back colour and the fore
        /// colour switch only on Node.Selected.
        /// </summary>
        private Color gNonFolderBackColor_Unselected = System.Drawing.Color.White;
        private Color gNonFolderBackColor_Selected = System.Drawing.Color.Blue;
        private Color gNonFolderForeColor_Unselected = System.Drawing.Color.Black;
        private Color gNonFolderForeColor_Selected = System.Drawing.Color.White;

        /// <summary>
        /// Created with the control, filled by LoadData in an InitTree variant and bound as the
        /// tree's DataSource. Every handler indexes it by TreeListNode.Id, so before Init it is
        /// empty and such lookups have nothing to hit.
        /// </summary>
        protected FolderHierarchyDataList gObjectDataList = new FolderHierarchyDataList();
        /// <summary>
        /// Set only by the two Init overloads that take a MainDataSet. Every other overload leaves
        /// it null.
        /// </summary>
        protected MainDataSet gMainDataSet = null;

        /// <summary>
        /// Assigned only by the two Init overloads that take explicit level and index counts. The
        /// MainDataSet and read-only overloads keep the value 1.
        /// </summary>
        protected int gNoLevels = 1;
        protected int gNoIndexes = 1;

        /// <summary>
        /// Given to UserData.Clone in Copy, so a copied item's data is created in this user's name.
        /// The read-only Init leaves it empty.
        /// </summary>
        protected string gCreatedBy = "";
        /// <summary>
        /// Read through IsAdmin. In the Popup handler it decides whether public folders allow Add
        /// and item editing, and Copy passes it to the edit dialog.
        /// </summary>
        private bool  gIsAdmin = false;

        /// <summary>
        /// Baseline visibility that MouseUp gives Rename, Save, Delete and Add when
        /// ShownPopupButtons includes them. Only the InitTreeReadOnly variants lower these fields
        /// to Never, and nothing shown raises them again.
        /// </summary>
        private DevExpress.XtraBars.BarItemVisibility gDefaultEditObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Always;
        private DevExpress.XtraBars.BarItemVisibility gDefaultSaveObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Always;
        private DevExpress.XtraBars.BarItemVisibility gDefaultDeleteObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Always;
        private DevExpress.XtraBars.BarItemVisibility gDefaultAddBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Always;

		/// <summary>
		/// The node that had focus before a right-click moved focus to the clicked row. MouseUp
		/// writes it, and it only means something while gNeedRestoreFocusedObject is true.
		/// </summary>
		protected TreeListNode gSavedFocusedObject;

		#region Event Handling

        /// <summary>
        /// Arguments for CustomToolTip. The handler gets them by ref, so it can edit ToolTipText or
        /// swap in a new instance.
        /// </summary>
        public class ObjectTreeCustomToolTipEventArgs
        {
            private FolderHierarchyData gFolderHierarchyData;

			/// <summary>
			/// Holds the formatted description, creator and date text when the event is raised.
			/// Whatever the handler leaves here becomes the tooltip body.
			/// </summary>
			public string ToolTipText = "";

			public ObjectTreeCustomToolTipEventArgs(FolderHierarchyData pFolderHierarchyData, string pToolTipText)
			{
				gFolderHierarchyData = pFolderHierarchyData;
				ToolTipText = pToolTipText;
			}

        }

        /// <summary>
        /// Passed by ref so a handler can replace the tooltip text, or the whole args object,
        /// before it is shown.
        /// </summary>
        public delegate void ObjectTreeCustomToolTipEventHandler(object sender, ref ObjectTreeCustomToolTipEventArgs e);
        /// <summary>
        /// Raised from GetActiveObjectInfo only while the mouse is over the Name cell of a
        /// non-folder row whose item has UserData.
        /// </summary>
        public event ObjectTreeCustomToolTipEventHandler CustomToolTip;

        /// <summary>
        /// Base arguments for menu events. They name the menu action, and let a handler cancel it
        /// or hand over UserData.
        /// </summary>
        public class ObjectTreePopupMenuItemCancelEventArgs
        {
            private string gMenuItem;

			private bool gCancel = false;
			/// <summary>
			/// Read only after AddBeforePopupMenuItemClick, where true stops the add, and after
			/// DeletePopupMenuItemClick, where true skips gObjectDataList.Delete. The other events
			/// ignore it.
			/// </summary>
			public bool Cancel { get => gCancel; set => gCancel = value; }

            /// <summary>
            /// Only the Add path reads it. A non-null value set by an AddBeforePopupMenuItemClick
            /// handler replaces the dialog and ends up as the new item's UserData.
            /// </summary>
            public UserData UserData { get; set; }
            /// <summary>
            /// Assignments are ignored. The value is fixed by the constructor, for example "Add",
            /// "Edit", "Load", "Save", "Delete", "Copy" or "NodeClick".
            /// </summary>
            public string MenuItem { get => gMenuItem; set { } }

			public ObjectTreePopupMenuItemCancelEventArgs(string pMenuItem)
			{
				gMenuItem = pMenuItem;
			}

        }

        /// <summary>
        /// Adds the affected item to the menu arguments. Every click event after an action, and
        /// ItemNodeClick, uses this type.
        /// </summary>
        public class ObjectTreePopupMenuItemClickEventArgs: ObjectTreePopupMenuItemCancelEventArgs
        {
            private FolderHierarchyData gFolderHierarchyData;

			public ObjectTreePopupMenuItemClickEventArgs(FolderHierarchyData pFolderHierarchyData, string pMenuItem): base(pMenuItem)
			{
				gFolderHierarchyData = pFolderHierarchyData;
            }

            /// <summary>
            /// Assignments are ignored. The item is fixed by the constructor.
            /// </summary>
            public FolderHierarchyData FolderHierarchyData { get => gFolderHierarchyData; set { } }
        }

        public delegate void ObjectTreeMouseItemClickEventHandler(object sender, ObjectTreePopupMenuItemClickEventArgs e);
        /// <summary>
        /// Raised by MouseClick with the menu text "NodeClick", but only for a focused level 1 row
        /// whose item has UserData.
        /// </summary>
        public event ObjectTreeMouseItemClickEventHandler ItemNodeClick;

        public delegate void ObjectTreePopupMenuItemClickCancelEventHandler(object sender, ObjectTreePopupMenuItemCancelEventArgs e);
        /// <summary>
        /// Raised first in the Add handler, before the target folder is looked up or any dialog
        /// opens. At that point no item exists, so these arguments carry no FolderHierarchyData.
        /// </summary>
        public event ObjectTreePopupMenuItemClickCancelEventHandler AddBeforePopupMenuItemClick;

        public delegate void ObjectTreePopupMenuItemClickEventHandler(object sender, ObjectTreePopupMenuItemClickEventArgs e);
        /// <summary>
        /// Each of these events is raised by one handler after its own checks pass. Add, Copy and
        /// Edit fire after the list has already changed. Delete fires after the tree node is
        /// removed but before the list entry is. Load, Save, SaveAsDefault and RestoreDefault
        /// change nothing themselves.
        /// </summary>
        public event ObjectTreePopupMenuItemClickEventHandler AddPopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler EditPopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler CopyPopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler LoadPopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler SavePopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler DeletePopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler SaveAsDefaultPopupMenuItemClick;
        public event ObjectTreePopupMenuItemClickEventHandler RestoreDefaultPopupMenuItemClick;

        /// <summary>
        /// Carries the edited item together with the node that focus is leaving, since the change
        /// is reported only on that transition.
        /// </summary>
        public class ObjectTreeCellValueChangedEventArgs
        {
            private FolderHierarchyData gFolderHierarchyData;
            private TreeListNode gTreeListNode;

            public FolderHierarchyData FolderHierarchyData { get => gFolderHierarchyData; set { } }
            public TreeListNode TreeListNode { get => gTreeListNode; set { } }

			public ObjectTreeCellValueChangedEventArgs(FolderHierarchyData pFolderHierarchyData, TreeListNode pTreeListNode)
			{
				gFolderHierarchyData = pFolderHierarchyData;
				gTreeListNode = pTreeListNode;
			}

        }

        public delegate void ObjectTreeCellValueChangedEventHandler(object sender, ObjectTreeCellValueChangedEventArgs e);
        /// <summary>
        /// Raised only from FocusedNodeChanged for a dirty item whose name is unique, not from the
        /// in-place cell edit itself.
        /// </summary>
        public event ObjectTreeCellValueChangedEventHandler CellValueChanged;
        /// <summary>
        /// Re-raised with the tree as sender and the tree's own arguments after the new node's Tag
        /// has been set to the item's UserData.
        /// </summary>
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        /// <summary>
        /// Raised for the Enter key on an item row, with the tree as sender and the item's UserData
        /// in the focused node's Tag.
        /// </summary>
        public event KeyPressEventHandler KeyEnterPress;

        /// <summary>
        /// Carries the item that was just added to gObjectDataList.
        /// </summary>
        public class BeforeShowObjectEventEventArgs
        {
            private FolderHierarchyData gFolderHierarchyData;
			public BeforeShowObjectEventEventArgs(FolderHierarchyData pFolderHierarchyData)
			{
				gFolderHierarchyData = pFolderHierarchyData;
			}

            public FolderHierarchyData FolderHierarchyData { get => gFolderHierarchyData; set { } }
        }

        public delegate void BeforeShowObjectEventHandler(object sender, BeforeShowObjectEventEventArgs e);
        /// <summary>
        /// Raised from the ListChanged handler. That handler exists only after the image-list Init,
        /// so with any other Init this event never fires.
        /// </summary>
        public event BeforeShowObjectEventHandler BeforeShowObject;

		#endregion

		#region Properties

		/// <summary>
		/// CustomDrawNodeCell reads this on every paint, so a new colour shows on the next repaint
		/// of folder rows.
		/// </summary>
		public Color FolderRowColor { get => gFolderColor; set => gFolderColor = value; }

		/// <summary>
		/// MouseUp tests each button's flag with a bitwise AND. A button whose flag is not fully
		/// contained in this value is hidden, whatever its gDefault… field says.
		/// </summary>
		public ShownPopupButtons ShownPopupButtons { get; set; }

		/// <summary>
		/// Assignments are ignored. The folder type is set only through Init.
		/// </summary>
		public FolderType FolderType { get => gFolderType; set { } }

		/// <summary>
		/// Assignments are ignored.
		/// </summary>
		public FolderHierarchyData DefaultFolderHierarchyData { get => gObjectDataList.DefaultFolderHierarchyData; set { } }

		/// <summary>
		/// Read-only view of the admin flag that Init stored. The Popup handler and Copy use it.
		/// </summary>
		protected bool IsAdmin => gIsAdmin;

		#endregion

		/// <summary>
		/// Only builds the child controls. No data is bound until an Init overload runs.
		/// </summary>
		public ObjectTree()
        {
            InitializeComponent();
        }

		#region DataLoading

		/// <summary>
		/// Loads through the DefaultLayoutSource variant of InitTree, so the Destination column
		/// stays hidden.
		/// </summary>
		public void Init(FolderType pFolderType, UserDataList pUserDataList, DefaultLayoutSource pDefaultLayoutSource, int pNoLevels, int pNoIndexes, string pCreatedBy, bool pIsAdmin, string pLogSource)
		{
            gFolderType = pFolderType;
            gNoLevels = pNoLevels;
            gNoIndexes = pNoIndexes;
            gCreatedBy = pCreatedBy;
            gIsAdmin = pIsAdmin;
            InitTree(pUserDataList, pDefaultLayoutSource, pLogSource);
        }

        /// <summary>
        /// Loads with pAddDefaultIfNotExist set to false and hides the Destination column.
        /// </summary>
        public void Init(FolderType pFolderType, UserDataList pUserDataList, int pNoLevels, int pNoIndexes, string pCreatedBy, bool pIsAdmin, string pLogSource)
        {
            gFolderType = pFolderType;
            gNoLevels = pNoLevels;
            gNoIndexes = pNoIndexes;
            gCreatedBy = pCreatedBy;
            gIsAdmin = pIsAdmin;
            InitTree(pUserDataList, false, pLogSource);
        }

        /// <summary>
        /// The MainDataSet overloads do not set gNoLevels or gNoIndexes, so those keep their
        /// default of 1.
        /// </summary>
        public void Init(FolderType pFolderType, UserDataList pUserDataList, DefaultLayoutSource pDefaultLayoutSource, MainDataSet pMainDataSet, string pCreatedBy, bool pIsAdmin, string pLogSource)
        {
            gFolderType = pFolderType;
            gMainDataSet = pMainDataSet;
            gCreatedBy = pCreatedBy;
            gIsAdmin = pIsAdmin;
            InitTree(pUserDataList, pDefaultLayoutSource, pLogSource);
        }

        /// <summary>
        /// This is the only overload that gives the combo its images and subscribes ListChanged.
        /// That keeps the Destination column visible and lets BeforeShowObject fire. It does not
        /// touch gNoLevels or gNoIndexes.
        /// </summary>
        public void Init(FolderType pFolderType, UserDataList pUserDataList, MainDataSet pMainDataSet, string pCreatedBy, bool pIsAdmin, ImageList pImageList1, ImageList pImageList2, List<string> pImageTooltipStrings, string pLogSource)
        {
            gFolderType = pFolderType;
			gMainDataSet = pMainDataSet;
            gCreatedBy = pCreatedBy;
            gIsAdmin = pIsAdmin;
            InitTree(pUserDataList, pImageList1, pImageList2, pImageTooltipStrings, pLogSource);
		}

        /// <summary>
        /// This overload leaves gCreatedBy empty and gIsAdmin false.
        /// </summary>
        public void Init(FolderType pFolderType, UserDataList pUserDataList, string pLogSource)
        {
            // Goes straight to the loading read-only setup, so Rename, Save, Delete, Add and Copy
            // start hidden.
            gFolderType = pFolderType;
            InitTreeReadOnly(pUserDataList, pLogSource);
        }

        private void InitTree(UserDataList pUserDataList, ImageList pImageList1, ImageList pImageList2, List<string> pImageTooltipStrings, string pLogSource)
        {
            // Two separate lists are used. pImageList1 supplies the tree's select images, and
            // pImageList2 supplies the Destination combo, and pImageList2 alone sets how many
            // combo entries are built.
            gObjectTreeList.SelectImageList = pImageList1;
            repositoryItemImageComboBox1.SmallImages = pImageList2;

            // One combo entry per image, with value and image index both equal to its position.
            // Images beyond the end of pImageTooltipStrings get an empty caption. For example, 3
            // images and 2 strings give captions s0, s1 and "".
            for (int index = 0; index < pImageList2.Images.Count; index++)
            {
                string toolTipString = "";
                if (index < pImageTooltipStrings.Count)
                    toolTipString = pImageTooltipStrings[index];
                repositoryItemImageComboBox1.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(toolTipString, index, index));
            }
            // List change events are switched on and the handler attached before the final
            // InitTree loads data. Additions that go through the list from this point can
            // therefore reach BeforeShowObject.
            gObjectDataList.RaiseListChangedEvents = true;
            gObjectDataList.ListChanged += new System.ComponentModel.ListChangedEventHandler(gObjectDataList_ListChanged);

            // SmallImages is already non-null at this point, so the shared InitTree keeps the
            // Destination column visible.
            InitTree(pUserDataList, false, pLogSource);
        }

        /// <summary>
        /// Subscribed only by the image-list InitTree. Each added row other than the TopTreeNode
        /// raises BeforeShowObject.
        /// </summary>
        private void gObjectDataList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Other change types, such as deletions or item changes, are ignored. NewIndex gives
            // the position of the added entry in the list.
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                FolderHierarchyDataList lObjectList = (FolderHierarchyDataList)sender;
                FolderHierarchyData lItem2 = lObjectList[e.NewIndex];
                if (lItem2.FolderType != FolderType.TopTreeNode)
                {
						if (BeforeShowObject != null)
							BeforeShowObject(this, new BeforeShowObjectEventEventArgs(lItem2));
				}
            }
        }

        /// <summary>
        /// Variant used by the Init overloads that take a DefaultLayoutSource. The default-layout
        /// handling is left to LoadData.
        /// </summary>
        private void InitTree(UserDataList pUserDataList, DefaultLayoutSource pDefaultLayoutSource, string pLogSource)
        {
            // SmallImages is set only by the image-list overload, so the Destination column is
            // hidden for every other Init.
            if (repositoryItemImageComboBox1.SmallImages == null)
                gDestinationCol.Visible = false;

            // The tree starts read-only. HiddenEditor sets Editable back to false after any
            // in-place edit, so an editor opens only when code turns Editable on first.
            gObjectTreeList.OptionsBehavior.Editable = false;

            // LoadData runs before binding, so BestFitColumns measures real rows and ExpandAll
            // opens every folder to show its items.
            gObjectDataList.LoadData(pUserDataList, pDefaultLayoutSource, pLogSource);
            gObjectTreeList.DataSource = gObjectDataList;
            gObjectTreeList.BestFitColumns();
            gObjectTreeList.ExpandAll();
        }

        /// <summary>
        /// Same steps as the variant above, except that LoadData receives the flag that says
        /// whether a default entry is added when missing.
        /// </summary>
        private void InitTree(UserDataList pUserDataList, bool pAddDefaultIfNotExist, string pLogSource)
        {
            if (repositoryItemImageComboBox1.SmallImages == null)
                gDestinationCol.Visible = false;

            gObjectTreeList.OptionsBehavior.Editable = false;

            gObjectDataList.LoadData(pUserDataList, pAddDefaultIfNotExist, pLogSource);
            gObjectTreeList.DataSource = gObjectDataList;
            gObjectTreeList.BestFitColumns();
            gObjectTreeList.ExpandAll();
        }

        /// <summary>
        /// Read-only mode sets the gDefault… fields to Never as well as the buttons. Otherwise
        /// MouseUp would show Rename, Save, Delete and Add again on the next right-click.
        /// </summary>
        private void InitTreeReadOnly(UserDataList pUserDataList, string pLogSource)
        {
            // The Destination column is hidden here even when images exist, unlike the other
            // variants, which test SmallImages.
            gDestinationCol.Visible = false;
            gObjectTreeList.OptionsBehavior.Editable = false;

            gObjectTreeList.OptionsBehavior.Editable = false;
            gObjectDataList.LoadData(pUserDataList, false, pLogSource);
            gObjectTreeList.DataSource = gObjectDataList;
            gObjectTreeList.BestFitColumns();
            gObjectTreeList.ExpandAll();

            gDefaultEditObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDefaultSaveObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDefaultDeleteObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDefaultAddBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;

            gEditObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gSaveObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDeleteObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gAddBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // Copy has no gDefault… field, so this setting lasts only until the next MouseUp,
            // which decides Copy from ShownPopupButtons alone.
            gCopyObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

        /// <summary>
        /// Same as the private read-only setup, but it binds whatever gObjectDataList already holds
        /// and does not load data.
        /// </summary>
        protected void InitTreeReadOnly()
        {
            gDestinationCol.Visible = false;
            gObjectTreeList.OptionsBehavior.Editable = false;
            gObjectTreeList.DataSource = gObjectDataList;
            gObjectTreeList.BestFitColumns();
            gObjectTreeList.ExpandAll();

            gDefaultEditObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDefaultSaveObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDefaultDeleteObjectBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDefaultAddBarButtonItemVisibility = DevExpress.XtraBars.BarItemVisibility.Never;

            gEditObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gSaveObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gDeleteObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gAddBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            gCopyObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
        }

		#endregion

		#region PopupMenus

		/// <summary>
		/// Set to true by MouseUp and by a confirmed delete of an item with UserData. It is cleared
		/// by MouseClick, Add, Load, Save, Delete, SaveAsDefault and RestoreDefault, and by Rename
		/// and Copy once their dialog is about to open.
		/// </summary>
		protected bool gNeedRestoreFocusedObject = false;

		private void gObjectTreeList_MouseUp(object sender, MouseEventArgs e)
        {
            TreeList lTreeList = sender as TreeList;

			// Only a plain right-click opens the menu. A held modifier key, or the tree being in a
			// non-regular state such as editing, suppresses it.
			if (e.Button == MouseButtons.Right && ModifierKeys == Keys.None && lTreeList.State == TreeListState.Regular)
			{
				// The cursor position is read from Control.MousePosition, which is in screen
				// coordinates, and converted to client coordinates here rather than taken from
				// e.Location.
				Point lPoint = lTreeList.PointToClient(Control.MousePosition);
                TreeListHitInfo lHitInfo = lTreeList.CalcHitInfo(lPoint);

                // A right-click on empty space, a column header or an expand button hits no cell,
                // so no menu opens and focus stays where it was.
                if (lHitInfo.HitInfoType == HitInfoType.Cell)
                {
					// The right-clicked row becomes the focused node so every menu handler can act
					// on FocusedNode. The previous focus is kept in gSavedFocusedObject, and
					// gNeedRestoreFocusedObject marks that it may be restored. Each menu handler
					// clears the flag.
					gSavedFocusedObject = lTreeList.FocusedNode;
					int lOldTopIndex = lTreeList.TopVisibleNodeIndex;
                    lTreeList.FocusedNode = lHitInfo.Node;
					gNeedRestoreFocusedObject = true;

                    // The bound list is read back from DataSource, and it is the same
                    // gObjectDataList that InitTree assigned.
                    FolderHierarchyDataList lObjectList = (FolderHierarchyDataList)gObjectTreeList.DataSource;
                    FolderHierarchyData lFolderHierarchyData = lObjectList[lHitInfo.Node.Id];

					// The "[Default]" item cannot be renamed, so Rename is hidden for it whatever
					// ShownPopupButtons allows. A null entry still gets the normal rule.
					if (lFolderHierarchyData == null || lFolderHierarchyData.Name != "[Default]")
					{
						if ((ShownPopupButtons & ShownPopupButtons.Edit) == ShownPopupButtons.Edit)
							gEditObjectBarButtonItem.Visibility = gDefaultEditObjectBarButtonItemVisibility;
						else
							gEditObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					}
					else
					{
						gEditObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
					}

					// Save, Delete and Add need two things. First the ShownPopupButtons flag must
					// be set, and then the gDefault… field decides. The read-only setup sets those
					// fields to Never, so the buttons stay hidden.
					if ((ShownPopupButtons & ShownPopupButtons.Save) == ShownPopupButtons.Save)
						gSaveObjectBarButtonItem.Visibility = gDefaultSaveObjectBarButtonItemVisibility;
					else
						gSaveObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

					if ((ShownPopupButtons & ShownPopupButtons.Delete) == ShownPopupButtons.Delete)
						gDeleteObjectBarButtonItem.Visibility = gDefaultDeleteObjectBarButtonItemVisibility;
					else
						gDeleteObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

					// Copy and Load have no gDefault… visibility field, so only ShownPopupButtons
					// decides them here. InitTreeReadOnly hiding them does not carry over to this
					// step.
					if ((ShownPopupButtons & ShownPopupButtons.Copy) == ShownPopupButtons.Copy)
						gCopyObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					else
						gCopyObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

					if ((ShownPopupButtons & ShownPopupButtons.Add) == ShownPopupButtons.Add)
						gAddBarButtonItem.Visibility = gDefaultAddBarButtonItemVisibility;
					else
						gAddBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;


					if ((ShownPopupButtons & ShownPopupButtons.Load) == ShownPopupButtons.Load)
						gLoadObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
					else
						gLoadObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;


					// Showing the menu raises gPopupMenuObjectLev2_Popup, which can hide more
					// items after the visibility set above.
					gPopupMenuObjectLev2.ShowPopup(Control.MousePosition);
                }
            }

        }

        /// <summary>
        /// Puts the tree back to read-only each time an in-place editor closes.
        /// </summary>
        private void gObjectTreeList_HiddenEditor(object sender, EventArgs e)
        {
            gObjectTreeList.OptionsBehavior.Editable = false;
        }

        /// <summary>
        /// Can also run on a folder row, because the Popup handler keeps Add available there. For
        /// example, adding from item A in folder F puts the new item under F, and F's IsPublic
        /// value is copied.
        /// </summary>
        protected virtual void gAddObjectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The flag is cleared even when a handler later cancels or the dialog is dismissed.
            gNeedRestoreFocusedObject = false;

            string lNewName = "";
            string lNewDescription = "";
            UserData lUserdata = null;
            bool lProceed = false;

            ObjectTreePopupMenuItemCancelEventArgs lEvent = new ObjectTreePopupMenuItemCancelEventArgs("Add");
            // A handler may set Cancel to stop the add. It may also supply UserData, which skips
            // the dialog and takes the caption and description from it.
            if (AddBeforePopupMenuItemClick != null)
                AddBeforePopupMenuItemClick(this, lEvent);

            if (!lEvent.Cancel)
            {
				// New items always go directly under the level 0 folder of the focused row, even
				// when an item row was clicked. They take that folder's IsPublic value.
				TreeListNode lNode = gObjectTreeList.FocusedNode;
				// A click on an item row climbs one step to its folder. A click on a folder row
				// stays on it. A focused node is required, which MouseUp guarantees by focusing
				// the clicked row.
				while (lNode.ParentNode != null)
					lNode = lNode.ParentNode;

				FolderHierarchyData lParentItem = gObjectDataList[lNode.Id];
				// A handler that supplies UserData makes the add proceed without the dialog. The
				// Caption and Description of that UserData become the name and description.
				if (lEvent.UserData != null)
                {
                    lNewName = lEvent.UserData.Caption;
                    lNewDescription = lEvent.UserData.Description;
                    lUserdata = lEvent.UserData;
                    lProceed = true;
                }

                // The dialog starts with an empty name and description, level 1 and the folder's
                // IsPublic value. Any result other than OK ends the add with no list change and no
                // event.
                if (!lProceed)
                {
                    string lCaption = "Add " + gFolderType.ToString();
					ObjectTreeEditForm lNewForm = new ObjectTreeEditForm(lCaption, gObjectDataList, lNewName, lNewDescription, 1, lParentItem.IsPublic, false);
					if (lNewForm.ShowDialog(frmMain.Current) == DialogResult.OK)
					{
						lNewName = lNewForm.ObjectTreeName;
						lNewDescription = lNewForm.ObjectTreeDescription;
						lProceed = true;
					}
				}

                if (lProceed)
                {
					// Adding to gObjectDataList raises ListChanged, and BeforeShowObject fires
					// there when it is subscribed. Both happen before UserData is assigned below.
					FolderHierarchyData lItem = gObjectDataList.Add(gFolderType, lParentItem.ID, System.Guid.NewGuid(), lNewName, lNewDescription, lParentItem.IsPublic); ;
					// The new node is looked up by the item's ID after binding, because its
					// position in the tree is not known beforehand.
					TreeListNode lNode2 = gObjectTreeList.FindNodeByKeyID(lItem.ID);
                    gObjectTreeList.FocusedNode = lNode2;

                    // UserData from the before-event handler is attached only after the item is in
                    // the list and focused, so code reacting to the add inside the list sees the
                    // item without it.
                    if (lUserdata != null)
                        lItem.UserData = lUserdata;

                    ObjectTreePopupMenuItemClickEventArgs lEvent2 = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Add");
                    if (AddPopupMenuItemClick != null)
                        AddPopupMenuItemClick(this, lEvent2);
                }
            }
        }

        /// <summary>
        /// Protected so derived trees can start a rename themselves. It needs a focused node, and
        /// it returns true whenever the dialog closed with OK, even if nothing changed.
        /// </summary>
        protected bool Rename()
        {
            bool lRenamed = false;
            TreeListNode lNode = gObjectTreeList.FocusedNode;
            FolderHierarchyData lItem = gObjectDataList[lNode.Id];

            // For the "[Default]" item or a missing entry, no dialog opens, false is returned, and
            // gNeedRestoreFocusedObject keeps the value MouseUp gave it.
            if (lItem != null && lItem.Name.CompareTo("[Default]") != 0)
            {
				gNeedRestoreFocusedObject = false;
				string lCaption = "Remane " + gFolderType.ToString();
                // The dialog opens pre-filled with the item's current name, description, level and
                // public flag, so OK without edits returns true but raises no event.
                ObjectTreeEditForm lNewForm = new ObjectTreeEditForm(lCaption, gObjectDataList, lItem.Name, lItem.Description, lItem.Level, lItem.IsPublic, false);
                if (lNewForm.ShowDialog(frmMain.Current) == DialogResult.OK)
                {
                    // EditPopupMenuItemClick is raised only if Name or Description actually
                    // changed. The method still returns true for any OK.
                    bool lChanged = false;
                    if (lItem.Name != lNewForm.ObjectTreeName)
                    {
                        lItem.Name = lNewForm.ObjectTreeName;
                        lChanged = true;
                    }
                    if (lItem.Description != lNewForm.ObjectTreeDescription)
                    {
                        lItem.Description = lNewForm.ObjectTreeDescription;
                        lChanged = true;
                    }
                    if (lChanged)
                    {
                        // RefreshDataSource redraws the bound rows so the tree shows the new name
                        // before subscribers are told.
                        gObjectTreeList.RefreshDataSource();
                        ObjectTreePopupMenuItemClickEventArgs lEvent2 = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Edit");
                        if (EditPopupMenuItemClick != null)
                            EditPopupMenuItemClick(this, lEvent2);
                    }
                    lRenamed = true;
                }
            }
            return lRenamed;
        }

        protected virtual void gEditObjectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The return value of Rename is not used by the menu path.
            Rename();
        }

        /// <summary>
        /// Also reached by any double-click on the tree, with a null ItemClickEventArgs. Exceptions
        /// thrown by a LoadPopupMenuItemClick handler are caught below.
        /// </summary>
        protected virtual void gLoadObjectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                gNeedRestoreFocusedObject = false;
                TreeListNode lNode = gObjectTreeList.FocusedNode;

                // Load, Save, Delete and Copy act only on level 1 rows. For a folder the user gets
                // a message instead.
                if (lNode.Level != 1)
                {
                    MessageBox.Show("Please choose the Object to load");
                }
                else
                {
                    FolderHierarchyData lItem = gObjectDataList[lNode.Id];
                    // An item without UserData has nothing to load, and the user is told so.
                    if (lItem != null && lItem.UserData != null)
                    {
                        ObjectTreePopupMenuItemClickEventArgs lEvent = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Load");
                        if (LoadPopupMenuItemClick != null)
                            LoadPopupMenuItemClick(this, lEvent);
                    }
                    else
                    {
                        MessageBox.Show("No data to load");
                    }

                }
            }
            catch (Exception error)
            {
                // The failure is logged together with the exception and its message is shown to
                // the user. The tree stays as it was.
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error when handling item in ObjectTree.", error);
                MessageBox.Show(error.Message);
            }
        }

        /// <summary>
        /// Unlike Load, there is no try block here, so an exception from a SavePopupMenuItemClick
        /// handler goes out of this menu handler.
        /// </summary>
        protected virtual void gSaveObjectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gNeedRestoreFocusedObject = false;
            TreeListNode lNode = gObjectTreeList.FocusedNode;
            if (lNode.Level != 1)
            {
                MessageBox.Show("Please select leaf-item in the tree");
            }
            else
            {
                // The prompt quotes the row's displayed Name. For an item shown as Plan it reads
                // "Overwrite 'Plan' with current definition?". The first button, OK, is the
                // default.
                if (MessageBox.Show(string.Format("Overwrite '{0}' with current definition?", lNode.GetDisplayText("Name")), "Confirm overwrite", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    FolderHierarchyData lItem = gObjectDataList[lNode.Id];
                    if (lItem != null)
                    {
                        ObjectTreePopupMenuItemClickEventArgs lEvent = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Save");
                        if (SavePopupMenuItemClick != null)
                            SavePopupMenuItemClick(this, lEvent);
                    }
                }
            }
        }

        /// <summary>
        /// Works only on item rows, and asks for confirmation before anything is removed.
        /// </summary>
        protected virtual void gDeleteObjectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gNeedRestoreFocusedObject = false;
            TreeListNode lNode = gObjectTreeList.FocusedNode;
            if (lNode.Level != 1)
            {
                MessageBox.Show("Please choose the Object to delete");
            }
            else
            {
                if (MessageBox.Show("Confirm Delete?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    FolderHierarchyData lItem = gObjectDataList[lNode.Id];
                    // An item without UserData counts as empty and cannot be deleted. The user
                    // sees "No data to delete" instead.
                    if (lItem != null && lItem.UserData != null)
                    {
						// The focused row is about to be removed, so the flag is set to say that
						// the focus from before the right-click may be brought back.
						gNeedRestoreFocusedObject = true;

						// The "[Default]" row stays in the tree, but DeletePopupMenuItemClick is
						// still raised for it.
						if (lItem.Name.CompareTo("[Default]") != 0)
							gObjectTreeList.DeleteNode(gObjectTreeList.FocusedNode);

						// The order is: the tree node is removed first, then subscribers are told,
						// then the list entry is deleted if none of them set Cancel.
						ObjectTreePopupMenuItemClickEventArgs lEvent = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Delete");
                        if (DeletePopupMenuItemClick != null)
                            DeletePopupMenuItemClick(this, lEvent);
                        // gObjectDataList.Delete runs only when no handler set Cancel.
                        if (!lEvent.Cancel)
                            gObjectDataList.Delete(lItem);
                    }
                    else
                    {
                        MessageBox.Show("No data to delete");
                    }
                }
            }
        }

        #endregion 

        # region Event handling Tree Customization

        /// <summary>
        /// Any double-click, even on empty space, goes to the load path. With a folder focused, the
        /// user gets the "Please choose the Object to load" message.
        /// </summary>
        private void gObjectTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The load handler does not read its ItemClickEventArgs, so null is passed.
            gLoadObjectBarButtonItem_ItemClick(sender, null);
        }

        /// <summary>
        /// Folder rows get a gradient of gFolderColor. The Name cell goes from alpha 200 to 150 in
        /// bold, and other cells from alpha 100 to 50. With the default Silver, the Name cell
        /// starts at ARGB (200,192,192,192). Item rows use fixed colours depending only on
        /// selection.
        /// </summary>
        private void gObjectTreeList_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            TreeListNode lNode = e.Node;

            FolderHierarchyDataList lObjectList = (FolderHierarchyDataList)e.Node.TreeList.DataSource;  
            
            // Level 0 rows are folders. Their colours come from gFolderColor with different alpha
            // values per column, while item rows ignore the column.
            if (e.Node.Level == 0)
            {
                if (e.Column.Name == "gNameCol")
                {
                    // A new bold Arial 9 font is assigned on each paint of a folder's Name cell.
                    e.Appearance.Font = new Font("Arial", 9, FontStyle.Bold);
                    e.Appearance.BackColor = Color.FromArgb(200, gFolderColor);
                    e.Appearance.BackColor2 = Color.FromArgb(150, gFolderColor);
                }
                else
                    if (e.Column.Name == "gDescriptionCol")
                    {
                        e.Appearance.BackColor = Color.FromArgb(100, gFolderColor);
                        e.Appearance.BackColor2 = Color.FromArgb(50, gFolderColor);
                    }
                    else
                    {
                        e.Appearance.BackColor = Color.FromArgb(100, gFolderColor);
                        e.Appearance.BackColor2 = Color.FromArgb(50, gFolderColor);
                    }
            }
            else
            {
                // Selected item rows get a blue background with white text, and unselected rows
                // white with black. Focused-row highlighting is turned off in the designer
                // settings.
                e.Appearance.BackColor = e.Node.Selected ? gNonFolderBackColor_Selected : gNonFolderBackColor_Unselected;
                e.Appearance.ForeColor = e.Node.Selected ? gNonFolderForeColor_Selected : gNonFolderForeColor_Unselected;
                e.Appearance.Options.UseBorderColor = false;
            }
        }

        public virtual string GetToolTipText()
        {
            return "lkj";
        }

        private void gToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The tooltip controller is shared, so requests for any control other than the tree
            // are ignored.
            if (e.SelectedControl != this.gObjectTreeList)
                return;

            try
            {
                // {0} takes the item's Description, {1} UserData.CreatedBy and {2}
                // UserData.Created, each formatted with its default ToString.
                string lInfoText = "Description: {0}\r\nCreated By: {1}, Date: {2}\r\n";
                TreeListHitInfo lHitInfo = gObjectTreeList.CalcHitInfo(e.ControlMousePosition);

                // A tooltip appears only over the Name cell of an item row that has UserData.
                // Folder rows and empty items show nothing.
                if (lHitInfo.Node != null && lHitInfo.Column != null)
                {
                    FolderHierarchyDataList lObjectList = (FolderHierarchyDataList)gObjectTreeList.DataSource;
                    // The node Id indexes the bound list directly. The entry is used without a
                    // null check, so each visible node must map to an existing entry.
                    FolderHierarchyData lFolderHierarchyData = lObjectList[lHitInfo.Node.Id];

                    FolderType lFolderType = lFolderHierarchyData.FolderType;
                    UserData lPLMUserData = lFolderHierarchyData.UserData;

                    if (lFolderType != FolderType.TopTreeNode && lPLMUserData != null)
                    {
                        if (lHitInfo.Column.Name == "gNameCol")
                        {
							string lToolTipText = string.Format(lInfoText, lFolderHierarchyData.Description, lPLMUserData.CreatedBy, lPLMUserData.Created);
                            ObjectTreeCustomToolTipEventArgs lArgs= new ObjectTreeCustomToolTipEventArgs(lFolderHierarchyData, lToolTipText);

                            if (CustomToolTip != null)
                            {
                                // The args go by ref, so a handler may change ToolTipText or
                                // replace the whole args object. Whatever lArgs holds afterwards
                                // is shown.
                                CustomToolTip(this, ref lArgs);
                            }

                            // The title is built from the folder type and item name. With folder
                            // type X and item Plan it reads "X information [Plan]:".
                            e.Info = new ToolTipControlInfo("", lArgs.ToolTipText, this.gFolderType.ToString() + " information [" + lFolderHierarchyData.Name + "]:", true, ToolTipIconType.WindLogo);
                            Point lPoint = lHitInfo.Node.TreeList.PointToScreen(lHitInfo.Bounds.Location);
                            // The tooltip is anchored at the top-left of the hovered cell in
                            // screen coordinates, not at the mouse position.
                            e.Info.ToolTipPosition = lHitInfo.Node.TreeList.PointToScreen(lHitInfo.Bounds.Location);
                        }
                    }
                }
            }
			finally
			{

			}
            
        }

		#endregion

		#region Popup Menu

		/// <summary>
		/// No level check is done here, so the focused folder row can be passed as well. The args
		/// carry the menu text "Save".
		/// </summary>
		private void gSaveAsDefaultBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The restore flag is cleared even when the user cancels the confirmation. A focused
			// node is required.
			gNeedRestoreFocusedObject = false;
			TreeListNode lNode = gObjectTreeList.FocusedNode;

			{
				// OK is the default button, so Enter confirms the overwrite.
				if (MessageBox.Show("Confirm Overwrite?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
				{
					FolderHierarchyData lItem = gObjectDataList[lNode.Id];
					if (lItem != null)
					{
						ObjectTreePopupMenuItemClickEventArgs lEvent = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Save");
						if (SaveAsDefaultPopupMenuItemClick != null)
							SaveAsDefaultPopupMenuItemClick(this, lEvent);
					}
				}
			}
		}

		/// <summary>
		/// No level check or confirmation is done. The args carry the menu text "Load".
		/// </summary>
		private void gRestoreDefaultBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Acts on whatever row is focused, folder or item, as long as its list entry exists.
			gNeedRestoreFocusedObject = false;
			TreeListNode lNode = gObjectTreeList.FocusedNode;

			FolderHierarchyData lItem = gObjectDataList[lNode.Id];
			if (lItem != null)
			{
				ObjectTreePopupMenuItemClickEventArgs lEvent = new ObjectTreePopupMenuItemClickEventArgs(lItem, "Load");
				if (RestoreDefaultPopupMenuItemClick != null)
					RestoreDefaultPopupMenuItemClick(this, lEvent);
			}
		}

        #endregion 

        /// <summary>
        /// Fires for any click, but ItemNodeClick is raised only for level 1 rows with UserData,
        /// and it uses the node focused after the click.
        /// </summary>
        private void gObjectTreeList_MouseClick(object sender, MouseEventArgs e)
        {
            // Every mouse click on the tree clears the flag, whatever button or row was involved.
            gNeedRestoreFocusedObject = false;

            TreeListNode lNode = gObjectTreeList.FocusedNode;

            // A click that leaves no focused node, or focuses a folder, raises nothing.
            if (lNode != null && lNode.Level == 1)
            {
                FolderHierarchyData lItem = gObjectDataList[lNode.Id];
                if (lItem != null && lItem.UserData != null)
                {
                    ObjectTreePopupMenuItemClickEventArgs lEvent = new ObjectTreePopupMenuItemClickEventArgs(lItem, "NodeClick");
                    if (ItemNodeClick != null)
                        ItemNodeClick(this, lEvent);
                }
            }
        }

        /// <summary>
        /// Folder rows draw no image. Handled stops the default image from being painted.
        /// </summary>
        private void gObjectTreeList_CustomDrawNodeImages(object sender, CustomDrawNodeImagesEventArgs e)
        {
            if (e.Node.Level == 0)
            {
                // An index of -1 selects no image for the folder row.
                e.SelectImageIndex = -1;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs after an in-place edit is committed. The tree is editable only when code has
        /// enabled it, and HiddenEditor turns that off again.
        /// </summary>
        private void gObjectTreeList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
			TreeListNode lNode = e.Node;
			FolderHierarchyData lItem = gObjectDataList[lNode.Id];

			if (lItem != null)
			{
				if (e.Column == gNameCol)
				{
					// A duplicate name is refused. The item keeps its old Name even though the
					// cell showed the new text.
					if (gObjectDataList.CheckIfNameExists((string)e.Value, lItem))
					{
						MessageBox.Show("The name " + e.Value + " is already in use. Please choose a different name", "Name is already in use",
							MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
						lItem.Name = (string)e.Value;
				}
				else if (e.Column == gDescriptionCol)
				{
					// Descriptions are taken as typed, with no duplicate check.
					lItem.Description = (string)e.Value;
				}
			}
		}

		private void gObjectTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
			try
			{
				// The old node may belong to a row that was just deleted, and then its Id can be
				// outside the list. The range check guards against that.
				if (e.OldNode != null && e.OldNode.Id >= 0 && e.OldNode.Id < gObjectDataList.Count)
				{
					FolderHierarchyData lItem = gObjectDataList[e.OldNode.Id];
					if (lItem != null)
					{
						// Unsaved edits are reported only when focus leaves the row. A duplicate
						// name shows the message and skips CellValueChanged, so the edit is not
						// passed on.
						if (lItem.IsDirty && CellValueChanged != null)
						{
							if (gObjectDataList.CheckIfNameExists(lItem.Name, lItem))
							{
								MessageBox.Show("The name " + lItem.Name + " is already in use. Please choose a different name", "Name is already in use",
									MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
							else
								CellValueChanged(this, new ObjectTreeCellValueChangedEventArgs(lItem, e.OldNode));
						}
					}
				}

				if (FocusedNodeChanged != null)
				{
					// Subscribers hear about the change only when the new node maps to a non-null
					// entry. Otherwise, for example when focus moves to no node,
					// FocusedNodeChanged is not raised.
					if (e.Node != null && e.Node.Id < gObjectDataList.Count)
					{
						FolderHierarchyData lItem = gObjectDataList[e.Node.Id];
						if (lItem != null)
						{
							// The item's UserData travels to subscribers through the node's Tag.
							// Subscribers get no FolderHierarchyData.
							e.Node.Tag = lItem.UserData;
							// The tree's sender and arguments are passed on, not this control, so
							// handlers read the new node, and its Tag, from e.Node.
							FocusedNodeChanged(sender, e);
						}
					}
				}
			}
			catch (Exception e2)
			{
				// Exceptions here are only logged. The user sees no message, and focus still
				// moves.
				BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error in TreeList_FocusedNodeChanged.", e2);
			}
        }

        /// <summary>
        /// Runs when the menu opens, after MouseUp has set visibility, so it can only narrow that
        /// choice. lItem is always the level 0 folder of the focused row, because public or private
        /// is decided per folder.
        /// </summary>
        private void gPopupMenuObjectLev2_Popup(object sender, EventArgs e)
        {
            // Needs a focused node, which MouseUp has just set to the right-clicked row.
            TreeListNode lNode = gObjectTreeList.FocusedNode;
            while (lNode.ParentNode != null)
                lNode = lNode.ParentNode;
            FolderHierarchyData lItem = gObjectDataList[lNode.Id];

            // On a folder row only Add can be shown. In a public folder it needs administrator
            // rights.
            if (gObjectTreeList.FocusedNode.Level == 0)
            {

                gLoadObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                gEditObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                gSaveObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                gDeleteObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                gCopyObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                // For example, with the Add flag set, a private folder shows Add to anyone, while
                // a public folder shows it only to an administrator.
                if ((ShownPopupButtons & ShownPopupButtons.Add) == ShownPopupButtons.Add && (!lItem.IsPublic || IsAdmin))
                {
                    gAddBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
					gAddBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
            else
            {
                // Items in a public folder are read-only for non-administrators. Load stays as
                // MouseUp set it.
                if (lItem.IsPublic && !IsAdmin)
                {
                    gEditObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    gSaveObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    gDeleteObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    gAddBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    gCopyObjectBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }

            }
        }

		/// <summary>
		/// Looks only at level 1 children of each top-level node and focuses the first item whose
		/// UserData.PrimKey matches. If nothing matches, focus is left unchanged.
		/// </summary>
		public bool SelectedNode(Guid pUserDataID)
		{
			bool Success = false;

			int lLevel0NodeIndex = 0;
			// An empty tree skips the loop and returns false.
			bool lContinue = gObjectTreeList.Nodes.Count > 0;
            TreeListNode lNodeChosen = null;

            while (lContinue && lNodeChosen == null)
            {
                TreeListNode lNode0 = gObjectTreeList.Nodes[lLevel0NodeIndex];

                if (lNode0.HasChildren)
                {
                    for (int lLevel1NodeIndex = 0; lLevel1NodeIndex < lNode0.Nodes.Count; lLevel1NodeIndex++)
                    {
                        TreeListNode lNode1 = lNode0.Nodes[lLevel1NodeIndex];
                        FolderHierarchyData lFolderHierarchyData1 = gObjectDataList[lNode1.Id];

                        if (lFolderHierarchyData1 != null && lFolderHierarchyData1.UserData != null)
                        {
                            if (lFolderHierarchyData1.UserData.PrimKey == pUserDataID)
                            {
                                lNodeChosen = lNode1;
                                break;
                            }
                        }
                    }
                }
                // The folder index moves forward after each folder. The loop ends on a match or
                // after the last folder, so for three folders with no match it checks indexes 0, 1
                // and 2.
                lContinue = gObjectTreeList.Nodes.Count > ++lLevel0NodeIndex;
            }

            if (lNodeChosen != null)
            {
                gObjectTreeList.FocusedNode = lNodeChosen;
                Success = true;
            }
            return Success;
		}

		private void gObjectTreeList_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Character 13 is Enter. Only item rows are reported, with their UserData placed in
			// the node's Tag.
			if (e.KeyChar == Convert.ToChar(13))
			{ 
				if (KeyEnterPress != null)
				{
					TreeListNode lNode = gObjectTreeList.FocusedNode;
					if (lNode != null && lNode.Level == 1)
					{
						FolderHierarchyData lItem = gObjectDataList[lNode.Id];
						if (lItem != null)
						{
							lNode.Tag = lItem.UserData;
							KeyEnterPress(sender, e);
						}
					}
				}
			}
		}

		/// <summary>
		/// Protected so derived trees can start a copy themselves. It returns true only when the
		/// dialog closed with OK and the copy was added.
		/// </summary>
		protected bool Copy()
		{
			bool lCopyConfirmed = false;
			TreeListNode lNode = gObjectTreeList.FocusedNode;

			if (lNode.Level != 1)
			{
				MessageBox.Show("Please choose the Object to copy");
			}
			else
			{
				FolderHierarchyData lItem = gObjectDataList[lNode.Id];
				if (lItem != null && lItem.UserData != null)
				{
					gNeedRestoreFocusedObject = false;

					string lCaption = "Copy " + gFolderType.ToString();
					// The dialog starts with " - Copy" added to the name and the description, so
					// an item Plan is offered as "Plan - Copy". It also starts with the source's
					// level and public flag.
					ObjectTreeEditForm lNewForm = new ObjectTreeEditForm(lCaption, gObjectDataList, lItem.Name + " - Copy", lItem.Description + " - Copy", lItem.Level, lItem.IsPublic, IsAdmin);
					if (lNewForm.ShowDialog(frmMain.Current) == DialogResult.OK)
					{
						// By default the copy stays in the source item's folder. Changing the
						// public flag in the dialog moves it to the public or private default
						// folder.
						Guid lNewParentID = lItem.ParentID;
						bool lNewPathMustBeChanged = false;

						// There are three outcomes. If the public flag is unchanged, the copy goes
						// into the source's folder. If it changes to public, the copy goes into
						// the public default folder. If it changes to private, the copy goes into
						// the private default folder and its path is cleared.
						if (lItem.IsPublic != lNewForm.IsPublic)
						{
							if (lNewForm.IsPublic)
							{
								lNewParentID = gObjectDataList.PublicDefaultFolderHierarchyData.ID;
							}
							else
							{
								lNewParentID = gObjectDataList.PrivateDefaultFolderHierarchyData.ID;
								// A copy moved from public to private gets an empty UserData.Path.
								lNewPathMustBeChanged = true;
							}
						}

						FolderHierarchyData lNewItem = gObjectDataList.Add(gFolderType, lNewParentID, System.Guid.NewGuid(), lNewForm.ObjectTreeName, lNewForm.ObjectTreeDescription, lNewForm.IsPublic);
						// The copy gets its own UserData, cloned with the current user as creator,
						// so editing the copy does not touch the source item's UserData.
						lNewItem.UserData = lItem.UserData.Clone(gCreatedBy);

						if (lNewPathMustBeChanged)
							lNewItem.UserData.Path = "";

						// The new node is found by the item's ID after the list change, then
						// focused, before subscribers are told.
						TreeListNode lNode2 = gObjectTreeList.FindNodeByKeyID(lNewItem.ID);
                        gObjectTreeList.FocusedNode = lNode2;

						ObjectTreePopupMenuItemClickEventArgs lEvent2 = new ObjectTreePopupMenuItemClickEventArgs(lNewItem, "Copy");
						if (CopyPopupMenuItemClick != null)
							CopyPopupMenuItemClick(this, lEvent2);

						// The data source is refreshed after CopyPopupMenuItemClick, so changes a
						// handler makes to the new item are shown.
						gObjectTreeList.RefreshDataSource();

						lCopyConfirmed = true;
					}
				}
				else
					MessageBox.Show("No data to copy");
			}

			return lCopyConfirmed;
		}

		private void gCopyButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// The return value of Copy is not used by the menu path.
			Copy();
		}

		/// <summary>
		/// When the compared node is on a different level from the focused node, the two are
		/// reported as equal. Sorting then keeps the order of rows on other levels. With no focused
		/// node the default comparison applies.
		/// </summary>
		private void gObjectTreeList_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // sender is the tree this handler is attached to. The check that follows makes sorting
            // depend on which row has focus at the time of the comparison.
            TreeList tree = sender as TreeList;
            if (tree.FocusedNode == null) return;
            int level2 = tree.FocusedNode.Level;
            int level1 = e.Node1.Level;
            // For example, with an item focused, comparing two folder rows gives 0, so folders
            // keep their order while items within each folder are sorted.
            if (level1 != level2) e.Result = 0;
        }

        /// <summary>
        /// Holds the tooltip controller, bar manager and popup menu created in InitializeComponent,
        /// so that Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The container's components are disposed only for an explicit dispose, not during
        /// finalization. The base class then handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the columns, the tooltip controller, the bar manager and the popup menu, and
        /// attaches the handlers above to the tree and menu events. The menu lists Rename, Load,
        /// Save, Delete, Add and Copy in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gObjectTreeList = new DevExpress.XtraTreeList.TreeList();
            this.gNameCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gDescriptionCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.gDestinationCol = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gAddBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.gEditObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gLoadObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gSaveObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gDeleteObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.gPopupMenuObjectLev2 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.gCopyObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.gObjectTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gPopupMenuObjectLev2)).BeginInit();
            this.SuspendLayout();
            // 
            // gObjectTreeList
            // 
            this.gObjectTreeList.Appearance.SelectedRow.BackColor = System.Drawing.Color.Blue;
            this.gObjectTreeList.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gObjectTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.gNameCol,
            this.gDescriptionCol,
            this.gDestinationCol});
            this.gObjectTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gObjectTreeList.Location = new System.Drawing.Point(0, 0);
            this.gObjectTreeList.Name = "gObjectTreeList";
            this.gObjectTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gObjectTreeList.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gObjectTreeList.OptionsView.ShowIndicator = false;
            this.gObjectTreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox1});
            this.gObjectTreeList.Size = new System.Drawing.Size(280, 311);
            this.gObjectTreeList.TabIndex = 1;
            this.gObjectTreeList.ToolTipController = this.gToolTipController;
            this.gObjectTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.gObjectTreeList_FocusedNodeChanged);
            this.gObjectTreeList.HiddenEditor += new System.EventHandler(this.gObjectTreeList_HiddenEditor);
            this.gObjectTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.gObjectTreeList_CustomDrawNodeCell);
            this.gObjectTreeList.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(this.gObjectTreeList_CustomDrawNodeImages);
            this.gObjectTreeList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.gObjectTreeList_CellValueChanged);
            this.gObjectTreeList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gObjectTreeList_KeyPress);
            this.gObjectTreeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gObjectTreeList_MouseClick);
            this.gObjectTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gObjectTreeList_MouseDoubleClick);
            this.gObjectTreeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.gObjectTreeList_MouseUp);
            this.gObjectTreeList.CompareNodeValues += new DevExpress.XtraTreeList.CompareNodeValuesEventHandler(this.gObjectTreeList_CompareNodeValues);
            // 
            // gNameCol
            // 
            this.gNameCol.Caption = "Name";
            this.gNameCol.FieldName = "Name";
            this.gNameCol.Name = "gNameCol";
            this.gNameCol.Visible = true;
            this.gNameCol.VisibleIndex = 0;
            this.gNameCol.Width = 147;
            // 
            // gDescriptionCol
            // 
            this.gDescriptionCol.Caption = "Description";
            this.gDescriptionCol.FieldName = "Description";
            this.gDescriptionCol.Name = "gDescriptionCol";
            this.gDescriptionCol.OptionsColumn.FixedWidth = true;
            this.gDescriptionCol.Visible = true;
            this.gDescriptionCol.VisibleIndex = 1;
            this.gDescriptionCol.Width = 58;
            // 
            // gDestinationCol
            // 
            this.gDestinationCol.Caption = "Dest";
            this.gDestinationCol.ColumnEdit = this.repositoryItemImageComboBox1;
            this.gDestinationCol.FieldName = "DestinationIndex";
            this.gDestinationCol.Name = "gDestinationCol";
            this.gDestinationCol.Visible = true;
            this.gDestinationCol.VisibleIndex = 2;
            this.gDestinationCol.Width = 41;
            // 
            // repositoryItemImageComboBox1
            // 
            this.repositoryItemImageComboBox1.AutoHeight = false;
            this.repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            // 
            // gToolTipController
            // 
            this.gToolTipController.Rounded = true;
            this.gToolTipController.ToolTipLocation = DevExpress.Utils.ToolTipLocation.RightTop;
            this.gToolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.gToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.gToolTipController_GetActiveObjectInfo);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(280, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 311);
            this.barDockControlBottom.Size = new System.Drawing.Size(280, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 311);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(280, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 311);
            // 
            // gAddBarButtonItem
            // 
            this.gAddBarButtonItem.Caption = "Add Item";
            this.gAddBarButtonItem.Id = 28;
            this.gAddBarButtonItem.Name = "gAddBarButtonItem";
            this.gAddBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gAddObjectBarButtonItem_ItemClick);
            // 
            // gBarManager
            // 
            this.gBarManager.DockControls.Add(this.barDockControlTop);
            this.gBarManager.DockControls.Add(this.barDockControlBottom);
            this.gBarManager.DockControls.Add(this.barDockControlLeft);
            this.gBarManager.DockControls.Add(this.barDockControlRight);
            this.gBarManager.Form = this;
            this.gBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.gEditObjectBarButtonItem,
            this.gLoadObjectBarButtonItem,
            this.gSaveObjectBarButtonItem,
            this.gDeleteObjectBarButtonItem,
            this.barStaticItem1,
            this.gAddBarButtonItem,
            this.gCopyObjectBarButtonItem});
            this.gBarManager.MaxItemId = 32;
            // 
            // gEditObjectBarButtonItem
            // 
            this.gEditObjectBarButtonItem.Caption = "Rename Item";
            this.gEditObjectBarButtonItem.Id = 23;
            this.gEditObjectBarButtonItem.Name = "gEditObjectBarButtonItem";
            this.gEditObjectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gEditObjectBarButtonItem_ItemClick);
            // 
            // gLoadObjectBarButtonItem
            // 
            this.gLoadObjectBarButtonItem.Caption = "Load Item";
            this.gLoadObjectBarButtonItem.Id = 24;
            this.gLoadObjectBarButtonItem.Name = "gLoadObjectBarButtonItem";
            this.gLoadObjectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gLoadObjectBarButtonItem_ItemClick);
            // 
            // gSaveObjectBarButtonItem
            // 
            this.gSaveObjectBarButtonItem.Caption = "Save Item";
            this.gSaveObjectBarButtonItem.Id = 25;
            this.gSaveObjectBarButtonItem.Name = "gSaveObjectBarButtonItem";
            this.gSaveObjectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gSaveObjectBarButtonItem_ItemClick);
            // 
            // gDeleteObjectBarButtonItem
            // 
            this.gDeleteObjectBarButtonItem.Caption = "Delete Item";
            this.gDeleteObjectBarButtonItem.Id = 26;
            this.gDeleteObjectBarButtonItem.Name = "gDeleteObjectBarButtonItem";
            this.gDeleteObjectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gDeleteObjectBarButtonItem_ItemClick);
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "barStaticItem1";
            this.barStaticItem1.Id = 27;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // gPopupMenuObjectLev2
            // 
            this.gPopupMenuObjectLev2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.gEditObjectBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.gLoadObjectBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.gSaveObjectBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.gDeleteObjectBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.gAddBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.gCopyObjectBarButtonItem)});
            this.gPopupMenuObjectLev2.Manager = this.gBarManager;
            this.gPopupMenuObjectLev2.Name = "gPopupMenuObjectLev2";
            this.gPopupMenuObjectLev2.Popup += new System.EventHandler(this.gPopupMenuObjectLev2_Popup);
            // 
            // gCopyObjectBarButtonItem
            // 
            this.gCopyObjectBarButtonItem.Caption = "Copy Item";
            this.gCopyObjectBarButtonItem.Id = 31;
            this.gCopyObjectBarButtonItem.Name = "gCopyButtonItem";
            this.gCopyObjectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gCopyButtonItem_ItemClick);
            // 
            // ObjectTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gObjectTreeList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ObjectTree";
            this.Size = new System.Drawing.Size(280, 311);
            ((System.ComponentModel.ISupportInitialize)(this.gObjectTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gPopupMenuObjectLev2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Protected so derived trees can reach the tree control directly.
        /// </summary>
        protected DevExpress.XtraTreeList.TreeList gObjectTreeList;
        /// <summary>
        /// Name column bound to the "Name" field. CellValueChanged compares against this instance,
        /// while the draw and tooltip code match it by the string "gNameCol".
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn gNameCol;
        private DevExpress.XtraTreeList.Columns.TreeListColumn gDescriptionCol;
        /// <summary>
        /// Owns the popup's button items and is attached to this control through its Form property.
        /// </summary>
        private DevExpress.XtraBars.BarManager gBarManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Protected, unlike the other buttons, so derived trees can change the Rename button
        /// directly.
        /// </summary>
        protected DevExpress.XtraBars.BarButtonItem gEditObjectBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem gLoadObjectBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem gSaveObjectBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem gDeleteObjectBarButtonItem;
        private DevExpress.Utils.ToolTipController gToolTipController;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem gAddBarButtonItem;
        /// <summary>
        /// Shows the "DestinationIndex" field through the image combo. It stays visible only after
        /// the image-list Init has given the combo its images.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn gDestinationCol;
        /// <summary>
        /// Its entries are built in the image-list InitTree, one per image, with value and image
        /// index equal to the position.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        /// <summary>
        /// Shown by MouseUp on a plain right-click. Its Popup event then narrows the button
        /// visibility.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu gPopupMenuObjectLev2;
        private DevExpress.XtraBars.BarButtonItem gCopyObjectBarButtonItem;

    }
}
