namespace Proteus.Tools {
    partial class CompletionControl {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only the tooltip controller is created through components. It is disposed only on an
            // explicit Dispose, because during finalization other managed objects may already be
            // gone.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gCompletionGridControl = new DevExpress.XtraGrid.GridControl();
            this.gCompletionGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.cCompletionReportTimeUnitFormatString = new System.Windows.Forms.TextBox();
            this.label52 = new DevExpress.XtraEditors.LabelControl();
            this.label51 = new DevExpress.XtraEditors.LabelControl();
            this.label50 = new DevExpress.XtraEditors.LabelControl();
            this.label1 = new DevExpress.XtraEditors.LabelControl();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.cTimeRangeStart = new DevExpress.XtraEditors.DateEdit();
            this.cTimeRangeEnd = new DevExpress.XtraEditors.DateEdit();
            this.label3 = new DevExpress.XtraEditors.LabelControl();
            this.cCompletionReportLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cCompletionReportTitle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cCompletionReportTimeUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cCompletionReportBlankColumns = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cBtnPreview = new DevExpress.XtraEditors.SimpleButton();
            this.cBtnRefreshReport = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.gCompletionGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gCompletionGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportTimeUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportBlankColumns.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gCompletionGridControl
            // 
            this.gCompletionGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gCompletionGridControl.Location = new System.Drawing.Point(13, 39);
            this.gCompletionGridControl.MainView = this.gCompletionGridView;
            this.gCompletionGridControl.Name = "gCompletionGridControl";
            this.gCompletionGridControl.Size = new System.Drawing.Size(1271, 481);
            this.gCompletionGridControl.TabIndex = 2;
            this.gCompletionGridControl.ToolTipController = this.toolTipController1;
            this.gCompletionGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gCompletionGridView});
            this.gCompletionGridControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.gCompletionGridControl_MouseDoubleClick);
            // 
            // gCompletionGridView
            // 
            this.gCompletionGridView.Appearance.GroupPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gCompletionGridView.Appearance.GroupPanel.Options.UseFont = true;
            this.gCompletionGridView.Appearance.HeaderPanel.Options.UseBackColor = true;
            this.gCompletionGridView.Appearance.HeaderPanel.Options.UseBorderColor = true;
            this.gCompletionGridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            this.gCompletionGridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gCompletionGridView.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gCompletionGridView.Appearance.HeaderPanel.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.gCompletionGridView.Appearance.HeaderPanel.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gCompletionGridView.Appearance.Row.Options.UseTextOptions = true;
            this.gCompletionGridView.Appearance.Row.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.gCompletionGridView.Appearance.Row.TextOptions.Trimming = DevExpress.Utils.Trimming.None;
            this.gCompletionGridView.Appearance.Row.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gCompletionGridView.GridControl = this.gCompletionGridControl;
            this.gCompletionGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.gCompletionGridView.Name = "gCompletionGridView";
            this.gCompletionGridView.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gCompletionGridView.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gCompletionGridView.OptionsBehavior.Editable = false;
            this.gCompletionGridView.OptionsCustomization.AllowFilter = false;
            this.gCompletionGridView.OptionsCustomization.AllowGroup = false;
            this.gCompletionGridView.OptionsCustomization.AllowSort = false;
            this.gCompletionGridView.OptionsMenu.EnableColumnMenu = false;
            this.gCompletionGridView.OptionsMenu.EnableFooterMenu = false;
            this.gCompletionGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gCompletionGridView.OptionsNavigation.AutoMoveRowFocus = false;
            this.gCompletionGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gCompletionGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gCompletionGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gCompletionGridView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this.gCompletionGridView_CustomDrawColumnHeader);
            this.gCompletionGridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gCompletionGridView_RowCellStyle);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            this.toolTipController1.AutoPopDelay = 8000;
            this.toolTipController1.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.toolTipController1.Rounded = true;
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            this.toolTipController1.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.toolTipController1_HyperlinkClick);
            // 
            // cCompletionReportTimeUnitFormatString
            // 
            this.cCompletionReportTimeUnitFormatString.Location = new System.Drawing.Point(466, 0);
            this.cCompletionReportTimeUnitFormatString.Name = "cCompletionReportTimeUnitFormatString";
            this.cCompletionReportTimeUnitFormatString.Size = new System.Drawing.Size(81, 21);
            this.cCompletionReportTimeUnitFormatString.TabIndex = 74;
            this.cCompletionReportTimeUnitFormatString.Tag = "x";
            this.cCompletionReportTimeUnitFormatString.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cCompletionReportTimeUnitFormatString.Visible = false;
            // 
            // label52
            // 
            this.label52.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label52.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(408, 15);
            this.label52.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.label52.LookAndFeel.UseDefaultLookAndFeel = false;
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(42, 13);
            this.label52.TabIndex = 72;
            this.label52.Text = "TimeUnit";
            // 
            // label51
            // 
            this.label51.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label51.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label51.Location = new System.Drawing.Point(197, 15);
            this.label51.LookAndFeel.SkinName = "Sharp";
            this.label51.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.label51.LookAndFeel.UseDefaultLookAndFeel = false;
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(32, 13);
            this.label51.TabIndex = 70;
            this.label51.Text = "Report";
            // 
            // label50
            // 
            this.label50.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label50.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label50.Location = new System.Drawing.Point(13, 15);
            this.label50.LookAndFeel.SkinName = "Sharp";
            this.label50.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.label50.LookAndFeel.UseDefaultLookAndFeel = false;
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(39, 13);
            this.label50.TabIndex = 68;
            this.label50.Text = "DataSet";
            // 
            // label1
            // 
            this.label1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label1.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(803, 15);
            this.label1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.label1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 77;
            this.label1.Text = "Time Range";
            // 
            // label2
            // 
            this.label2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label2.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(962, 15);
            this.label2.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(5, 13);
            this.label2.TabIndex = 79;
            this.label2.Text = "-";
            // 
            // cTimeRangeStart
            // 
            this.cTimeRangeStart.EditValue = null;
            this.cTimeRangeStart.Location = new System.Drawing.Point(867, 12);
            this.cTimeRangeStart.Name = "cTimeRangeStart";
            this.cTimeRangeStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cTimeRangeStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cTimeRangeStart.Size = new System.Drawing.Size(84, 20);
            this.cTimeRangeStart.TabIndex = 76;
            // 
            // cTimeRangeEnd
            // 
            this.cTimeRangeEnd.EditValue = null;
            this.cTimeRangeEnd.Location = new System.Drawing.Point(976, 12);
            this.cTimeRangeEnd.Name = "cTimeRangeEnd";
            this.cTimeRangeEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cTimeRangeEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cTimeRangeEnd.Size = new System.Drawing.Size(84, 20);
            this.cTimeRangeEnd.TabIndex = 78;
            // 
            // label3
            // 
            this.label3.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.label3.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(594, 16);
            this.label3.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.label3.LookAndFeel.UseDefaultLookAndFeel = false;
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 81;
            this.label3.Text = "Blank Columns";
            // 
            // cCompletionReportLevel
            // 
            this.cCompletionReportLevel.Location = new System.Drawing.Point(58, 12);
            this.cCompletionReportLevel.Name = "cCompletionReportLevel";
            this.cCompletionReportLevel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cCompletionReportLevel.Size = new System.Drawing.Size(126, 20);
            this.cCompletionReportLevel.TabIndex = 83;
            this.cCompletionReportLevel.SelectedIndexChanged += new System.EventHandler(this.cCompletionReportLevel_SelectedIndexChanged);
            // 
            // cCompletionReportTitle
            // 
            this.cCompletionReportTitle.Location = new System.Drawing.Point(235, 13);
            this.cCompletionReportTitle.Name = "cCompletionReportTitle";
            this.cCompletionReportTitle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cCompletionReportTitle.Size = new System.Drawing.Size(158, 20);
            this.cCompletionReportTitle.TabIndex = 84;
            this.cCompletionReportTitle.SelectedIndexChanged += new System.EventHandler(this.cCompletionReportTitle_SelectedIndexChanged);
            // 
            // cCompletionReportTimeUnit
            // 
            this.cCompletionReportTimeUnit.Location = new System.Drawing.Point(456, 12);
            this.cCompletionReportTimeUnit.Name = "cCompletionReportTimeUnit";
            this.cCompletionReportTimeUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cCompletionReportTimeUnit.Size = new System.Drawing.Size(117, 20);
            this.cCompletionReportTimeUnit.TabIndex = 85;
            this.cCompletionReportTimeUnit.SelectedIndexChanged += new System.EventHandler(this.cCompletionReportTimeUnit_SelectedIndexChanged);
            // 
            // cCompletionReportBlankColumns
            // 
            this.cCompletionReportBlankColumns.Location = new System.Drawing.Point(670, 12);
            this.cCompletionReportBlankColumns.Name = "cCompletionReportBlankColumns";
            this.cCompletionReportBlankColumns.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cCompletionReportBlankColumns.Size = new System.Drawing.Size(109, 20);
            this.cCompletionReportBlankColumns.TabIndex = 86;
            this.cCompletionReportBlankColumns.SelectedIndexChanged += new System.EventHandler(this.cCompletionReportBlankColumns_SelectedIndexChanged);
            // 
            // cBtnPreview
            // 
            this.cBtnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBtnPreview.Location = new System.Drawing.Point(1075, 9);
            this.cBtnPreview.Name = "cBtnPreview";
            this.cBtnPreview.Size = new System.Drawing.Size(94, 27);
            this.cBtnPreview.TabIndex = 87;
            this.cBtnPreview.Text = "Preview";
            this.cBtnPreview.Click += new System.EventHandler(this.cBtnPreview_Click);
            // 
            // cBtnRefreshReport
            // 
            this.cBtnRefreshReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cBtnRefreshReport.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBtnRefreshReport.Appearance.Options.UseFont = true;
            this.cBtnRefreshReport.Location = new System.Drawing.Point(1175, 9);
            this.cBtnRefreshReport.Name = "cBtnRefreshReport";
            this.cBtnRefreshReport.Size = new System.Drawing.Size(96, 27);
            this.cBtnRefreshReport.TabIndex = 88;
            this.cBtnRefreshReport.Text = "Refresh Report";
            this.cBtnRefreshReport.Click += new System.EventHandler(this.cBtnRefreshReport_Click);
            // 
            // CompletionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cBtnRefreshReport);
            this.Controls.Add(this.cBtnPreview);
            this.Controls.Add(this.cCompletionReportBlankColumns);
            this.Controls.Add(this.cCompletionReportTimeUnit);
            this.Controls.Add(this.cCompletionReportTitle);
            this.Controls.Add(this.cCompletionReportLevel);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cTimeRangeEnd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cTimeRangeStart);
            this.Controls.Add(this.cCompletionReportTimeUnitFormatString);
            this.Controls.Add(this.label52);
            this.Controls.Add(this.label51);
            this.Controls.Add(this.label50);
            this.Controls.Add(this.gCompletionGridControl);
            this.Name = "CompletionControl";
            this.Size = new System.Drawing.Size(1285, 520);
            ((System.ComponentModel.ISupportInitialize)(this.gCompletionGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gCompletionGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangeEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportTimeUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCompletionReportBlankColumns.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private DevExpress.XtraGrid.GridControl gCompletionGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gCompletionGridView;
        private DevExpress.Utils.ToolTipController toolTipController1;
        /// <summary>
        /// Hidden box that holds the selected time unit's date format string. RefreshReport reads
        /// its text, and Clone copies it into report-mode controls.
        /// </summary>
        private System.Windows.Forms.TextBox cCompletionReportTimeUnitFormatString;
        private DevExpress.XtraEditors.LabelControl label52;
        private DevExpress.XtraEditors.LabelControl label51;
        private DevExpress.XtraEditors.LabelControl label50;
        private DevExpress.XtraEditors.DateEdit cTimeRangeStart;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.DateEdit cTimeRangeEnd;
        private DevExpress.XtraEditors.LabelControl label2;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.ComboBoxEdit cCompletionReportLevel;
        private DevExpress.XtraEditors.ComboBoxEdit cCompletionReportTitle;
        private DevExpress.XtraEditors.ComboBoxEdit cCompletionReportTimeUnit;
        private DevExpress.XtraEditors.ComboBoxEdit cCompletionReportBlankColumns;
        private DevExpress.XtraEditors.SimpleButton cBtnPreview;
        private DevExpress.XtraEditors.SimpleButton cBtnRefreshReport;
    }
}
