namespace Proteus.Tools {
	public partial class GridGanttControl : ProteusToolControl {

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.cSplitter = new System.Windows.Forms.SplitContainer();
            this.gXtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.gXxtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.cTabPivots = new DevExpress.XtraTab.XtraTabControl();
            this.cGanttPivotTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.gPivotChartControl = new Proteus.PivotChartControl();
            this.cTimeRangePanel = new DevExpress.XtraEditors.PanelControl();
            this.cTimelineRangeControl = new DevExpress.XtraEditors.RangeControl();
            this.cTimelineRangeClient = new BRAVEBEX.Proteus.Controls.TimelineRangeClient();
            this.cBtnShowFullRange = new DevExpress.XtraEditors.SimpleButton();
            this.cBtnApplyWorkSchedule = new DevExpress.XtraEditors.SimpleButton();
            this.gToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.gChangeToGridViewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gTogglePivotGanttModeBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gSaveAsDefaultCardViewBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cSplitter)).BeginInit();
            this.cSplitter.Panel1.SuspendLayout();
            this.cSplitter.Panel2.SuspendLayout();
            this.cSplitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gXtraTabControl1)).BeginInit();
            this.gXtraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTabPivots)).BeginInit();
            this.cTabPivots.SuspendLayout();
            this.cGanttPivotTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangePanel)).BeginInit();
            this.cTimeRangePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTimelineRangeControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // cSplitter
            // 
            this.cSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSplitter.Location = new System.Drawing.Point(0, 0);
            this.cSplitter.Name = "cSplitter";
            // 
            // cSplitter.Panel1
            // 
            this.cSplitter.Panel1.Controls.Add(this.gXtraTabControl1);
            this.cSplitter.Panel1MinSize = 0;
            // 
            // cSplitter.Panel2
            // 
            this.cSplitter.Panel2.Controls.Add(this.cTabPivots);
            this.cSplitter.Panel2.Controls.Add(this.cTimeRangePanel);
            this.cSplitter.Panel2MinSize = 0;
            this.cSplitter.Size = new System.Drawing.Size(1644, 605);
            this.cSplitter.SplitterDistance = 972;
            this.cSplitter.TabIndex = 1;
            // 
            // gXtraTabControl1
            // 
            this.gXtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gXtraTabControl1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.gXtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.gXtraTabControl1.Name = "gXtraTabControl1";
            this.gXtraTabControl1.SelectedTabPage = this.gXxtraTabPage1;
            this.gXtraTabControl1.Size = new System.Drawing.Size(972, 605);
            this.gXtraTabControl1.TabIndex = 0;
            this.gXtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.gXxtraTabPage1});
            this.gXtraTabControl1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.gXtraTabControl1_SelectedPageChanged);
            // 
            // gXxtraTabPage1
            // 
            this.gXxtraTabPage1.Name = "gXxtraTabPage1";
            this.gXxtraTabPage1.Size = new System.Drawing.Size(967, 579);
            this.gXxtraTabPage1.Text = "Lev1";
            // 
            // cTabPivots
            // 
            this.cTabPivots.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cTabPivots.Location = new System.Drawing.Point(0, 0);
            this.cTabPivots.Name = "cTabPivots";
            this.cTabPivots.SelectedTabPage = this.cGanttPivotTabPage;
            this.cTabPivots.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
            this.cTabPivots.Size = new System.Drawing.Size(668, 562);
            this.cTabPivots.TabIndex = 14;
            this.cTabPivots.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.cGanttPivotTabPage});
            this.cTabPivots.Visible = false;
            // 
            // cGanttPivotTabPage
            // 
            this.cGanttPivotTabPage.Controls.Add(this.gPivotChartControl);
            this.cGanttPivotTabPage.Name = "cGanttPivotTabPage";
            this.cGanttPivotTabPage.Size = new System.Drawing.Size(663, 557);
            this.cGanttPivotTabPage.Text = "xtraTabPage1";
            // 
            // gPivotChartControl
            // 
            this.gPivotChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gPivotChartControl.GridViewSource = null;
            this.gPivotChartControl.ImageList = null;
            this.gPivotChartControl.Location = new System.Drawing.Point(0, 0);
            this.gPivotChartControl.Name = "gPivotChartControl";
            this.gPivotChartControl.PDSTableList = null;
            this.gPivotChartControl.Size = new System.Drawing.Size(663, 557);
            this.gPivotChartControl.TabIndex = 13;
            this.gPivotChartControl.Workspace = null;
            // 
            // cTimeRangePanel
            // 
            this.cTimeRangePanel.Controls.Add(this.cTimelineRangeControl);
            this.cTimeRangePanel.Controls.Add(this.cBtnShowFullRange);
            this.cTimeRangePanel.Controls.Add(this.cBtnApplyWorkSchedule);
            this.cTimeRangePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cTimeRangePanel.Location = new System.Drawing.Point(0, 562);
            this.cTimeRangePanel.Name = "cTimeRangePanel";
            this.cTimeRangePanel.Size = new System.Drawing.Size(668, 43);
            this.cTimeRangePanel.TabIndex = 18;
            // 
            // cTimelineRangeControl
            // 
            this.cTimelineRangeControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cTimelineRangeControl.Client = this.cTimelineRangeClient;
            this.cTimelineRangeControl.Location = new System.Drawing.Point(75, 2);
            this.cTimelineRangeControl.Margin = new System.Windows.Forms.Padding(0);
            this.cTimelineRangeControl.Name = "cTimelineRangeControl";
            this.cTimelineRangeControl.Size = new System.Drawing.Size(591, 39);
            this.cTimelineRangeControl.TabIndex = 1;
            this.cTimelineRangeControl.Text = "cTimeRangeRangeControl";
            this.cTimelineRangeControl.RangeChanged += new DevExpress.XtraEditors.RangeChangedEventHandler(this.cTimelineRangeControl_RangeChanged);
            // 
            // cTimelineRangeClient
            // 
            this.cTimelineRangeClient.MaxDate = new System.DateTime(0L);
            this.cTimelineRangeClient.MinDate = new System.DateTime(0L);
            // 
            // cBtnShowFullRange
            // 
            this.cBtnShowFullRange.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBtnShowFullRange.Appearance.Options.UseFont = true;
            this.cBtnShowFullRange.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.cBtnShowFullRange.Location = new System.Drawing.Point(3, 4);
            this.cBtnShowFullRange.Name = "cBtnShowFullRange";
            this.cBtnShowFullRange.Size = new System.Drawing.Size(33, 35);
            this.cBtnShowFullRange.TabIndex = 15;
            this.cBtnShowFullRange.Text = "<..>";
            this.cBtnShowFullRange.ToolTip = "When pressed, the entire project\'s timerange will show.";
            this.cBtnShowFullRange.ToolTipTitle = "Show entire project range.";
            this.cBtnShowFullRange.Click += new System.EventHandler(this.cBtnShowFullRange_Click);
            // 
            // cBtnApplyWorkSchedule
            // 
            this.cBtnApplyWorkSchedule.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cBtnApplyWorkSchedule.Appearance.Options.UseFont = true;
            this.cBtnApplyWorkSchedule.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.cBtnApplyWorkSchedule.Location = new System.Drawing.Point(39, 4);
            this.cBtnApplyWorkSchedule.Name = "cBtnApplyWorkSchedule";
            this.cBtnApplyWorkSchedule.Size = new System.Drawing.Size(33, 35);
            this.cBtnApplyWorkSchedule.TabIndex = 16;
            this.cBtnApplyWorkSchedule.Text = ">||<";
            this.cBtnApplyWorkSchedule.ToolTip = "When pressed, the defined WorkSchedule will be applied to zoom and pan controls.";
            this.cBtnApplyWorkSchedule.ToolTipTitle = "Zoom in on Work Schedule time range";
            this.cBtnApplyWorkSchedule.Click += new System.EventHandler(this.cBtnApplyWorkSchedule_Click);
            // 
            // gToolTipController
            // 
            this.gToolTipController.AllowHtmlText = true;
            this.gToolTipController.AutoPopDelay = 10000;
            this.gToolTipController.Rounded = true;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1644, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 605);
            this.barDockControlBottom.Size = new System.Drawing.Size(1644, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 605);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1644, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 605);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.CustomizationFormText = " ";
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroup2.Size = new System.Drawing.Size(543, 47);
            this.layoutControlGroup2.Text = " ";
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = " ";
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup2";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroup1.Size = new System.Drawing.Size(543, 47);
            this.layoutControlGroup1.Text = " ";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.CustomizationFormText = " ";
            this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup2";
            this.layoutControlGroup3.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 4, 4, 4);
            this.layoutControlGroup3.Size = new System.Drawing.Size(543, 47);
            this.layoutControlGroup3.Text = " ";
            this.layoutControlGroup3.TextVisible = false;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.gChangeToGridViewBarButtonItem,
            this.gTogglePivotGanttModeBarButtonItem,
            this.gSaveAsDefaultCardViewBarButtonItem});
            this.barManager1.MaxItemId = 3;
            // 
            // gChangeToGridViewBarButtonItem
            // 
            this.gChangeToGridViewBarButtonItem.Caption = "Switch To Grid-View";
            this.gChangeToGridViewBarButtonItem.Id = 0;
            this.gChangeToGridViewBarButtonItem.Name = "gChangeToGridViewBarButtonItem";
            this.gChangeToGridViewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gChangeToGridViewBarButtonItem_ItemClick);
            // 
            // gTogglePivotGanttModeBarButtonItem
            // 
            this.gTogglePivotGanttModeBarButtonItem.Caption = "Toggle Pivot-Gantt Mode";
            this.gTogglePivotGanttModeBarButtonItem.Id = 1;
            this.gTogglePivotGanttModeBarButtonItem.Name = "gTogglePivotGanttModeBarButtonItem";
            this.gTogglePivotGanttModeBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gTogglePivotGanttModeBarButtonItem_ItemClick);
            // 
            // gSaveAsDefaultCardViewBarButtonItem
            // 
            this.gSaveAsDefaultCardViewBarButtonItem.Caption = "Save as Default Card-View";
            this.gSaveAsDefaultCardViewBarButtonItem.Id = 2;
            this.gSaveAsDefaultCardViewBarButtonItem.Name = "gSaveAsDefaultCardViewBarButtonItem";
            this.gSaveAsDefaultCardViewBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.gSaveAsDefaultCardViewBarButtonItem_ItemClick);
            // 
            // gPopupMenu
            // 
            this.gPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.gChangeToGridViewBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.gSaveAsDefaultCardViewBarButtonItem)});
            this.gPopupMenu.Manager = this.barManager1;
            this.gPopupMenu.Name = "gPopupMenu";
            // 
            // GridGanttControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cSplitter);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "GridGanttControl";
            this.Size = new System.Drawing.Size(1644, 605);
            this.cSplitter.Panel1.ResumeLayout(false);
            this.cSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cSplitter)).EndInit();
            this.cSplitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gXtraTabControl1)).EndInit();
            this.gXtraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cTabPivots)).EndInit();
            this.cTabPivots.ResumeLayout(false);
            this.cGanttPivotTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cTimeRangePanel)).EndInit();
            this.cTimeRangePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cTimelineRangeControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gPopupMenu)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        public delegate void PDSTableRowValueChangedEventHandler(object sender, BRAVEBEX.Proteus.Data.Data.PDSTableRowValueChangedEventArgs e);
    }
}
