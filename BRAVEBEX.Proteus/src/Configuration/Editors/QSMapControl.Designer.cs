namespace BRAVEBEX.Proteus.Configuration.Editors
{
    partial class QSMapControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraMap.SizeLegend superToolTip1 = new DevExpress.XtraMap.SizeLegend();
            DevExpress.XtraMap.MiniMap miniMap1 = new DevExpress.XtraMap.MiniMap();
            DevExpress.XtraMap.DynamicMiniMapBehavior dynamicMiniMapBehavior1 = new DevExpress.XtraMap.DynamicMiniMapBehavior();
            this.cMapControl = new DevExpress.XtraMap.MapControl();
            this.cToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.cPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cZoomLevel = new DevExpress.XtraEditors.TextEdit();
            this.cUpdateZoom = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cLongitude = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cLatitude = new DevExpress.XtraEditors.TextEdit();
            this.cBtnUpdateField = new DevExpress.XtraEditors.SimpleButton();
            this.gBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.gEditObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gLoadObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gSaveObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gDeleteObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.gAddBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cBarEditModeItem = new DevExpress.XtraBars.BarCheckItem();
            this.cBarSnapToGridItem = new DevExpress.XtraBars.BarCheckItem();
            this.cBarShowGridItem = new DevExpress.XtraBars.BarCheckItem();
            this.cBarItemEditMode = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.cBarItemShowPins = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.cBarItemShowText = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.cBarItemAddPolygon = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemAddPolyLine = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemAddNewRecord = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemShowDots = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.cBarItemShowShapes = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemExportTo = new DevExpress.XtraBars.BarSubItem();
            this.cBarItemExportToImage = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemExportToClipboard = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemEditBackground = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.cBarItemShowMap = new DevExpress.XtraBars.BarToggleSwitchItem();
            this.cBarItemOpenInGoogleMaps = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemGoogleMaps = new DevExpress.XtraBars.BarSubItem();
            this.cBarItemGoogleMapsMAP = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemGoogleMapsSATELLITE = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemGoogleMapsSTREETVIEW = new DevExpress.XtraBars.BarButtonItem();
            this.cBarItemSetRowLocation = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.cBarItemColorEdit = new DevExpress.XtraBars.BarEditItem();
            this.cRepositoryItemColorEdit = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
            this.cBarItemBorderWidth = new DevExpress.XtraBars.BarEditItem();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.cBarGridSizeItem = new DevExpress.XtraBars.BarEditItem();
            this.cPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cMapControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPanelControl)).BeginInit();
            this.cPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cZoomLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUpdateZoom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLongitude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLatitude.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryItemColorEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // cMapControl
            // 
            this.cMapControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cMapControl.Legends.Add(superToolTip1);
            this.cMapControl.Location = new System.Drawing.Point(0, 29);
            miniMap1.Behavior = dynamicMiniMapBehavior1;
            miniMap1.Height = 100;
            miniMap1.Width = 100;
            this.cMapControl.MiniMap = miniMap1;
            this.cMapControl.Name = "cMapControl";
            this.cMapControl.Size = new System.Drawing.Size(760, 453);
            this.cMapControl.TabIndex = 1;
            this.cMapControl.ToolTipController = this.cToolTipController;
            this.cMapControl.ZoomLevel = 10D;
            this.cMapControl.MapItemClick += new DevExpress.XtraMap.MapItemClickEventHandler(this.cMapControl_MapItemClick);
            this.cMapControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cMapControl_KeyDown);
            this.cMapControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.QSMapControl_MouseClick);
            this.cMapControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cMapControl_MouseDown);
            this.cMapControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cMapControl_MouseMove);
            this.cMapControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cMapControl_MouseUp);
            // 
            // cToolTipController
            // 
            this.cToolTipController.AllowHtmlText = true;
            this.cToolTipController.Rounded = true;
            this.cToolTipController.BeforeShow += new DevExpress.Utils.ToolTipControllerBeforeShowEventHandler(this.cToolTipController_BeforeShow);
            this.cToolTipController.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.cToolTipController_HyperlinkClick);
            // 
            // cPanelControl
            // 
            this.cPanelControl.Controls.Add(this.simpleButton1);
            this.cPanelControl.Controls.Add(this.labelControl3);
            this.cPanelControl.Controls.Add(this.cZoomLevel);
            this.cPanelControl.Controls.Add(this.cUpdateZoom);
            this.cPanelControl.Controls.Add(this.labelControl2);
            this.cPanelControl.Controls.Add(this.cLongitude);
            this.cPanelControl.Controls.Add(this.labelControl1);
            this.cPanelControl.Controls.Add(this.cLatitude);
            this.cPanelControl.Controls.Add(this.cBtnUpdateField);
            this.cPanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.cPanelControl.Location = new System.Drawing.Point(0, 0);
            this.cPanelControl.Name = "cPanelControl";
            this.cPanelControl.Size = new System.Drawing.Size(765, 31);
            this.cPanelControl.TabIndex = 0;
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(5, 4);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(23, 23);
            this.simpleButton1.TabIndex = 8;
            this.simpleButton1.Text = "simpleButton1";
            this.simpleButton1.Visible = false;
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl3.Location = new System.Drawing.Point(221, 9);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(30, 13);
            this.labelControl3.TabIndex = 7;
            this.labelControl3.Text = "Zoom:";
            this.labelControl3.ToolTip = "Longitude";
            this.labelControl3.ToolTipController = this.cToolTipController;
            // 
            // cZoomLevel
            // 
            this.cZoomLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cZoomLevel.Location = new System.Drawing.Point(254, 8);
            this.cZoomLevel.Name = "cZoomLevel";
            this.cZoomLevel.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cZoomLevel.Properties.Appearance.Options.UseFont = true;
            this.cZoomLevel.Size = new System.Drawing.Size(75, 18);
            this.cZoomLevel.TabIndex = 6;
            // 
            // cUpdateZoom
            // 
            this.cUpdateZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cUpdateZoom.EditValue = true;
            this.cUpdateZoom.Location = new System.Drawing.Point(584, 6);
            this.cUpdateZoom.Name = "cUpdateZoom";
            this.cUpdateZoom.Properties.Caption = "Update Zoom";
            this.cUpdateZoom.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style5;
            this.cUpdateZoom.Size = new System.Drawing.Size(101, 22);
            this.cUpdateZoom.TabIndex = 5;
            this.cUpdateZoom.ToolTip = "When checked, the Zoom Level setting will also be saved back to the current recor" +
    "d.";
            this.cUpdateZoom.ToolTipController = this.cToolTipController;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Location = new System.Drawing.Point(470, 9);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(27, 13);
            this.labelControl2.TabIndex = 4;
            this.labelControl2.Text = "Long:";
            this.labelControl2.ToolTip = "Longitude";
            this.labelControl2.ToolTipController = this.cToolTipController;
            // 
            // cLongitude
            // 
            this.cLongitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cLongitude.Location = new System.Drawing.Point(503, 8);
            this.cLongitude.Name = "cLongitude";
            this.cLongitude.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLongitude.Properties.Appearance.Options.UseFont = true;
            this.cLongitude.Size = new System.Drawing.Size(75, 18);
            this.cLongitude.TabIndex = 3;
            this.cLongitude.EditValueChanged += new System.EventHandler(this.cLongitude_EditValueChanged);
            this.cLongitude.DoubleClick += new System.EventHandler(this.cLongitude_DoubleClick);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Location = new System.Drawing.Point(359, 9);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(19, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Lat:";
            this.labelControl1.ToolTip = "Latitude";
            this.labelControl1.ToolTipController = this.cToolTipController;
            // 
            // cLatitude
            // 
            this.cLatitude.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cLatitude.Location = new System.Drawing.Point(384, 8);
            this.cLatitude.Name = "cLatitude";
            this.cLatitude.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLatitude.Properties.Appearance.Options.UseFont = true;
            this.cLatitude.Size = new System.Drawing.Size(75, 18);
            this.cLatitude.TabIndex = 1;
            this.cLatitude.DoubleClick += new System.EventHandler(this.cLatitude_DoubleClick);
            // 
            // cBtnUpdateField
            // 
            this.cBtnUpdateField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBtnUpdateField.Location = new System.Drawing.Point(697, 5);
            this.cBtnUpdateField.Name = "cBtnUpdateField";
            this.cBtnUpdateField.Size = new System.Drawing.Size(63, 23);
            this.cBtnUpdateField.TabIndex = 0;
            this.cBtnUpdateField.Text = "Update";
            this.cBtnUpdateField.Click += new System.EventHandler(this.cBtnUpdateField_Click);
            // 
            // gBarManager
            // 
            this.gBarManager.DockControls.Add(this.barDockControl1);
            this.gBarManager.DockControls.Add(this.barDockControl2);
            this.gBarManager.DockControls.Add(this.barDockControl3);
            this.gBarManager.DockControls.Add(this.barDockControl4);
            this.gBarManager.Form = this;
            this.gBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.gEditObjectBarButtonItem,
            this.gLoadObjectBarButtonItem,
            this.gSaveObjectBarButtonItem,
            this.gDeleteObjectBarButtonItem,
            this.barStaticItem1,
            this.gAddBarButtonItem,
            this.cBarEditModeItem,
            this.cBarSnapToGridItem,
            this.cBarShowGridItem,
            this.cBarItemEditMode,
            this.cBarItemShowPins,
            this.cBarItemShowText,
            this.cBarItemAddPolygon,
            this.cBarItemAddPolyLine,
            this.cBarItemAddNewRecord,
            this.cBarItemShowDots,
            this.cBarItemShowShapes,
            this.barButtonItem1,
            this.cBarItemExportTo,
            this.cBarItemExportToImage,
            this.cBarItemExportToClipboard,
            this.cBarItemEditBackground,
            this.cBarItemShowMap,
            this.cBarItemOpenInGoogleMaps,
            this.cBarItemGoogleMaps,
            this.cBarItemGoogleMapsMAP,
            this.cBarItemGoogleMapsSATELLITE,
            this.cBarItemGoogleMapsSTREETVIEW,
            this.cBarItemSetRowLocation,
            this.barSubItem1,
            this.cBarItemColorEdit,
            this.cBarItemBorderWidth});
            this.gBarManager.MaxItemId = 66;
            this.gBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cRepositoryItemColorEdit,
            this.repositoryItemSpinEdit1});
            this.gBarManager.ToolTipController = this.cToolTipController;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Size = new System.Drawing.Size(765, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 485);
            this.barDockControl2.Size = new System.Drawing.Size(765, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Size = new System.Drawing.Size(0, 485);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(765, 0);
            this.barDockControl4.Size = new System.Drawing.Size(0, 485);
            // 
            // gEditObjectBarButtonItem
            // 
            this.gEditObjectBarButtonItem.Caption = "Edit Item";
            this.gEditObjectBarButtonItem.Id = 23;
            this.gEditObjectBarButtonItem.Name = "gEditObjectBarButtonItem";
            // 
            // gLoadObjectBarButtonItem
            // 
            this.gLoadObjectBarButtonItem.Caption = "Load Item";
            this.gLoadObjectBarButtonItem.Id = 24;
            this.gLoadObjectBarButtonItem.Name = "gLoadObjectBarButtonItem";
            // 
            // gSaveObjectBarButtonItem
            // 
            this.gSaveObjectBarButtonItem.Caption = "Save Item";
            this.gSaveObjectBarButtonItem.Id = 25;
            this.gSaveObjectBarButtonItem.Name = "gSaveObjectBarButtonItem";
            // 
            // gDeleteObjectBarButtonItem
            // 
            this.gDeleteObjectBarButtonItem.Caption = "Delete Item";
            this.gDeleteObjectBarButtonItem.Id = 26;
            this.gDeleteObjectBarButtonItem.Name = "gDeleteObjectBarButtonItem";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "barStaticItem1";
            this.barStaticItem1.Id = 27;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // gAddBarButtonItem
            // 
            this.gAddBarButtonItem.Caption = "Add Item";
            this.gAddBarButtonItem.Id = 28;
            this.gAddBarButtonItem.Name = "gAddBarButtonItem";
            // 
            // cBarEditModeItem
            // 
            this.cBarEditModeItem.Caption = "EditMode Active";
            this.cBarEditModeItem.Hint = "Click to toggle the editmode state";
            this.cBarEditModeItem.Id = 31;
            this.cBarEditModeItem.Name = "cBarEditModeItem";
            // 
            // cBarSnapToGridItem
            // 
            this.cBarSnapToGridItem.Id = 45;
            this.cBarSnapToGridItem.Name = "cBarSnapToGridItem";
            // 
            // cBarShowGridItem
            // 
            this.cBarShowGridItem.Id = 46;
            this.cBarShowGridItem.Name = "cBarShowGridItem";
            // 
            // cBarItemEditMode
            // 
            this.cBarItemEditMode.Caption = "Edit Mode";
            this.cBarItemEditMode.Id = 40;
            this.cBarItemEditMode.Name = "cBarItemEditMode";
            this.cBarItemEditMode.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemEditMode_CheckedChanged);
            // 
            // cBarItemShowPins
            // 
            this.cBarItemShowPins.Caption = "Show Pins";
            this.cBarItemShowPins.Id = 41;
            this.cBarItemShowPins.Name = "cBarItemShowPins";
            this.cBarItemShowPins.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemShowPins_CheckedChanged);
            // 
            // cBarItemShowText
            // 
            this.cBarItemShowText.Caption = "Show Text";
            this.cBarItemShowText.Id = 42;
            this.cBarItemShowText.Name = "cBarItemShowText";
            this.cBarItemShowText.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemShowText_CheckedChanged);
            // 
            // cBarItemAddPolygon
            // 
            this.cBarItemAddPolygon.Caption = "Add Polygon";
            this.cBarItemAddPolygon.Id = 43;
            this.cBarItemAddPolygon.Name = "cBarItemAddPolygon";
            this.cBarItemAddPolygon.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemAddPolygon_ItemClick);
            // 
            // cBarItemAddPolyLine
            // 
            this.cBarItemAddPolyLine.Caption = "Add Polyline";
            this.cBarItemAddPolyLine.Id = 44;
            this.cBarItemAddPolyLine.Name = "cBarItemAddPolyLine";
            this.cBarItemAddPolyLine.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemAddPolyLine_ItemClick);
            // 
            // cBarItemAddNewRecord
            // 
            this.cBarItemAddNewRecord.Caption = "Add New Record";
            this.cBarItemAddNewRecord.Id = 47;
            this.cBarItemAddNewRecord.Name = "cBarItemAddNewRecord";
            this.cBarItemAddNewRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemAddNewRecord_ItemClick);
            // 
            // cBarItemShowDots
            // 
            this.cBarItemShowDots.Caption = "Show Dots";
            this.cBarItemShowDots.Id = 48;
            this.cBarItemShowDots.Name = "cBarItemShowDots";
            this.cBarItemShowDots.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemShowDots_CheckedChanged);
            // 
            // cBarItemShowShapes
            // 
            this.cBarItemShowShapes.Caption = "Show Shapes";
            this.cBarItemShowShapes.Id = 49;
            this.cBarItemShowShapes.Name = "cBarItemShowShapes";
            this.cBarItemShowShapes.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemShowShapes_CheckedChanged);
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Export Map...";
            this.barButtonItem1.Id = 50;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // cBarItemExportTo
            // 
            this.cBarItemExportTo.Caption = "Export To ...";
            this.cBarItemExportTo.Id = 51;
            this.cBarItemExportTo.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemExportToImage),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemExportToClipboard)});
            this.cBarItemExportTo.Name = "cBarItemExportTo";
            // 
            // cBarItemExportToImage
            // 
            this.cBarItemExportToImage.Caption = "Image (png)";
            this.cBarItemExportToImage.Id = 52;
            this.cBarItemExportToImage.Name = "cBarItemExportToImage";
            this.cBarItemExportToImage.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemExportToImage_ItemClick);
            // 
            // cBarItemExportToClipboard
            // 
            this.cBarItemExportToClipboard.Caption = "Clipboard";
            this.cBarItemExportToClipboard.Id = 53;
            this.cBarItemExportToClipboard.Name = "cBarItemExportToClipboard";
            this.cBarItemExportToClipboard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemExportToClipboard_ItemClick);
            // 
            // cBarItemEditBackground
            // 
            this.cBarItemEditBackground.Caption = "Activate Background";
            this.cBarItemEditBackground.Description = "This will allow clicking on items in the background layer.";
            this.cBarItemEditBackground.Id = 54;
            this.cBarItemEditBackground.Name = "cBarItemEditBackground";
            this.cBarItemEditBackground.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemEditBackground_CheckedChanged);
            // 
            // cBarItemShowMap
            // 
            this.cBarItemShowMap.Caption = "Show Map";
            this.cBarItemShowMap.Id = 55;
            this.cBarItemShowMap.Name = "cBarItemShowMap";
            this.cBarItemShowMap.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemShowMap_CheckedChanged);
            // 
            // cBarItemOpenInGoogleMaps
            // 
            this.cBarItemOpenInGoogleMaps.Id = 61;
            this.cBarItemOpenInGoogleMaps.Name = "cBarItemOpenInGoogleMaps";
            // 
            // cBarItemGoogleMaps
            // 
            this.cBarItemGoogleMaps.Caption = "Open in Google Maps ...";
            this.cBarItemGoogleMaps.Id = 57;
            this.cBarItemGoogleMaps.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.cBarItemGoogleMapsMAP, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "OPEN IN GOOGLE MAPS (AS MAP)", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.cBarItemGoogleMapsSATELLITE, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "OPEN IN GOOGLE MAPS (AS SATELLITE MAP)", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.cBarItemGoogleMapsSTREETVIEW, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "OPEN IN GOOGLE MAPS (AS STREETVIEW MAP)", "")});
            this.cBarItemGoogleMaps.Name = "cBarItemGoogleMaps";
            // 
            // cBarItemGoogleMapsMAP
            // 
            this.cBarItemGoogleMapsMAP.Caption = "as Map";
            this.cBarItemGoogleMapsMAP.Id = 58;
            this.cBarItemGoogleMapsMAP.Name = "cBarItemGoogleMapsMAP";
            this.cBarItemGoogleMapsMAP.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemGoogleMapsMAP_ItemClick);
            // 
            // cBarItemGoogleMapsSATELLITE
            // 
            this.cBarItemGoogleMapsSATELLITE.Caption = "as Satellite";
            this.cBarItemGoogleMapsSATELLITE.Id = 59;
            this.cBarItemGoogleMapsSATELLITE.Name = "cBarItemGoogleMapsSATELLITE";
            this.cBarItemGoogleMapsSATELLITE.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemGoogleMapsSATELLITE_ItemClick);
            // 
            // cBarItemGoogleMapsSTREETVIEW
            // 
            this.cBarItemGoogleMapsSTREETVIEW.Caption = "as StreetView";
            this.cBarItemGoogleMapsSTREETVIEW.Id = 60;
            this.cBarItemGoogleMapsSTREETVIEW.Name = "cBarItemGoogleMapsSTREETVIEW";
            this.cBarItemGoogleMapsSTREETVIEW.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemGoogleMapsSTREETVIEW_ItemClick);
            // 
            // cBarItemSetRowLocation
            // 
            this.cBarItemSetRowLocation.Caption = "Set Row\'s Location";
            this.cBarItemSetRowLocation.Id = 62;
            this.cBarItemSetRowLocation.Name = "cBarItemSetRowLocation";
            this.cBarItemSetRowLocation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarItemSetRowLocation_ItemClick);
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = "Shape Properties";
            this.barSubItem1.Id = 63;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.cBarItemColorEdit, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "SET SHAPE COLOR.", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemBorderWidth)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // cBarItemColorEdit
            // 
            this.cBarItemColorEdit.Caption = "Color";
            this.cBarItemColorEdit.Edit = this.cRepositoryItemColorEdit;
            this.cBarItemColorEdit.EditValue = "128";
            this.cBarItemColorEdit.Id = 64;
            this.cBarItemColorEdit.Name = "cBarItemColorEdit";
            this.cBarItemColorEdit.ShortcutKeyDisplayString = "Set a color for your selected shape.";
            this.cBarItemColorEdit.EditValueChanged += new System.EventHandler(this.cBarItemColorEdit_EditValueChanged);
            // 
            // cRepositoryItemColorEdit
            // 
            this.cRepositoryItemColorEdit.AutoHeight = false;
            this.cRepositoryItemColorEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cRepositoryItemColorEdit.ColorText = DevExpress.XtraEditors.Controls.ColorText.None;
            this.cRepositoryItemColorEdit.Name = "cRepositoryItemColorEdit";
            this.cRepositoryItemColorEdit.StoreColorAsInteger = true;
            // 
            // cBarItemBorderWidth
            // 
            this.cBarItemBorderWidth.Caption = "Border Width";
            this.cBarItemBorderWidth.Edit = this.repositoryItemSpinEdit1;
            this.cBarItemBorderWidth.Id = 65;
            this.cBarItemBorderWidth.Name = "cBarItemBorderWidth";
            this.cBarItemBorderWidth.EditValueChanged += new System.EventHandler(this.cBarItemBorderWidth_EditValueChanged);
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // cBarGridSizeItem
            // 
            this.cBarGridSizeItem.Edit = null;
            this.cBarGridSizeItem.Id = -1;
            this.cBarGridSizeItem.Name = "cBarGridSizeItem";
            // 
            // cPopupMenu
            // 
            this.cPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemEditMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemEditBackground),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemShowMap),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemShowPins, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemShowText),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemShowDots),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemShowShapes),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemAddPolygon, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemAddPolyLine),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemSetRowLocation),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemAddNewRecord),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemExportTo, true),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.Caption, this.cBarItemGoogleMaps, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "OPEN IN GOOGLE MAPS (AS MAP)", "")});
            this.cPopupMenu.Manager = this.gBarManager;
            this.cPopupMenu.Name = "cPopupMenu";
            this.cPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.cPopupMenu_BeforePopup);
            // 
            // QSMapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cPanelControl);
            this.Controls.Add(this.cMapControl);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "QSMapControl";
            this.Size = new System.Drawing.Size(765, 485);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.QSMapControl_MouseClick);
            ((System.ComponentModel.ISupportInitialize)(this.cMapControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPanelControl)).EndInit();
            this.cPanelControl.ResumeLayout(false);
            this.cPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cZoomLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cUpdateZoom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLongitude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLatitude.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryItemColorEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraMap.MapControl cMapControl;
        private DevExpress.Utils.ToolTipController cToolTipController;
        private DevExpress.XtraEditors.PanelControl cPanelControl;
        private DevExpress.XtraEditors.SimpleButton cBtnUpdateField;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit cLongitude;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit cLatitude;
        private DevExpress.XtraEditors.CheckEdit cUpdateZoom;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit cZoomLevel;

        #region Controls from MapDesigner
        private DevExpress.XtraBars.BarManager gBarManager;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem gEditObjectBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem gLoadObjectBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem gSaveObjectBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem gDeleteObjectBarButtonItem;
        private DevExpress.XtraBars.BarStaticItem barStaticItem1;
        private DevExpress.XtraBars.BarButtonItem gAddBarButtonItem;
        private DevExpress.XtraBars.BarCheckItem cBarEditModeItem;
        private DevExpress.XtraBars.BarCheckItem cBarSnapToGridItem;
        private DevExpress.XtraBars.BarCheckItem cBarShowGridItem;
        private DevExpress.XtraBars.BarEditItem cBarGridSizeItem;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemEditMode;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemShowPins;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemShowText;
        private DevExpress.XtraBars.BarButtonItem cBarItemAddPolygon;
        private DevExpress.XtraBars.BarButtonItem cBarItemAddPolyLine;
        private DevExpress.XtraBars.PopupMenu cPopupMenu;
        private DevExpress.XtraBars.BarButtonItem cBarItemAddNewRecord;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemShowDots;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemShowShapes;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarSubItem cBarItemExportTo;
        private DevExpress.XtraBars.BarButtonItem cBarItemExportToImage;
        private DevExpress.XtraBars.BarButtonItem cBarItemExportToClipboard;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemEditBackground;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemShowMap;
        private DevExpress.XtraBars.BarButtonItem cBarItemOpenInGoogleMaps;
        private DevExpress.XtraBars.BarSubItem cBarItemGoogleMaps;
        private DevExpress.XtraBars.BarButtonItem cBarItemGoogleMapsMAP;
        private DevExpress.XtraBars.BarButtonItem cBarItemGoogleMapsSATELLITE;
        private DevExpress.XtraBars.BarButtonItem cBarItemGoogleMapsSTREETVIEW;
        private DevExpress.XtraBars.BarButtonItem cBarItemSetRowLocation;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarEditItem cBarItemColorEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit cRepositoryItemColorEdit;
        private DevExpress.XtraBars.BarEditItem cBarItemBorderWidth;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        #endregion
    }
}
