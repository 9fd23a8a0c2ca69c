namespace Proteus.Tools
{
    public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QSSpreadsheetControl));
            this.cToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.cPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.cBtnSave = new DevExpress.XtraEditors.SimpleButton();
            this.cInitializeExpression = new DevExpress.XtraEditors.MemoExEdit();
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
            this.cBtnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.cXlsPath = new DevExpress.XtraEditors.TextEdit();
            this.cBtnLoad = new DevExpress.XtraEditors.SimpleButton();
            this.cSpreadsheetControl = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            this.cPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.cBarGridSizeItem = new DevExpress.XtraBars.BarEditItem();
            this.cSpreadsheetFormulaBarControl = new DevExpress.XtraSpreadsheet.SpreadsheetFormulaBarControl();
            this.spreadsheetNameBoxControl1 = new DevExpress.XtraSpreadsheet.SpreadsheetNameBoxControl();
            this.cSplitContainerControlTop = new DevExpress.XtraEditors.SplitContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.cPanelControl)).BeginInit();
            this.cPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cInitializeExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cXlsPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spreadsheetNameBoxControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerControlTop)).BeginInit();
            this.cSplitContainerControlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // cToolTipController
            // 
            this.cToolTipController.AllowHtmlText = true;
            this.cToolTipController.Rounded = true;
            // 
            // cPanelControl
            // 
            this.cPanelControl.Controls.Add(this.cInfoLabel);
            this.cPanelControl.Controls.Add(this.cBtnSave);
            this.cPanelControl.Controls.Add(this.cInitializeExpression);
            this.cPanelControl.Controls.Add(this.cBtnRefresh);
            this.cPanelControl.Controls.Add(this.cXlsPath);
            this.cPanelControl.Controls.Add(this.cBtnLoad);
            this.cPanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.cPanelControl.Location = new System.Drawing.Point(0, 0);
            this.cPanelControl.Name = "cPanelControl";
            this.cPanelControl.Size = new System.Drawing.Size(772, 26);
            this.cPanelControl.TabIndex = 0;
            // 
            // cInfoLabel
            // 
            this.cInfoLabel.AllowHtmlString = true;
            this.cInfoLabel.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.cInfoLabel.Appearance.Image = global::Proteus.Properties.Resources.info16;
            this.cInfoLabel.Appearance.Options.UseImage = true;
            this.cInfoLabel.Location = new System.Drawing.Point(8, 4);
            this.cInfoLabel.Name = "cInfoLabel";
            this.cInfoLabel.Size = new System.Drawing.Size(16, 16);
            this.cInfoLabel.TabIndex = 5;
            this.cInfoLabel.Visible = false;
            this.cInfoLabel.DoubleClick += new System.EventHandler(this.cInfoLabel_DoubleClick);
            // 
            // cBtnSave
            // 
            this.cBtnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBtnSave.Location = new System.Drawing.Point(635, 3);
            this.cBtnSave.Name = "cBtnSave";
            this.cBtnSave.Size = new System.Drawing.Size(63, 20);
            this.cBtnSave.TabIndex = 4;
            this.cBtnSave.Text = "Save";
            this.cBtnSave.ToolTip = "Save to (predefined) file location.";
            this.cBtnSave.ToolTipController = this.cToolTipController;
            this.cBtnSave.Click += new System.EventHandler(this.cBtnSave_Click);
            // 
            // cInitializeExpression
            // 
            this.cInitializeExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cInitializeExpression.EditValue = resources.GetString("cInitializeExpression.EditValue");
            this.cInitializeExpression.Location = new System.Drawing.Point(92, 3);
            this.cInitializeExpression.MenuManager = this.gBarManager;
            this.cInitializeExpression.Name = "cInitializeExpression";
            this.cInitializeExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cInitializeExpression.Properties.ShowIcon = false;
            this.cInitializeExpression.Size = new System.Drawing.Size(523, 20);
            this.cInitializeExpression.TabIndex = 3;
            this.cInitializeExpression.Visible = false;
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
            this.cBarItemGoogleMapsSTREETVIEW});
            this.gBarManager.MaxItemId = 62;
            this.gBarManager.ToolTipController = this.cToolTipController;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.gBarManager;
            this.barDockControl1.Size = new System.Drawing.Size(772, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 485);
            this.barDockControl2.Manager = this.gBarManager;
            this.barDockControl2.Size = new System.Drawing.Size(772, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this.gBarManager;
            this.barDockControl3.Size = new System.Drawing.Size(0, 485);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(772, 0);
            this.barDockControl4.Manager = this.gBarManager;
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
            // 
            // cBarItemShowPins
            // 
            this.cBarItemShowPins.Caption = "Show Pins";
            this.cBarItemShowPins.Id = 41;
            this.cBarItemShowPins.Name = "cBarItemShowPins";
            // 
            // cBarItemShowText
            // 
            this.cBarItemShowText.Caption = "Show Text";
            this.cBarItemShowText.Id = 42;
            this.cBarItemShowText.Name = "cBarItemShowText";
            // 
            // cBarItemAddPolygon
            // 
            this.cBarItemAddPolygon.Caption = "Add Polygon";
            this.cBarItemAddPolygon.Id = 43;
            this.cBarItemAddPolygon.Name = "cBarItemAddPolygon";
            // 
            // cBarItemAddPolyLine
            // 
            this.cBarItemAddPolyLine.Caption = "Add Polyline";
            this.cBarItemAddPolyLine.Id = 44;
            this.cBarItemAddPolyLine.Name = "cBarItemAddPolyLine";
            // 
            // cBarItemAddNewRecord
            // 
            this.cBarItemAddNewRecord.Caption = "Add New Record";
            this.cBarItemAddNewRecord.Id = 47;
            this.cBarItemAddNewRecord.Name = "cBarItemAddNewRecord";
            // 
            // cBarItemShowDots
            // 
            this.cBarItemShowDots.Caption = "Show Dots";
            this.cBarItemShowDots.Id = 48;
            this.cBarItemShowDots.Name = "cBarItemShowDots";
            // 
            // cBarItemShowShapes
            // 
            this.cBarItemShowShapes.Caption = "Show Shapes";
            this.cBarItemShowShapes.Id = 49;
            this.cBarItemShowShapes.Name = "cBarItemShowShapes";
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
            // 
            // cBarItemExportToClipboard
            // 
            this.cBarItemExportToClipboard.Caption = "Clipboard";
            this.cBarItemExportToClipboard.Id = 53;
            this.cBarItemExportToClipboard.Name = "cBarItemExportToClipboard";
            // 
            // cBarItemEditBackground
            // 
            this.cBarItemEditBackground.Caption = "Activate Background";
            this.cBarItemEditBackground.Description = "This will allow clicking on items in the background layer.";
            this.cBarItemEditBackground.Id = 54;
            this.cBarItemEditBackground.Name = "cBarItemEditBackground";
            // 
            // cBarItemShowMap
            // 
            this.cBarItemShowMap.Caption = "Show Map";
            this.cBarItemShowMap.Id = 55;
            this.cBarItemShowMap.Name = "cBarItemShowMap";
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
            this.cBarItemGoogleMaps.Name = "cBarItemGoogleMaps";
            // 
            // cBarItemGoogleMapsMAP
            // 
            this.cBarItemGoogleMapsMAP.Caption = "as Map";
            this.cBarItemGoogleMapsMAP.Id = 58;
            this.cBarItemGoogleMapsMAP.Name = "cBarItemGoogleMapsMAP";
            // 
            // cBarItemGoogleMapsSATELLITE
            // 
            this.cBarItemGoogleMapsSATELLITE.Caption = "as Satellite";
            this.cBarItemGoogleMapsSATELLITE.Id = 59;
            this.cBarItemGoogleMapsSATELLITE.Name = "cBarItemGoogleMapsSATELLITE";
            // 
            // cBarItemGoogleMapsSTREETVIEW
            // 
            this.cBarItemGoogleMapsSTREETVIEW.Caption = "as StreetView";
            this.cBarItemGoogleMapsSTREETVIEW.Id = 60;
            this.cBarItemGoogleMapsSTREETVIEW.Name = "cBarItemGoogleMapsSTREETVIEW";
            // 
            // cBtnRefresh
            // 
            this.cBtnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBtnRefresh.Location = new System.Drawing.Point(704, 3);
            this.cBtnRefresh.Name = "cBtnRefresh";
            this.cBtnRefresh.Size = new System.Drawing.Size(63, 20);
            this.cBtnRefresh.TabIndex = 2;
            this.cBtnRefresh.Text = "Refresh";
            this.cBtnRefresh.ToolTip = "Refresh data (in case data has changed since loaded)";
            this.cBtnRefresh.ToolTipController = this.cToolTipController;
            this.cBtnRefresh.Click += new System.EventHandler(this.cBtnRefresh_Click);
            // 
            // cXlsPath
            // 
            this.cXlsPath.EditValue = "c:\\Temp\\Test.xlsx";
            this.cXlsPath.Location = new System.Drawing.Point(35, 3);
            this.cXlsPath.MenuManager = this.gBarManager;
            this.cXlsPath.Name = "cXlsPath";
            this.cXlsPath.Size = new System.Drawing.Size(21, 20);
            this.cXlsPath.TabIndex = 1;
            this.cXlsPath.Visible = false;
            // 
            // cBtnLoad
            // 
            this.cBtnLoad.Location = new System.Drawing.Point(62, 3);
            this.cBtnLoad.Name = "cBtnLoad";
            this.cBtnLoad.Size = new System.Drawing.Size(24, 20);
            this.cBtnLoad.TabIndex = 0;
            this.cBtnLoad.Text = "Load";
            this.cBtnLoad.ToolTipController = this.cToolTipController;
            this.cBtnLoad.Visible = false;
            this.cBtnLoad.Click += new System.EventHandler(this.cBtnLoad_Click);
            // 
            // cSpreadsheetControl
            // 
            this.cSpreadsheetControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSpreadsheetControl.Location = new System.Drawing.Point(0, 46);
            this.cSpreadsheetControl.MenuManager = this.gBarManager;
            this.cSpreadsheetControl.Name = "cSpreadsheetControl";
            this.cSpreadsheetControl.Options.Culture = new System.Globalization.CultureInfo("nb-NO");
            this.cSpreadsheetControl.Options.Import.Csv.Encoding = ((System.Text.Encoding)(resources.GetObject("cSpreadsheetControl.Options.Import.Csv.Encoding")));
            this.cSpreadsheetControl.Options.Import.Txt.Encoding = ((System.Text.Encoding)(resources.GetObject("cSpreadsheetControl.Options.Import.Txt.Encoding")));
            this.cSpreadsheetControl.Size = new System.Drawing.Size(772, 439);
            this.cSpreadsheetControl.TabIndex = 5;
            this.cSpreadsheetControl.Text = "spreadsheetControl1";
            this.cSpreadsheetControl.ToolTipController = this.cToolTipController;
            this.cSpreadsheetControl.PopupMenuShowing += new DevExpress.XtraSpreadsheet.PopupMenuShowingEventHandler(this.cSpreadsheetControl_PopupMenuShowing);
            this.cSpreadsheetControl.CellBeginEdit += new DevExpress.XtraSpreadsheet.CellBeginEditEventHandler(this.cSpreadsheetControl_CellBeginEdit);
            this.cSpreadsheetControl.CellValueChanged += new DevExpress.XtraSpreadsheet.CellValueChangedEventHandler(this.cSpreadsheetControl_CellValueChanged);
            this.cSpreadsheetControl.DoubleClick += new System.EventHandler(this.cSpreadsheetControl_DoubleClick);
            this.cSpreadsheetControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cSpreadsheetControl_KeyDown);
            // 
            // cPopupMenu
            // 
            this.cPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemEditMode),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarItemExportTo, true)});
            this.cPopupMenu.Manager = this.gBarManager;
            this.cPopupMenu.Name = "cPopupMenu";
            // 
            // cBarGridSizeItem
            // 
            this.cBarGridSizeItem.Edit = null;
            this.cBarGridSizeItem.Id = -1;
            this.cBarGridSizeItem.Name = "cBarGridSizeItem";
            // 
            // cSpreadsheetFormulaBarControl
            // 
            this.cSpreadsheetFormulaBarControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSpreadsheetFormulaBarControl.Location = new System.Drawing.Point(0, 0);
            this.cSpreadsheetFormulaBarControl.MinimumSize = new System.Drawing.Size(0, 20);
            this.cSpreadsheetFormulaBarControl.Name = "cSpreadsheetFormulaBarControl";
            this.cSpreadsheetFormulaBarControl.Size = new System.Drawing.Size(681, 20);
            this.cSpreadsheetFormulaBarControl.SpreadsheetControl = this.cSpreadsheetControl;
            this.cSpreadsheetFormulaBarControl.TabIndex = 10;
            // 
            // spreadsheetNameBoxControl1
            // 
            this.spreadsheetNameBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spreadsheetNameBoxControl1.EditValue = "A1";
            this.spreadsheetNameBoxControl1.Location = new System.Drawing.Point(0, 0);
            this.spreadsheetNameBoxControl1.Name = "spreadsheetNameBoxControl1";
            this.spreadsheetNameBoxControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spreadsheetNameBoxControl1.Size = new System.Drawing.Size(86, 20);
            this.spreadsheetNameBoxControl1.SpreadsheetControl = this.cSpreadsheetControl;
            this.spreadsheetNameBoxControl1.TabIndex = 15;
            this.spreadsheetNameBoxControl1.ToolTipController = this.cToolTipController;
            // 
            // cSplitContainerControlTop
            // 
            this.cSplitContainerControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.cSplitContainerControlTop.Location = new System.Drawing.Point(0, 26);
            this.cSplitContainerControlTop.MinimumSize = new System.Drawing.Size(0, 20);
            this.cSplitContainerControlTop.Name = "cSplitContainerControlTop";
            this.cSplitContainerControlTop.Panel1.Controls.Add(this.spreadsheetNameBoxControl1);
            this.cSplitContainerControlTop.Panel1.Text = "Panel1";
            this.cSplitContainerControlTop.Panel2.Controls.Add(this.cSpreadsheetFormulaBarControl);
            this.cSplitContainerControlTop.Panel2.Text = "Panel2";
            this.cSplitContainerControlTop.Size = new System.Drawing.Size(772, 20);
            this.cSplitContainerControlTop.SplitterPosition = 86;
            this.cSplitContainerControlTop.TabIndex = 16;
            this.cSplitContainerControlTop.Text = "splitContainerControl1";
            // 
            // QSSpreadsheetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cSpreadsheetControl);
            this.Controls.Add(this.cSplitContainerControlTop);
            this.Controls.Add(this.cPanelControl);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "QSSpreadsheetControl";
            this.Size = new System.Drawing.Size(772, 485);
            ((System.ComponentModel.ISupportInitialize)(this.cPanelControl)).EndInit();
            this.cPanelControl.ResumeLayout(false);
            this.cPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cInitializeExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cXlsPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spreadsheetNameBoxControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerControlTop)).EndInit();
            this.cSplitContainerControlTop.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
