namespace BRAVEBEX.Proteus.Configuration.Editors
{
    partial class QSTileViewControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cGridControl = new DevExpress.XtraGrid.GridControl();
            this.cTileView = new DevExpress.XtraGrid.Views.Tile.TileView();
            this.cToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.cBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.cBarItemShowSearchPanel = new DevExpress.XtraBars.BarCheckItem();
            this.bBarItemExportPreview = new DevExpress.XtraBars.BarButtonItem();
            this.cPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTileView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // cGridControl
            // 
            this.cGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cGridControl.Location = new System.Drawing.Point(0, 0);
            this.cGridControl.MainView = this.cTileView;
            this.cGridControl.Name = "cGridControl";
            this.cGridControl.Size = new System.Drawing.Size(828, 495);
            this.cGridControl.TabIndex = 2;
            this.cGridControl.ToolTipController = this.cToolTipController;
            this.cGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.cTileView});
            // 
            // cTileView
            // 
            this.cTileView.Appearance.GroupText.BackColor = System.Drawing.Color.FromArgb(255, 224, 192);
            this.cTileView.Appearance.GroupText.Options.UseBackColor = true;
            this.cTileView.ContextButtonOptions.AllowHtmlText = true;
            this.cTileView.ContextButtonOptions.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.cTileView.GridControl = this.cGridControl;
            this.cTileView.Name = "cTileView";
            this.cTileView.OptionsTiles.ColumnCount = 2;
            this.cTileView.OptionsTiles.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.cTileView.OptionsTiles.RowCount = 0;
            this.cTileView.ViewCaption = "Test ViewCaption";
            this.cTileView.ContextButtonCustomize += new DevExpress.XtraGrid.Views.Tile.TileViewContextButtonCustomizeEventHandler(this.cTileView_ContextButtonCustomize);
            this.cTileView.ItemCustomize += new DevExpress.XtraGrid.Views.Tile.TileViewItemCustomizeEventHandler(this.cTileView_ItemCustomize);
            this.cTileView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.cTileView_FocusedRowChanged);
            this.cTileView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cTileView_MouseDown);
            this.cTileView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cTileView_MouseMove);
            // 
            // cToolTipController
            // 
            this.cToolTipController.AllowHtmlText = true;
            this.cToolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.cToolTipController_GetActiveObjectInfo);
            this.cToolTipController.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.cToolTipController_HyperlinkClick);
            // 
            // cBarManager
            // 
            this.cBarManager.AllowCustomization = false;
            this.cBarManager.AllowHtmlText = true;
            this.cBarManager.DockControls.Add(this.barDockControlTop);
            this.cBarManager.DockControls.Add(this.barDockControlBottom);
            this.cBarManager.DockControls.Add(this.barDockControlLeft);
            this.cBarManager.DockControls.Add(this.barDockControlRight);
            this.cBarManager.Form = this;
            this.cBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.cBarItemShowSearchPanel,
            this.bBarItemExportPreview});
            this.cBarManager.MaxItemId = 2;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(828, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 495);
            this.barDockControlBottom.Size = new System.Drawing.Size(828, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 495);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(828, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 495);
            // 
            // cBarItemShowSearchPanel
            // 
            this.cBarItemShowSearchPanel.Caption = "Show Search Panel";
            this.cBarItemShowSearchPanel.CheckBoxVisibility = DevExpress.XtraBars.CheckBoxVisibility.BeforeText;
            this.cBarItemShowSearchPanel.Id = 0;
            this.cBarItemShowSearchPanel.Name = "cBarItemShowSearchPanel";
            this.cBarItemShowSearchPanel.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemShowSearchPanel_CheckedChanged);
            // 
            // bBarItemExportPreview
            // 
            this.bBarItemExportPreview.Caption = "Export Preview";
            this.bBarItemExportPreview.Id = 1;
            this.bBarItemExportPreview.Name = "bBarItemExportPreview";
            this.bBarItemExportPreview.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.bBarItemExportPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bBarItemExportPreview_ItemClick);
            // 
            // cPopupMenu
            // 
            this.cPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemShowSearchPanel),
            new DevExpress.XtraBars.LinkPersistInfo(this.bBarItemExportPreview)});
            this.cPopupMenu.Manager = this.cBarManager;
            this.cPopupMenu.Name = "cPopupMenu";
            this.cPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.cPopupMenu_BeforePopup);
            // 
            // QSTileViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cGridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "QSTileViewControl";
            this.Size = new System.Drawing.Size(828, 495);
            ((System.ComponentModel.ISupportInitialize)(this.cGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTileView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraGrid.GridControl cGridControl;
        private DevExpress.XtraGrid.Views.Tile.TileView cTileView;
        private DevExpress.Utils.ToolTipController cToolTipController;
        private DevExpress.XtraBars.BarManager cBarManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarCheckItem cBarItemShowSearchPanel;
        private DevExpress.XtraBars.PopupMenu cPopupMenu;
        private DevExpress.XtraBars.BarButtonItem bBarItemExportPreview;
    }
}
