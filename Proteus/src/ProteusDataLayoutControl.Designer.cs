namespace Proteus
{
    partial class ProteusDataLayoutControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.dataLayoutControl1 = new Proteus.Tools.QSDataLayoutControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.cPanelHeader = new DevExpress.XtraEditors.PanelControl();
            this.cPanelReportList = new DevExpress.XtraEditors.PanelControl();
            this.cReportList = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cLaunchReport = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cHeaderText = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPanelHeader)).BeginInit();
            this.cPanelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cPanelReportList)).BeginInit();
            this.cPanelReportList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cReportList.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            this.toolTipController1.Rounded = true;
            this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            this.toolTipController1.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.toolTipController1_HyperlinkClick);
            // 
            // dataLayoutControl1
            // 
            this.dataLayoutControl1.AccessibleName = "asfd";
            this.dataLayoutControl1.AllowCustomization = false;
            this.dataLayoutControl1.AllowDrop = true;
            this.dataLayoutControl1.AllowEdit = false;
            this.dataLayoutControl1.DataSet = null;
            this.dataLayoutControl1.Default_LayoutXMLFileName = "";
            this.dataLayoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataLayoutControl1.Location = new System.Drawing.Point(0, 42);
            this.dataLayoutControl1.LogSource = null;
            this.dataLayoutControl1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.dataLayoutControl1.Name = "dataLayoutControl1";
            this.dataLayoutControl1.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInLayoutControl;
            this.dataLayoutControl1.OptionsSerialization.DiscardOldItems = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreAppearanceItemCaption = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreAppearanceTabPage = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreGroupPadding = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreGroupSpacing = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreLayoutGroupAppearanceGroup = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreLayoutItemPadding = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreLayoutItemSpacing = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreRootGroupPadding = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreRootGroupSpacing = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreTabbedGroupPadding = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreTabbedGroupSpacing = true;
            this.dataLayoutControl1.OptionsSerialization.RestoreTextToControlDistance = true;
            this.dataLayoutControl1.OptionsView.IsReadOnly = DevExpress.Utils.DefaultBoolean.False;
            this.dataLayoutControl1.Root = this.layoutControlGroup2;
            this.dataLayoutControl1.Size = new System.Drawing.Size(517, 514);
            this.dataLayoutControl1.TabIndex = 0;
            this.dataLayoutControl1.Text = "dataLayoutControl1";
            this.dataLayoutControl1.ToolTipController = this.toolTipController1;
            this.dataLayoutControl1.Layout += new System.Windows.Forms.LayoutEventHandler(this.dataLayoutControl1_Layout);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = "layoutControlGroup2";
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "Root";
            this.layoutControlGroup2.Size = new System.Drawing.Size(517, 514);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // cPanelHeader
            // 
            this.cPanelHeader.Controls.Add(this.cPanelReportList);
            this.cPanelHeader.Controls.Add(this.cHeaderText);
            this.cPanelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.cPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.cPanelHeader.Name = "cPanelHeader";
            this.cPanelHeader.Padding = new System.Windows.Forms.Padding(8);
            this.cPanelHeader.Size = new System.Drawing.Size(517, 42);
            this.cPanelHeader.TabIndex = 0;
            // 
            // cPanelReportList
            // 
            this.cPanelReportList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cPanelReportList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cPanelReportList.Controls.Add(this.cReportList);
            this.cPanelReportList.Controls.Add(this.cLaunchReport);
            this.cPanelReportList.Controls.Add(this.labelControl1);
            this.cPanelReportList.Location = new System.Drawing.Point(207, 8);
            this.cPanelReportList.Name = "cPanelReportList";
            this.cPanelReportList.Size = new System.Drawing.Size(307, 29);
            this.cPanelReportList.TabIndex = 9;
            this.cPanelReportList.Visible = false;
            // 
            // cReportList
            // 
            this.cReportList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cReportList.Location = new System.Drawing.Point(76, 3);
            this.cReportList.Name = "cReportList";
            this.cReportList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cReportList.Size = new System.Drawing.Size(199, 22);
            this.cReportList.TabIndex = 6;
            // 
            // cLaunchReport
            // 
            this.cLaunchReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cLaunchReport.Image = global::Proteus.Properties.Resources.preview;
            this.cLaunchReport.Location = new System.Drawing.Point(279, 0);
            this.cLaunchReport.Name = "cLaunchReport";
            this.cLaunchReport.Size = new System.Drawing.Size(25, 25);
            this.cLaunchReport.TabIndex = 8;
            this.cLaunchReport.Text = "Go!";
            this.cLaunchReport.ToolTip = "Preview selected report.  Can then be exported to pdf, Excel, or other format.";
            this.cLaunchReport.Click += new System.EventHandler(this.cLaunchReport_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl1.Location = new System.Drawing.Point(4, 6);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(56, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "Report List:";
            this.labelControl1.ToolTip = "List of pre-defined reports to launch.";
            // 
            // cHeaderText
            // 
            this.cHeaderText.AllowHtmlString = true;
            this.cHeaderText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cHeaderText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cHeaderText.Location = new System.Drawing.Point(5, 4);
            this.cHeaderText.Name = "cHeaderText";
            this.cHeaderText.Size = new System.Drawing.Size(201, 39);
            this.cHeaderText.TabIndex = 3;
            this.cHeaderText.DoubleClick += new System.EventHandler(this.cHeaderText_DoubleClick);
            // 
            // ProteusDataLayoutControl
            // 
            this.Controls.Add(this.dataLayoutControl1);
            this.Controls.Add(this.cPanelHeader);
            this.Name = "ProteusDataLayoutControl";
            this.Size = new System.Drawing.Size(517, 556);
            ((System.ComponentModel.ISupportInitialize)(this.dataLayoutControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPanelHeader)).EndInit();
            this.cPanelHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cPanelReportList)).EndInit();
            this.cPanelReportList.ResumeLayout(false);
            this.cPanelReportList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cReportList.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.PanelControl cPanelHeader;
        private DevExpress.XtraEditors.LabelControl cHeaderText;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private Proteus.Tools.QSDataLayoutControl dataLayoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cReportList;
        private DevExpress.XtraEditors.SimpleButton cLaunchReport;
        private DevExpress.XtraEditors.PanelControl cPanelReportList;
    }
}
