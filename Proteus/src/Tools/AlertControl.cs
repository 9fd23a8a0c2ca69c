/*
 * Shows a list of alerts in a DevExpress grid and turns a chosen alert into a data filter for the
 * rest of the application. Callers append alerts through Add or through the AlertList property,
 * then call LoadData to bind that same list to the grid. Double-clicking a row reads the row's
 * filter text and data set index and builds an active filter list from them. It then raises a
 * filter event and an active data set event, and tries to bring a docked panel forward. The grid's
 * context menu gains an item that exports the rows to an Excel file and opens it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;


using BRAVEBEX.Proteus.Util;
using Proteus.Data;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration.Data;

namespace Proteus.Tools
{
    /// <summary>
    /// Docked tool panel listing alerts; double-clicking a row applies its filter to the data.
    /// </summary>
    public class AlertControl : ProteusToolControl
    {
        /// <summary>
        /// Created once per control and never replaced, so the list returned by AlertList is the
        /// same object the grid is bound to after LoadData.
        /// </summary>
        private AlertDataList gAlertDataList = new AlertDataList();
        private DevExpress.XtraGrid.GridControl gAlertGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gAlertGridView;
        private DevExpress.XtraGrid.Columns.GridColumn gSeverityGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gIndexGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gFilterGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gSourceGridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn gAlertMessagegGidColumn;
        /// <summary>
        /// Editor for the severity column: cell values 0, 1 and 2 show images 0, 1 and 2 of
        /// imgListAlertList, with the captions Warning, Serious and Very Serious.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private System.Windows.Forms.ImageList imgListAlertList;
        /// <summary> Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public AlertControl()
        {
            InitializeComponent();            
        }

        public AlertDataList AlertList
        {
            get { return gAlertDataList; }
        }

        #region Public management functions for AlertControl

        /// <summary>
        /// Only appends to the list; rows appear once LoadData has bound it to the grid.
        /// </summary>
        public void Add(AlertSeverity pSeverity, int pIndex, String pFilter, String pSource, String pAlertMessage)
        {
            gAlertDataList.Add(new AlertData(pSeverity, pIndex, pFilter, pSource, pAlertMessage));
        }
        
        /// <summary>
        /// Always returns 0.
        /// </summary>
        public int LoadData()
        {
            int nRetVal = 0;
            // Hands the grid the list object itself, not a copy; each column reads the AlertData
            // member named by its FieldName, for example ColFilter.
            gAlertGrid.DataSource = gAlertDataList;
            return nRetVal;        
        }

        #endregion

        #region Events Management Code

        /// <summary>
        /// Single clicks do nothing; a filter is applied only from the double-click handler.
        /// </summary>
        private void gAlertGridView_Click(object sender, EventArgs e)
        {
        }

        private void gAlertGridView_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Base.ColumnView v;
            // The grid has only one view registered, so this cast resolves to gAlertGridView.
            v = (DevExpress.XtraGrid.Views.Base.ColumnView)gAlertGrid.FocusedView;
            // Returns when no valid row is focused, for example when the list is empty, so the
            // cell reads below never run against a missing row.
            if (!v.IsValidRowHandle(v.FocusedRowHandle))
                return;

            // These names must match the FieldName values set in InitializeComponent; the index
            // value is unboxed straight to int.
            String s = v.GetRowCellValue(v.FocusedRowHandle, "ColFilter").ToString();
            // The DataSet column is never made visible, yet its value can still be read here
            // because the column is in the view's Columns collection.
            int n = (int)v.GetRowCellValue(v.FocusedRowHandle, "ColIndex");
            // The list is built from the value that GetLogSource returns, so the filter applies to
            // that source.
            BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList fLST = new BRAVEBEX.Proteus.Data.Data.ActiveFilterStringList(GetLogSource());
            // Cleared first so that only this alert's filter is applied.
            fLST.Clear();
            // The alert's index is passed together with its filter text, so the filter is tied to
            // that data set.
            fLST.SetActiveFilterString(s, n);

            // The filter is raised before the active data set is switched to the alert's index.
            OnFilterEvent(new FilterEventArgs(fLST, FilterSource.ProtesTool));
            OnActivePDSEvent(new ActivePDSEventArgs(-1, n));                        

            try
            {
                // Expects the control three levels inside a DockPanel; at any other depth or host
                // nothing is brought forward, and a null parent is swallowed by the empty catch.
                if (this.Parent.Parent.Parent is DevExpress.XtraBars.Docking.DockPanel)
                {
                    DevExpress.XtraBars.Docking.DockPanel dp = (DevExpress.XtraBars.Docking.DockPanel)this.Parent.Parent.Parent;
                    // Every child panel with a matching caption is shown, so more than one panel
                    // can come forward.
                    for (int i = 0; i < dp.Count; i++)
                    {
                        // Panels are matched by their exact caption, so renaming the Gantt grid
                        // panel stops it from being shown here.
                        if (dp[i].Text == "GridGantt")
                            dp[i].Show();
                    }
                }
            }
            catch
            {
            }
            
        }

        /// <summary>
        /// A new menu item is built on each popup, so its click handler is bound once per item and
        /// never piles up.
        /// </summary>
        private void gAlertGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            DevExpress.Utils.Menu.DXMenuItem popItemExportToXLS;
            popItemExportToXLS = new DevExpress.Utils.Menu.DXMenuItem("Export to Excel");
            popItemExportToXLS.BeginGroup = true;
            // The handler is attached to this new item only, and the item is discarded with the
            // menu.
            popItemExportToXLS.Click += new EventHandler(vExportToXLSMenuItem_Click);
                
            // The new item is appended after the grid's own entries; BeginGroup draws a separator
            // above it.
            DevExpress.Utils.Menu.DXSubMenuItem subMenuItem4 = (DevExpress.Utils.Menu.DXSubMenuItem)e.Menu;
            subMenuItem4.Items.Add(popItemExportToXLS);
        }

        private void vExportToXLSMenuItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only a DXMenuItem sender starts an export; for any other sender the method does
                // nothing.
                if (sender is DevExpress.Utils.Menu.DXMenuItem)
                {
                    DevExpress.Utils.Menu.DXMenuItem item = (DevExpress.Utils.Menu.DXMenuItem)sender;

                    // The export file name is built by GeneralUtil from this pattern.
                    string _FileName = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_AlertsExport_{0}.xls");

                    // An empty name from the helper skips the export without any message.
                    if (_FileName != "")
                    {
                        // The current cursor is kept so that it can be restored once the export
                        // finishes.
                        System.Windows.Forms.Cursor _OldCursor = System.Windows.Forms.Cursor.Current;

                        DevExpress.XtraGrid.Views.Grid.GridView v;
                        v = (DevExpress.XtraGrid.Views.Grid.GridView)gAlertGridView;

                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        // Value mode writes the raw cell values, so severity is exported as its
                        // stored value rather than its icon.
                        v.ExportToXls(_FileName, new DevExpress.XtraPrinting.XlsExportOptions(DevExpress.XtraPrinting.TextExportMode.Value));
                        System.Windows.Forms.Cursor.Current = _OldCursor;

                        // The file is opened only after the export has written it and the cursor
                        // has been restored.
                        GeneralUtil.OpenFile(_FileName);
                    }
                }

            }
            catch (Exception _ex)
            {

                // Failures from both the export and the opening of the file end up here as a
                // message box rather than propagating.
                System.Windows.Forms.MessageBox.Show("Error when exporting to Excel.  Error message: " + _ex.Message, "Error during Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        /// <summary> Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The image list was created inside components, so it is released here only on an
            // explicit dispose and not during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The grid is a child control, so it is disposed through the base class.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertControl));
            this.gAlertGrid = new DevExpress.XtraGrid.GridControl();
            this.gAlertGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gSeverityGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemImageComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgListAlertList = new System.Windows.Forms.ImageList(this.components);
            this.gIndexGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gFilterGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gSourceGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gAlertMessagegGidColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gAlertGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gAlertGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // gAlertGrid
            // 
            this.gAlertGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gAlertGrid.Location = new System.Drawing.Point(0, 0);
            this.gAlertGrid.MainView = this.gAlertGridView;
            this.gAlertGrid.Name = "gAlertGrid";
            this.gAlertGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBox2});
            this.gAlertGrid.Size = new System.Drawing.Size(1082, 519);
            this.gAlertGrid.TabIndex = 0;
            this.gAlertGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gAlertGridView});
            // 
            // gAlertGridView
            // 
            this.gAlertGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gSeverityGridColumn,
            this.gIndexGridColumn,
            this.gFilterGridColumn,
            this.gSourceGridColumn,
            this.gAlertMessagegGidColumn});
            this.gAlertGridView.GridControl = this.gAlertGrid;
            this.gAlertGridView.GroupPanelText = "Double Click a row in grid to apply its filter condition in Gantt Grid - Allows " +
    "seeing which records that violated a specific Alert.";
            this.gAlertGridView.Name = "gAlertGridView";
            this.gAlertGridView.OptionsView.ShowGroupPanel = false;
            this.gAlertGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.gAlertGridView_PopupMenuShowing);
            this.gAlertGridView.Click += new System.EventHandler(this.gAlertGridView_Click);
            this.gAlertGridView.DoubleClick += new System.EventHandler(this.gAlertGridView_DoubleClick);
            // 
            // gSeverityGridColumn
            // 
            this.gSeverityGridColumn.Caption = "!";
            this.gSeverityGridColumn.ColumnEdit = this.repositoryItemImageComboBox2;
            this.gSeverityGridColumn.FieldName = "ColSeverity";
            this.gSeverityGridColumn.Name = "gSeverityGridColumn";
            this.gSeverityGridColumn.OptionsColumn.AllowEdit = false;
            this.gSeverityGridColumn.OptionsColumn.AllowFocus = false;
            this.gSeverityGridColumn.OptionsColumn.AllowMove = false;
            this.gSeverityGridColumn.OptionsColumn.ReadOnly = true;
            this.gSeverityGridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gSeverityGridColumn.Visible = true;
            this.gSeverityGridColumn.VisibleIndex = 0;
            this.gSeverityGridColumn.Width = 82;
            // 
            // repositoryItemImageComboBox2
            // 
            this.repositoryItemImageComboBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.repositoryItemImageComboBox2.AllowFocused = false;
            this.repositoryItemImageComboBox2.AutoHeight = false;
            serializableAppearanceObject3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.repositoryItemImageComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, false, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", null, null, false)});
            this.repositoryItemImageComboBox2.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Warning", 0, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Serious", 1, 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Very Serious", 2, 2)});
            this.repositoryItemImageComboBox2.Name = "repositoryItemImageComboBox2";
            this.repositoryItemImageComboBox2.SmallImages = this.imgListAlertList;
            // 
            // imgListAlertList
            // 
            this.imgListAlertList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListAlertList.ImageStream")));
            this.imgListAlertList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgListAlertList.Images.SetKeyName(0, "Warning.gif");
            this.imgListAlertList.Images.SetKeyName(1, "exclamationRed.gif");
            this.imgListAlertList.Images.SetKeyName(2, "stop16.gif");
            // 
            // gIndexGridColumn
            // 
            this.gIndexGridColumn.Caption = "DataSet";
            this.gIndexGridColumn.FieldName = "ColIndex";
            this.gIndexGridColumn.Name = "gIndexGridColumn";
            this.gIndexGridColumn.OptionsColumn.AllowEdit = false;
            this.gIndexGridColumn.OptionsColumn.AllowFocus = false;
            this.gIndexGridColumn.OptionsColumn.AllowMove = false;
            this.gIndexGridColumn.OptionsColumn.AllowSize = false;
            this.gIndexGridColumn.OptionsColumn.FixedWidth = true;
            this.gIndexGridColumn.OptionsColumn.ReadOnly = true;
            this.gIndexGridColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.gIndexGridColumn.Width = 65;
            // 
            // gFilterGridColumn
            // 
            this.gFilterGridColumn.Caption = "Filter (Click to apply)";
            this.gFilterGridColumn.FieldName = "ColFilter";
            this.gFilterGridColumn.Name = "gFilterGridColumn";
            this.gFilterGridColumn.OptionsColumn.AllowEdit = false;
            this.gFilterGridColumn.OptionsColumn.AllowFocus = false;
            this.gFilterGridColumn.OptionsColumn.ReadOnly = true;
            this.gFilterGridColumn.Visible = true;
            this.gFilterGridColumn.VisibleIndex = 1;
            this.gFilterGridColumn.Width = 131;
            // 
            // gSourceGridColumn
            // 
            this.gSourceGridColumn.Caption = "Source";
            this.gSourceGridColumn.FieldName = "ColSource";
            this.gSourceGridColumn.Name = "gSourceGridColumn";
            this.gSourceGridColumn.OptionsColumn.AllowEdit = false;
            this.gSourceGridColumn.OptionsColumn.AllowFocus = false;
            this.gSourceGridColumn.OptionsColumn.ReadOnly = true;
            this.gSourceGridColumn.Visible = true;
            this.gSourceGridColumn.VisibleIndex = 2;
            this.gSourceGridColumn.Width = 67;
            // 
            // gAlertMessagegGidColumn
            // 
            this.gAlertMessagegGidColumn.Caption = "Alert Message";
            this.gAlertMessagegGidColumn.FieldName = "ColAlertMessage";
            this.gAlertMessagegGidColumn.Name = "gAlertMessagegGidColumn";
            this.gAlertMessagegGidColumn.OptionsColumn.AllowEdit = false;
            this.gAlertMessagegGidColumn.OptionsColumn.AllowFocus = false;
            this.gAlertMessagegGidColumn.OptionsColumn.ReadOnly = true;
            this.gAlertMessagegGidColumn.Visible = true;
            this.gAlertMessagegGidColumn.VisibleIndex = 3;
            this.gAlertMessagegGidColumn.Width = 781;
            // 
            // AlertControl
            // 
            this.Controls.Add(this.gAlertGrid);
            this.Name = "AlertControl";
            this.Size = new System.Drawing.Size(1082, 519);
            ((System.ComponentModel.ISupportInitialize)(this.gAlertGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gAlertGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


    }
}
