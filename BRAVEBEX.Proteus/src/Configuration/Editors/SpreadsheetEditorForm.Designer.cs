namespace BRAVEBEX.Proteus.Configuration.Editors {
    partial class SpreadsheetEditorForm {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.SimpleButton cOKButton;
        private DevExpress.XtraEditors.SimpleButton cCancelButton;
        private DevExpress.XtraEditors.MemoExEdit cAllowEditExpression;
        private DevExpress.XtraEditors.LabelControl cAllowEditLabel;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.MemoExEdit cShowHeadersExpression;
        private DevExpress.XtraEditors.LabelControl cShowHeadersLabel;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.MemoEdit cInitializeExpression;
        private DevExpress.XtraEditors.MemoExEdit cFileLoadExpression;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.MemoExEdit cFileSaveExpression;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.MemoExEdit cShowLoadMenuExpression;
        private DevExpress.XtraEditors.LabelControl cShowLoadMenuLabel;
        private DevExpress.XtraEditors.MemoExEdit cShowSaveMenuExpression;
        private DevExpress.XtraEditors.LabelControl cShowSaveMenuLabel;
        private DevExpress.XtraEditors.MemoExEdit cDebugModeExpression;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl cShowReloadButtonLabel;
        private DevExpress.XtraEditors.MemoExEdit cShowReloadButtonExpression;
        private DevExpress.XtraEditors.MemoExEdit cShowSaveButtonExpression;
        private DevExpress.XtraEditors.LabelControl cShowSaveButtonLabel;
        private DevExpress.XtraEditors.MemoExEdit cShowGridExpression;
        private DevExpress.XtraEditors.LabelControl cShowGridLabel;
        private DevExpress.XtraEditors.MemoExEdit cShowFormulaBarExpression;
        private DevExpress.XtraEditors.LabelControl cShowFormulaBarLabel;
        private DevExpress.XtraBars.Navigation.TabPane cTabPane;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage2;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage3;
        private DevExpress.XtraEditors.MemoEdit cActionExpression;
        private DevExpress.XtraBars.Navigation.TabNavigationPage tabNavigationPage4;
        private DevExpress.XtraEditors.MemoEdit cInfoToolTip;

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.cOKButton = new DevExpress.XtraEditors.SimpleButton();
            this.cCancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.cInitializeExpression = new DevExpress.XtraEditors.MemoEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.tabNavigationPage1 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.cShowFormulaBarExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cAllowEditLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowFormulaBarLabel = new DevExpress.XtraEditors.LabelControl();
            this.cAllowEditExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cShowGridExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cShowHeadersLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowGridLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowHeadersExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cShowReloadButtonLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowSaveMenuLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowReloadButtonExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cShowSaveMenuExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cShowSaveButtonExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cShowLoadMenuLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowSaveButtonLabel = new DevExpress.XtraEditors.LabelControl();
            this.cShowLoadMenuExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.cDebugModeExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.cFileLoadExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cFileSaveExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.tabNavigationPage2 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.tabNavigationPage3 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.cActionExpression = new DevExpress.XtraEditors.MemoEdit();
            this.tabNavigationPage4 = new DevExpress.XtraBars.Navigation.TabNavigationPage();
            this.cInfoToolTip = new DevExpress.XtraEditors.MemoEdit();
            this.cTabPane = new DevExpress.XtraBars.Navigation.TabPane();
            ((System.ComponentModel.ISupportInitialize)(this.cInitializeExpression.Properties)).BeginInit();
            this.tabNavigationPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cShowFormulaBarExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAllowEditExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowGridExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowHeadersExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowReloadButtonExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowSaveMenuExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowSaveButtonExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowLoadMenuExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDebugModeExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cFileLoadExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFileSaveExpression.Properties)).BeginInit();
            this.tabNavigationPage2.SuspendLayout();
            this.tabNavigationPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cActionExpression.Properties)).BeginInit();
            this.tabNavigationPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cInfoToolTip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabPane)).BeginInit();
            this.cTabPane.SuspendLayout();
            this.SuspendLayout();
            // 
            // cOKButton
            // 
            this.cOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cOKButton.Location = new System.Drawing.Point(339, 336);
            this.cOKButton.Name = "cOKButton";
            this.cOKButton.Size = new System.Drawing.Size(77, 23);
            this.cOKButton.TabIndex = 11;
            this.cOKButton.Text = "OK";
            // 
            // cCancelButton
            // 
            this.cCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cCancelButton.Location = new System.Drawing.Point(435, 336);
            this.cCancelButton.Name = "cCancelButton";
            this.cCancelButton.Size = new System.Drawing.Size(77, 23);
            this.cCancelButton.TabIndex = 12;
            this.cCancelButton.Text = "Cancel";
            // 
            // cInitializeExpression
            // 
            this.cInitializeExpression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cInitializeExpression.Location = new System.Drawing.Point(0, 0);
            this.cInitializeExpression.Name = "cInitializeExpression";
            this.cInitializeExpression.Size = new System.Drawing.Size(495, 269);
            this.cInitializeExpression.TabIndex = 10;
            this.cInitializeExpression.Tag = "x";
            this.cInitializeExpression.ToolTip = "Initial expression by which control is populated or manipulated.<br>Note: It is possible to have multiple expressions separated by <NEWEXPR>.";
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // tabNavigationPage1
            // 
            this.tabNavigationPage1.BackgroundPadding = new System.Windows.Forms.Padding(3);
            this.tabNavigationPage1.Caption = "Spreadsheet Properties";
            this.tabNavigationPage1.Controls.Add(this.groupControl1);
            this.tabNavigationPage1.Controls.Add(this.groupControl2);
            this.tabNavigationPage1.Name = "tabNavigationPage1";
            this.tabNavigationPage1.Size = new System.Drawing.Size(505, 279);
            this.toolTipController1.SetToolTip(this.tabNavigationPage1, "Control Load/Save paths, as well as 'boolean' properties.<br>Note: All of these are Expressions, so absolute file paths must be enclosed in quotes.");
            // 
            // groupControl1
            // 
            this.groupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl1.AppearanceCaption.Options.UseFont = true;
            this.groupControl1.Controls.Add(this.cShowFormulaBarExpression);
            this.groupControl1.Controls.Add(this.cAllowEditLabel);
            this.groupControl1.Controls.Add(this.cShowFormulaBarLabel);
            this.groupControl1.Controls.Add(this.cAllowEditExpression);
            this.groupControl1.Controls.Add(this.cShowGridExpression);
            this.groupControl1.Controls.Add(this.cShowHeadersLabel);
            this.groupControl1.Controls.Add(this.cShowGridLabel);
            this.groupControl1.Controls.Add(this.cShowHeadersExpression);
            this.groupControl1.Controls.Add(this.cShowReloadButtonLabel);
            this.groupControl1.Controls.Add(this.cShowSaveMenuLabel);
            this.groupControl1.Controls.Add(this.cShowReloadButtonExpression);
            this.groupControl1.Controls.Add(this.cShowSaveMenuExpression);
            this.groupControl1.Controls.Add(this.cShowSaveButtonExpression);
            this.groupControl1.Controls.Add(this.cShowLoadMenuLabel);
            this.groupControl1.Controls.Add(this.cShowSaveButtonLabel);
            this.groupControl1.Controls.Add(this.cShowLoadMenuExpression);
            this.groupControl1.Controls.Add(this.cDebugModeExpression);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Location = new System.Drawing.Point(281, 3);
            this.groupControl1.MinimumSize = new System.Drawing.Size(0, 260);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(220, 271);
            this.groupControl1.TabIndex = 22;
            this.groupControl1.Text = "Boolean Properties";
            // 
            // cShowFormulaBarExpression
            // 
            this.cShowFormulaBarExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowFormulaBarExpression.EditValue = "false";
            this.cShowFormulaBarExpression.Location = new System.Drawing.Point(113, 208);
            this.cShowFormulaBarExpression.Name = "cShowFormulaBarExpression";
            this.cShowFormulaBarExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowFormulaBarExpression.Properties.ShowIcon = false;
            this.cShowFormulaBarExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowFormulaBarExpression.TabIndex = 9;
            this.cShowFormulaBarExpression.Tag = "x";
            // 
            // cAllowEditLabel
            // 
            this.cAllowEditLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cAllowEditLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cAllowEditLabel.Location = new System.Drawing.Point(8, 27);
            this.cAllowEditLabel.Name = "cAllowEditLabel";
            this.cAllowEditLabel.Size = new System.Drawing.Size(99, 19);
            this.cAllowEditLabel.TabIndex = 34;
            this.cAllowEditLabel.Text = "Allow Edit";
            this.cAllowEditLabel.ToolTip = "<b>Expression</b> that controls if user can make edits.";
            this.cAllowEditLabel.ToolTipController = this.toolTipController1;
            this.cAllowEditLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowFormulaBarLabel
            // 
            this.cShowFormulaBarLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowFormulaBarLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowFormulaBarLabel.Location = new System.Drawing.Point(8, 209);
            this.cShowFormulaBarLabel.Name = "cShowFormulaBarLabel";
            this.cShowFormulaBarLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowFormulaBarLabel.TabIndex = 71;
            this.cShowFormulaBarLabel.Text = "Show Formula Bar";
            this.cShowFormulaBarLabel.ToolTip = "<b>Expression</b> that controls if 'Debug Controls' will be shown in header panel above Spreadsheet.";
            this.cShowFormulaBarLabel.ToolTipController = this.toolTipController1;
            this.cShowFormulaBarLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cAllowEditExpression
            // 
            this.cAllowEditExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cAllowEditExpression.EditValue = "false";
            this.cAllowEditExpression.Location = new System.Drawing.Point(113, 26);
            this.cAllowEditExpression.Name = "cAllowEditExpression";
            this.cAllowEditExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cAllowEditExpression.Properties.ShowIcon = false;
            this.cAllowEditExpression.Size = new System.Drawing.Size(90, 20);
            this.cAllowEditExpression.TabIndex = 2;
            this.cAllowEditExpression.Tag = "x";
            // 
            // cShowGridExpression
            // 
            this.cShowGridExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowGridExpression.EditValue = "true";
            this.cShowGridExpression.Location = new System.Drawing.Point(113, 78);
            this.cShowGridExpression.Name = "cShowGridExpression";
            this.cShowGridExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowGridExpression.Properties.ShowIcon = false;
            this.cShowGridExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowGridExpression.TabIndex = 4;
            this.cShowGridExpression.Tag = "x";
            // 
            // cShowHeadersLabel
            // 
            this.cShowHeadersLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowHeadersLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowHeadersLabel.Location = new System.Drawing.Point(8, 52);
            this.cShowHeadersLabel.Name = "cShowHeadersLabel";
            this.cShowHeadersLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowHeadersLabel.TabIndex = 53;
            this.cShowHeadersLabel.Text = "Show Headers";
            this.cShowHeadersLabel.ToolTip = "<b>Expression</b> that controls if row/column headers should be shown.";
            this.cShowHeadersLabel.ToolTipController = this.toolTipController1;
            this.cShowHeadersLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowGridLabel
            // 
            this.cShowGridLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowGridLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowGridLabel.Location = new System.Drawing.Point(8, 78);
            this.cShowGridLabel.Name = "cShowGridLabel";
            this.cShowGridLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowGridLabel.TabIndex = 69;
            this.cShowGridLabel.Text = "Show Grid";
            this.cShowGridLabel.ToolTip = "<b>Expression</b> that controls if gridlines should be shown.";
            this.cShowGridLabel.ToolTipController = this.toolTipController1;
            this.cShowGridLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowHeadersExpression
            // 
            this.cShowHeadersExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowHeadersExpression.EditValue = "true";
            this.cShowHeadersExpression.Location = new System.Drawing.Point(113, 52);
            this.cShowHeadersExpression.Name = "cShowHeadersExpression";
            this.cShowHeadersExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowHeadersExpression.Properties.ShowIcon = false;
            this.cShowHeadersExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowHeadersExpression.TabIndex = 3;
            this.cShowHeadersExpression.Tag = "x";
            // 
            // cShowReloadButtonLabel
            // 
            this.cShowReloadButtonLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowReloadButtonLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowReloadButtonLabel.Location = new System.Drawing.Point(8, 182);
            this.cShowReloadButtonLabel.Name = "cShowReloadButtonLabel";
            this.cShowReloadButtonLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowReloadButtonLabel.TabIndex = 67;
            this.cShowReloadButtonLabel.Text = "Show Reload Button";
            this.cShowReloadButtonLabel.ToolTip = "<b>Expression</b> that controls if 'Reload'-button is shown in header panel above Spreadsheet.";
            this.cShowReloadButtonLabel.ToolTipController = this.toolTipController1;
            this.cShowReloadButtonLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowSaveMenuLabel
            // 
            this.cShowSaveMenuLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowSaveMenuLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowSaveMenuLabel.Location = new System.Drawing.Point(8, 104);
            this.cShowSaveMenuLabel.Name = "cShowSaveMenuLabel";
            this.cShowSaveMenuLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowSaveMenuLabel.TabIndex = 59;
            this.cShowSaveMenuLabel.Text = "Show Menu Save";
            this.cShowSaveMenuLabel.ToolTip = "<b>Expression</b> that controls if 'Save' menu willl be shown on right click.";
            this.cShowSaveMenuLabel.ToolTipController = this.toolTipController1;
            this.cShowSaveMenuLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowReloadButtonExpression
            // 
            this.cShowReloadButtonExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowReloadButtonExpression.EditValue = "false";
            this.cShowReloadButtonExpression.Location = new System.Drawing.Point(113, 182);
            this.cShowReloadButtonExpression.Name = "cShowReloadButtonExpression";
            this.cShowReloadButtonExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowReloadButtonExpression.Properties.ShowIcon = false;
            this.cShowReloadButtonExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowReloadButtonExpression.TabIndex = 8;
            this.cShowReloadButtonExpression.Tag = "x";
            // 
            // cShowSaveMenuExpression
            // 
            this.cShowSaveMenuExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowSaveMenuExpression.EditValue = "true";
            this.cShowSaveMenuExpression.Location = new System.Drawing.Point(113, 104);
            this.cShowSaveMenuExpression.Name = "cShowSaveMenuExpression";
            this.cShowSaveMenuExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowSaveMenuExpression.Properties.ShowIcon = false;
            this.cShowSaveMenuExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowSaveMenuExpression.TabIndex = 5;
            this.cShowSaveMenuExpression.Tag = "x";
            // 
            // cShowSaveButtonExpression
            // 
            this.cShowSaveButtonExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowSaveButtonExpression.EditValue = "false";
            this.cShowSaveButtonExpression.Location = new System.Drawing.Point(113, 156);
            this.cShowSaveButtonExpression.Name = "cShowSaveButtonExpression";
            this.cShowSaveButtonExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowSaveButtonExpression.Properties.ShowIcon = false;
            this.cShowSaveButtonExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowSaveButtonExpression.TabIndex = 7;
            this.cShowSaveButtonExpression.Tag = "x";
            // 
            // cShowLoadMenuLabel
            // 
            this.cShowLoadMenuLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowLoadMenuLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowLoadMenuLabel.Location = new System.Drawing.Point(8, 130);
            this.cShowLoadMenuLabel.Name = "cShowLoadMenuLabel";
            this.cShowLoadMenuLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowLoadMenuLabel.TabIndex = 61;
            this.cShowLoadMenuLabel.Text = "Show Menu Load";
            this.cShowLoadMenuLabel.ToolTip = "<b>Expression</b> that controls if 'Load' menu willl be shown on right click.";
            this.cShowLoadMenuLabel.ToolTipController = this.toolTipController1;
            this.cShowLoadMenuLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowSaveButtonLabel
            // 
            this.cShowSaveButtonLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.cShowSaveButtonLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cShowSaveButtonLabel.Location = new System.Drawing.Point(8, 156);
            this.cShowSaveButtonLabel.Name = "cShowSaveButtonLabel";
            this.cShowSaveButtonLabel.Size = new System.Drawing.Size(99, 19);
            this.cShowSaveButtonLabel.TabIndex = 65;
            this.cShowSaveButtonLabel.Text = "Show Save Button";
            this.cShowSaveButtonLabel.ToolTip = "<b>Expression</b> that controls if 'Save'-button is shown in header panel above Spreadsheet.";
            this.cShowSaveButtonLabel.ToolTipController = this.toolTipController1;
            this.cShowSaveButtonLabel.DoubleClick += new System.EventHandler(this.EditLabel_DblClick);
            // 
            // cShowLoadMenuExpression
            // 
            this.cShowLoadMenuExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cShowLoadMenuExpression.EditValue = "true";
            this.cShowLoadMenuExpression.Location = new System.Drawing.Point(113, 130);
            this.cShowLoadMenuExpression.Name = "cShowLoadMenuExpression";
            this.cShowLoadMenuExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cShowLoadMenuExpression.Properties.ShowIcon = false;
            this.cShowLoadMenuExpression.Size = new System.Drawing.Size(90, 20);
            this.cShowLoadMenuExpression.TabIndex = 6;
            this.cShowLoadMenuExpression.Tag = "x";
            // 
            // cDebugModeExpression
            // 
            this.cDebugModeExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cDebugModeExpression.EditValue = "false";
            this.cDebugModeExpression.Location = new System.Drawing.Point(113, 234);
            this.cDebugModeExpression.Name = "cDebugModeExpression";
            this.cDebugModeExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cDebugModeExpression.Properties.ShowIcon = false;
            this.cDebugModeExpression.Size = new System.Drawing.Size(90, 20);
            this.cDebugModeExpression.TabIndex = 10;
            this.cDebugModeExpression.Tag = "x";
            this.cDebugModeExpression.Visible = false;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(8, 235);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(99, 19);
            this.labelControl5.TabIndex = 63;
            this.labelControl5.Text = "Debug Mode";
            this.labelControl5.ToolTip = "<b>Expression</b> that controls if 'Debug Controls' will be shown in header panel above Spreadsheet.";
            this.labelControl5.ToolTipController = this.toolTipController1;
            this.labelControl5.Visible = false;
            // 
            // groupControl2
            // 
            this.groupControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupControl2.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl2.AppearanceCaption.Options.UseFont = true;
            this.groupControl2.Controls.Add(this.cFileLoadExpression);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Controls.Add(this.cFileSaveExpression);
            this.groupControl2.Controls.Add(this.labelControl1);
            this.groupControl2.Location = new System.Drawing.Point(3, 3);
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.Size = new System.Drawing.Size(272, 271);
            this.groupControl2.TabIndex = 21;
            this.groupControl2.Text = "Load/Save Properties";
            // 
            // cFileLoadExpression
            // 
            this.cFileLoadExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFileLoadExpression.EditValue = "";
            this.cFileLoadExpression.Location = new System.Drawing.Point(90, 27);
            this.cFileLoadExpression.Name = "cFileLoadExpression";
            this.cFileLoadExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFileLoadExpression.Properties.ShowIcon = false;
            this.cFileLoadExpression.Size = new System.Drawing.Size(166, 20);
            this.cFileLoadExpression.TabIndex = 0;
            this.cFileLoadExpression.Tag = "x";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(6, 27);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(78, 19);
            this.labelControl2.TabIndex = 57;
            this.labelControl2.Text = "Load file name";
            this.labelControl2.ToolTip = "<b>Expression</b> that controls the name of the file to load from initially.";
            this.labelControl2.ToolTipController = this.toolTipController1;
            // 
            // cFileSaveExpression
            // 
            this.cFileSaveExpression.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cFileSaveExpression.EditValue = "";
            this.cFileSaveExpression.Location = new System.Drawing.Point(90, 53);
            this.cFileSaveExpression.Name = "cFileSaveExpression";
            this.cFileSaveExpression.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cFileSaveExpression.Properties.ShowIcon = false;
            this.cFileSaveExpression.Size = new System.Drawing.Size(166, 20);
            this.cFileSaveExpression.TabIndex = 1;
            this.cFileSaveExpression.Tag = "x";
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(6, 53);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(78, 19);
            this.labelControl1.TabIndex = 55;
            this.labelControl1.Text = "Save file name";
            this.labelControl1.ToolTip = "<b>Expression</b> that controls the name of the file to save to.<br>If blank, the user will not see a Save Menu (or button)";
            this.labelControl1.ToolTipController = this.toolTipController1;
            // 
            // tabNavigationPage2
            // 
            this.tabNavigationPage2.BackgroundPadding = new System.Windows.Forms.Padding(8);
            this.tabNavigationPage2.Caption = "Initialize Expression";
            this.tabNavigationPage2.Controls.Add(this.cInitializeExpression);
            this.tabNavigationPage2.Name = "tabNavigationPage2";
            this.tabNavigationPage2.Size = new System.Drawing.Size(495, 269);
            this.toolTipController1.SetToolTip(this.tabNavigationPage2, "Expression (if any) to use when initializing the Spreadsheet control.");
            // 
            // tabNavigationPage3
            // 
            this.tabNavigationPage3.Caption = "Action Expression";
            this.tabNavigationPage3.Controls.Add(this.cActionExpression);
            this.tabNavigationPage3.Name = "tabNavigationPage3";
            this.tabNavigationPage3.Size = new System.Drawing.Size(495, 269);
            this.toolTipController1.SetToolTip(this.tabNavigationPage3, "Expression (if any) to use when double-clicking the information icon.");
            // 
            // cActionExpression
            // 
            this.cActionExpression.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cActionExpression.Location = new System.Drawing.Point(0, 0);
            this.cActionExpression.Name = "cActionExpression";
            this.cActionExpression.Size = new System.Drawing.Size(495, 269);
            this.cActionExpression.TabIndex = 11;
            this.cActionExpression.Tag = "x";
            this.cActionExpression.ToolTip = "Initial expression by which control is populated or manipulated.<br>Note: It is possible to have multiple expressions separated by <NEWEXPR>.";
            // 
            // tabNavigationPage4
            // 
            this.tabNavigationPage4.Caption = "Info ToolTip Expression";
            this.tabNavigationPage4.Controls.Add(this.cInfoToolTip);
            this.tabNavigationPage4.Name = "tabNavigationPage4";
            this.tabNavigationPage4.Size = new System.Drawing.Size(495, 269);
            this.toolTipController1.SetToolTip(this.tabNavigationPage4, "ToolTip to shown when mouse points to Information Icon (upper left corner).");
            // 
            // cInfoToolTip
            // 
            this.cInfoToolTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cInfoToolTip.Location = new System.Drawing.Point(0, 0);
            this.cInfoToolTip.Name = "cInfoToolTip";
            this.cInfoToolTip.Size = new System.Drawing.Size(495, 269);
            this.cInfoToolTip.TabIndex = 12;
            this.cInfoToolTip.Tag = "x";
            this.cInfoToolTip.ToolTip = "Initial expression by which control is populated or manipulated.<br>Note: It is possible to have multiple expressions separated by <NEWEXPR>.";
            // 
            // cTabPane
            // 
            this.cTabPane.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cTabPane.Controls.Add(this.tabNavigationPage1);
            this.cTabPane.Controls.Add(this.tabNavigationPage2);
            this.cTabPane.Controls.Add(this.tabNavigationPage3);
            this.cTabPane.Controls.Add(this.tabNavigationPage4);
            this.cTabPane.Location = new System.Drawing.Point(12, 12);
            this.cTabPane.Name = "cTabPane";
            this.cTabPane.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabNavigationPage1,
            this.tabNavigationPage2,
            this.tabNavigationPage3,
            this.tabNavigationPage4});
            this.cTabPane.RegularSize = new System.Drawing.Size(513, 314);
            this.cTabPane.SelectedPage = this.tabNavigationPage1;
            this.cTabPane.Size = new System.Drawing.Size(513, 314);
            this.cTabPane.TabIndex = 22;
            this.cTabPane.Text = "tabPane1";
            this.cTabPane.ToolTipController = this.toolTipController1;
            // 
            // SpreadsheetEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cCancelButton;
            this.ClientSize = new System.Drawing.Size(537, 371);
            this.Controls.Add(this.cTabPane);
            this.Controls.Add(this.cCancelButton);
            this.Controls.Add(this.cOKButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(553, 410);
            this.Name = "SpreadsheetEditorForm";
            this.ShowIcon = false;
            this.Text = "Proteus Spreadsheet Control Editor";
            ((System.ComponentModel.ISupportInitialize)(this.cInitializeExpression.Properties)).EndInit();
            this.tabNavigationPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cShowFormulaBarExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cAllowEditExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowGridExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowHeadersExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowReloadButtonExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowSaveMenuExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowSaveButtonExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowLoadMenuExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDebugModeExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cFileLoadExpression.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFileSaveExpression.Properties)).EndInit();
            this.tabNavigationPage2.ResumeLayout(false);
            this.tabNavigationPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cActionExpression.Properties)).EndInit();
            this.tabNavigationPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cInfoToolTip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTabPane)).EndInit();
            this.cTabPane.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
