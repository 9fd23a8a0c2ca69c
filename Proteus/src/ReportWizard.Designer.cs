using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraWizard;
using BRAVEBEX.Evaluator;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Data.Data;
using System;
using System.Windows.Forms;

namespace Proteus {
	partial class ReportWizard {
		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing ) {
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem5 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem6 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip11 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem11 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem7 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip12 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem12 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem8 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.SuperToolTip superToolTip13 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
			DevExpress.Utils.ToolTipItem toolTipItem13 = new DevExpress.Utils.ToolTipItem();
			DevExpress.Utils.ToolTipSeparatorItem toolTipSeparatorItem9 = new DevExpress.Utils.ToolTipSeparatorItem();
			DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ReportWizard ) );
			this.cWizardControl = new DevExpress.XtraWizard.WizardControl();
			this.cReportTypeWizardPicture = new System.Windows.Forms.PictureBox();
			this.cWelcomeWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.cReportType = new DevExpress.XtraEditors.RadioGroup();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.cWizardPage2 = new DevExpress.XtraWizard.WizardPage();
			this.cPivotModePanel = new System.Windows.Forms.Panel();
			this.cPivotShowChart = new System.Windows.Forms.CheckBox();
			this.label50 = new System.Windows.Forms.Label();
			this.label59 = new System.Windows.Forms.Label();
			this.cPreviewColumns = new DevExpress.XtraEditors.SpinEdit();
			this.label58 = new System.Windows.Forms.Label();
			this.cPreviewRows = new DevExpress.XtraEditors.SpinEdit();
			this.cScaleToPageWidth = new System.Windows.Forms.CheckBox();
			this.label57 = new System.Windows.Forms.Label();
			this.cOutputType = new System.Windows.Forms.ComboBox();
			this.label31 = new System.Windows.Forms.Label();
			this.imgListTabPages = new System.Windows.Forms.ImageList( this.components );
			this.label20 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.cOutputTo = new DevExpress.XtraEditors.RadioGroup();
			this.label22 = new System.Windows.Forms.Label();
			this.cOrientation = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.cPaperKind = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cTabOutputTo = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
			this.label27 = new System.Windows.Forms.Label();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.cSourceTray = new System.Windows.Forms.ComboBox();
			this.label11 = new System.Windows.Forms.Label();
			this.cPrinterName = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
			this.cMailBody = new System.Windows.Forms.TextBox();
			this.label43 = new System.Windows.Forms.Label();
			this.cMailSubject = new System.Windows.Forms.TextBox();
			this.label24 = new System.Windows.Forms.Label();
			this.cMailRecipientList = new System.Windows.Forms.TextBox();
			this.label25 = new System.Windows.Forms.Label();
			this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
			this.cPatternPicker = new System.Windows.Forms.ComboBox();
			this.cOutputToFilePattern = new System.Windows.Forms.TextBox();
			this.cBtnBrowseFolder = new DevExpress.XtraEditors.ButtonEdit();
			this.cLabelPatternLiveExample = new System.Windows.Forms.Label();
			this.label30 = new System.Windows.Forms.Label();
			this.label29 = new System.Windows.Forms.Label();
			this.label28 = new System.Windows.Forms.Label();
			this.label26 = new System.Windows.Forms.Label();
			this.cOutputToFileName = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cOutputToFilePath = new System.Windows.Forms.TextBox();
			this.label21 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.cWizardPage3 = new DevExpress.XtraWizard.WizardPage();
			this.cUseActiveFilterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.cBtnClearFilter = new System.Windows.Forms.Button();
			this.label53 = new System.Windows.Forms.Label();
			this.cFilterName = new System.Windows.Forms.TextBox();
			this.cFilterRef = new System.Windows.Forms.TextBox();
			this.cLabelFilterInfo = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.gFilterObjectTree = new Proteus.ObjectTree();
			this.label2 = new System.Windows.Forms.Label();
			this.cCompletionWizardPage = new DevExpress.XtraWizard.CompletionWizardPage();
			this.cDisableReportHeaderFooterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.cSetReportPageSetup = new DevExpress.XtraEditors.SimpleButton();
			this.toolTipController1 = new DevExpress.Utils.ToolTipController( this.components );
			this.label45 = new System.Windows.Forms.Label();
			this.cComplRptPreviewBrowser = new Proteus.InfoWebBrowser();
			this.cSetReportHeaderAndFooter = new DevExpress.XtraEditors.SimpleButton();
			this.label46 = new System.Windows.Forms.Label();
			this.cReportObjectDescription = new System.Windows.Forms.TextBox();
			this.cReportObjectName = new System.Windows.Forms.TextBox();
			this.cBtnRunReport = new System.Windows.Forms.Button();
			this.cBtnPreview = new System.Windows.Forms.Button();
			this.cWizardPage6 = new DevExpress.XtraWizard.WizardPage();
			this.cTimeRangeType = new DevExpress.XtraEditors.RadioGroup();
			this.cTabTimeRangeType = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage6 = new DevExpress.XtraTab.XtraTabPage();
			this.cLabelWindowEndDate = new System.Windows.Forms.Label();
			this.cLabelWindowStartDate = new System.Windows.Forms.Label();
			this.cWindowEndTNUnit = new System.Windows.Forms.TextBox();
			this.cWindowStartTNUnit = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.cWindowEndOffset = new System.Windows.Forms.TextBox();
			this.cWindowEndUnitPicker = new System.Windows.Forms.ComboBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.cWindowStartOffset = new System.Windows.Forms.TextBox();
			this.cWindowStartUnitPicker = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
			this.cRangeEndDate = new DevExpress.XtraEditors.DateEdit();
			this.cRangeStartDate = new DevExpress.XtraEditors.DateEdit();
			this.label1 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.cWizardPage4 = new DevExpress.XtraWizard.WizardPage();
			this.cLayoutRef = new System.Windows.Forms.TextBox();
			this.label54 = new System.Windows.Forms.Label();
			this.cLayoutName = new System.Windows.Forms.TextBox();
			this.cLabelLayoutInfo = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.gLayoutObjectTree = new Proteus.ObjectTree();
			this.label32 = new System.Windows.Forms.Label();
			this.wizardPage3 = new DevExpress.XtraWizard.WizardPage();
			this.gStartCustomReportDesigner = new DevExpress.XtraEditors.SimpleButton();
			this.wizardPage4 = new DevExpress.XtraWizard.WizardPage();
			this.cTabularModePanel = new System.Windows.Forms.Panel();
			this.cLabelGanttExpandGroups = new System.Windows.Forms.Label();
			this.cGanttExpandGroups = new System.Windows.Forms.CheckBox();
			this.cLabelGanttExpandSubLevels = new System.Windows.Forms.Label();
			this.cGanttExpandSubLevels = new System.Windows.Forms.CheckBox();
			this.cReportPDSLevel = new System.Windows.Forms.TextBox();
			this.cReportPDSName = new System.Windows.Forms.ComboBox();
			this.label56 = new System.Windows.Forms.Label();
			this.wizardPage1 = new DevExpress.XtraWizard.WizardPage();
			this.cHistogramIncludeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
			this.label16 = new System.Windows.Forms.Label();
			this.wizardPage5 = new DevExpress.XtraWizard.WizardPage();
			this.cWaterMarkType = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.label33 = new System.Windows.Forms.Label();
			this.cWaterMarkPanel = new System.Windows.Forms.Panel();
			this.label35 = new System.Windows.Forms.Label();
			this.label36 = new System.Windows.Forms.Label();
			this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
			this.label34 = new System.Windows.Forms.Label();
			this.cWaterMarkText = new System.Windows.Forms.TextBox();
			this.cReportTitle = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.wizardPage2 = new DevExpress.XtraWizard.WizardPage();
			this.label61 = new System.Windows.Forms.Label();
			this.cCompletionReportBlankColActionEnum = new System.Windows.Forms.TextBox();
			this.cCompletionReportBlankColAction = new System.Windows.Forms.ComboBox();
			this.label60 = new System.Windows.Forms.Label();
			this.cCompletionReportTimeUnitFormatString = new System.Windows.Forms.TextBox();
			this.cCompletionReportTimeUnit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label52 = new System.Windows.Forms.Label();
			this.cCompletionReportTitle = new DevExpress.XtraEditors.ComboBoxEdit();
			this.label51 = new System.Windows.Forms.Label();
			this.imageListRptTypes = new System.Windows.Forms.ImageList( this.components );
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			( (System.ComponentModel.ISupportInitialize)( this.cWizardControl ) ).BeginInit();
			this.cWizardControl.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cReportTypeWizardPicture ) ).BeginInit();
			this.cWelcomeWizardPage.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox5 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cReportType.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox4 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox3 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox2 ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).BeginInit();
			this.cWizardPage2.SuspendLayout();
			this.cPivotModePanel.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cPreviewColumns.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cPreviewRows.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cOutputTo.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cTabOutputTo ) ).BeginInit();
			this.cTabOutputTo.SuspendLayout();
			this.xtraTabPage4.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.xtraTabPage2.SuspendLayout();
			this.xtraTabPage3.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cBtnBrowseFolder.Properties ) ).BeginInit();
			this.cWizardPage3.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cUseActiveFilterCheckEdit.Properties ) ).BeginInit();
			this.cCompletionWizardPage.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cDisableReportHeaderFooterCheckEdit.Properties ) ).BeginInit();
			this.cWizardPage6.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cTimeRangeType.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cTabTimeRangeType ) ).BeginInit();
			this.cTabTimeRangeType.SuspendLayout();
			this.xtraTabPage6.SuspendLayout();
			this.xtraTabPage5.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeEndDate.Properties.CalendarTimeProperties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeEndDate.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeStartDate.Properties.CalendarTimeProperties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeStartDate.Properties ) ).BeginInit();
			this.cWizardPage4.SuspendLayout();
			this.wizardPage3.SuspendLayout();
			this.wizardPage4.SuspendLayout();
			this.cTabularModePanel.SuspendLayout();
			this.wizardPage1.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cHistogramIncludeRadioGroup.Properties ) ).BeginInit();
			this.wizardPage5.SuspendLayout();
			this.cWaterMarkPanel.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.spinEdit1.Properties ) ).BeginInit();
			this.wizardPage2.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cCompletionReportTimeUnit.Properties ) ).BeginInit();
			( (System.ComponentModel.ISupportInitialize)( this.cCompletionReportTitle.Properties ) ).BeginInit();
			this.SuspendLayout();
			// 
			// cWizardControl
			// 
			this.cWizardControl.AllowPagePadding = false;
			this.cWizardControl.Controls.Add( this.cReportTypeWizardPicture );
			this.cWizardControl.Controls.Add( this.cWelcomeWizardPage );
			this.cWizardControl.Controls.Add( this.cWizardPage2 );
			this.cWizardControl.Controls.Add( this.cWizardPage3 );
			this.cWizardControl.Controls.Add( this.cCompletionWizardPage );
			this.cWizardControl.Controls.Add( this.cWizardPage6 );
			this.cWizardControl.Controls.Add( this.cWizardPage4 );
			this.cWizardControl.Controls.Add( this.wizardPage3 );
			this.cWizardControl.Controls.Add( this.wizardPage4 );
			this.cWizardControl.Controls.Add( this.wizardPage1 );
			this.cWizardControl.Controls.Add( this.wizardPage5 );
			this.cWizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cWizardControl.Image = global::Proteus.Properties.Resources.wizard_image;
			this.cWizardControl.ImageLayout = System.Windows.Forms.ImageLayout.None;
			this.cWizardControl.ImageWidth = 200;
			this.cWizardControl.Location = new System.Drawing.Point( 0, 0 );
			this.cWizardControl.Name = "cWizardControl";
			this.cWizardControl.Pages.AddRange( new DevExpress.XtraWizard.BaseWizardPage[] {
            this.cWelcomeWizardPage,
            this.wizardPage1,
            this.wizardPage4,
            this.wizardPage3,
            this.cWizardPage2,
            this.cWizardPage3,
            this.cWizardPage4,
            this.cWizardPage6,
            this.wizardPage5,
            this.cCompletionWizardPage} );
			this.cWizardControl.Size = new System.Drawing.Size( 784, 446 );
			this.cWizardControl.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler( this.cWizardControl_SelectedPageChanging );
			this.cWizardControl.CancelClick += new System.ComponentModel.CancelEventHandler( this.cWizardControl_CancelClick );
			this.cWizardControl.FinishClick += new System.ComponentModel.CancelEventHandler( this.cWizardControl_FinishClick );
			// 
			// cReportTypeWizardPicture
			// 
			this.cReportTypeWizardPicture.Location = new System.Drawing.Point( 722, 15 );
			this.cReportTypeWizardPicture.Name = "cReportTypeWizardPicture";
			this.cReportTypeWizardPicture.Size = new System.Drawing.Size( 32, 32 );
			this.cReportTypeWizardPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.cReportTypeWizardPicture.TabIndex = 17;
			this.cReportTypeWizardPicture.TabStop = false;
			// 
			// cWelcomeWizardPage
			// 
			this.cWelcomeWizardPage.Controls.Add( this.pictureBox5 );
			this.cWelcomeWizardPage.Controls.Add( this.cReportType );
			this.cWelcomeWizardPage.Controls.Add( this.pictureBox4 );
			this.cWelcomeWizardPage.Controls.Add( this.pictureBox3 );
			this.cWelcomeWizardPage.Controls.Add( this.pictureBox2 );
			this.cWelcomeWizardPage.Controls.Add( this.pictureBox1 );
			this.cWelcomeWizardPage.IntroductionText = "Step 1: Choose which type of report to create (hold mouse over icon to get more inf" +
    "o):";
			this.cWelcomeWizardPage.Name = "cWelcomeWizardPage";
			this.cWelcomeWizardPage.ProceedText = "To proceed, click Next.";
			this.cWelcomeWizardPage.Size = new System.Drawing.Size( 584, 329 );
			this.cWelcomeWizardPage.Text = "Welcome to Proteus\' Report Wizard";
			// 
			// pictureBox5
			// 
			this.pictureBox5.Image = global::Proteus.Properties.Resources.ProteusReportIcon;
			this.pictureBox5.Location = new System.Drawing.Point( 20, 255 );
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			toolTipTitleItem9.Text = "Launch a custom report created by Protues Report Designer";
			superToolTip9.Items.Add( toolTipTitleItem9 );
			toolTipItem9.Appearance.Image = global::Proteus.Properties.Resources.CustomReportPerspective300x;
			toolTipItem9.Appearance.Options.UseImage = true;
			toolTipItem9.Image = global::Proteus.Properties.Resources.CustomReportPerspective300x;
			toolTipItem9.LeftIndent = 6;
			superToolTip9.Items.Add( toolTipItem9 );
			superToolTip9.Items.Add( toolTipSeparatorItem5 );
			toolTipTitleItem10.LeftIndent = 6;
			toolTipTitleItem10.Text = "This allows for complete customization of your reporting needs.";
			superToolTip9.Items.Add( toolTipTitleItem10 );
			this.toolTipController1.SetSuperTip( this.pictureBox5, superToolTip9 );
			this.pictureBox5.TabIndex = 10;
			this.pictureBox5.TabStop = false;
			this.pictureBox5.Tag = "custom";
			this.pictureBox5.Click += new System.EventHandler( this.ReportPicture_Click );
			// 
			// cReportType
			// 
			this.cReportType.Location = new System.Drawing.Point( 65, 16 );
			this.cReportType.Name = "cReportType";
			this.cReportType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.cReportType.Properties.Appearance.Font = new System.Drawing.Font( "Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cReportType.Properties.Appearance.Options.UseBackColor = true;
			this.cReportType.Properties.Appearance.Options.UseFont = true;
			this.cReportType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.cReportType.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("tabular", "Tabular Report/Gantt Chart"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("histogram", "Periodic Histogram"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("pivot", "Pivot Grid/Chart"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("completion", "Completion Report"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("custom", "Custom Report")} );
			this.cReportType.Size = new System.Drawing.Size( 308, 288 );
			this.cReportType.TabIndex = 9;
			this.cReportType.Tag = "x";
			this.cReportType.SelectedIndexChanged += new System.EventHandler( this.cReportType_SelectedIndexChanged );
			this.cReportType.EditValueChanged += new System.EventHandler( this.cReportType_EditValueChanged );
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = global::Proteus.Properties.Resources.CompletionIcon;
			this.pictureBox4.Location = new System.Drawing.Point( 21, 200 );
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			toolTipTitleItem12.Text = "Completion Report - define your own criteria for mapping attributes to color to ge" +
    "t a compact topology of your data.";
			superToolTip10.Items.Add( toolTipTitleItem12 );
			toolTipItem10.Appearance.Image = global::Proteus.Properties.Resources.CompletionPerspective300x23;
			toolTipItem10.Appearance.Options.UseImage = true;
			toolTipItem10.Image = global::Proteus.Properties.Resources.CompletionPerspective300x23;
			toolTipItem10.LeftIndent = 6;
			superToolTip10.Items.Add( toolTipItem10 );
			superToolTip10.Items.Add( toolTipSeparatorItem6 );
			toolTipTitleItem13.LeftIndent = 6;
			toolTipTitleItem13.Text = "If you wish to see items arranged by a \"due date\", then this report format allows" +
    " for unsurpassed information density.";
			superToolTip10.Items.Add( toolTipTitleItem13 );
			this.toolTipController1.SetSuperTip( this.pictureBox4, superToolTip10 );
			this.pictureBox4.TabIndex = 8;
			this.pictureBox4.TabStop = false;
			this.pictureBox4.Tag = "completion";
			this.pictureBox4.Click += new System.EventHandler( this.ReportPicture_Click );
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = global::Proteus.Properties.Resources.PivotIcon;
			this.pictureBox3.Location = new System.Drawing.Point( 21, 141 );
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			toolTipTitleItem15.Text = "Pivot Grid (with optional chart)";
			superToolTip11.Items.Add( toolTipTitleItem15 );
			toolTipItem11.Appearance.Image = global::Proteus.Properties.Resources.PivotPerspective300x240;
			toolTipItem11.Appearance.Options.UseImage = true;
			toolTipItem11.Image = global::Proteus.Properties.Resources.PivotPerspective300x240;
			toolTipItem11.LeftIndent = 6;
			superToolTip11.Items.Add( toolTipItem11 );
			superToolTip11.Items.Add( toolTipSeparatorItem7 );
			toolTipTitleItem14.LeftIndent = 6;
			toolTipTitleItem14.Text = "For the dataset of you choice, you can pivot its data however you like, and have " +
    "its result visualized in a chart of your choice.";
			superToolTip11.Items.Add( toolTipTitleItem14 );
			this.toolTipController1.SetSuperTip( this.pictureBox3, superToolTip11 );
			this.pictureBox3.TabIndex = 6;
			this.pictureBox3.TabStop = false;
			this.pictureBox3.Tag = "pivot";
			this.pictureBox3.Click += new System.EventHandler( this.ReportPicture_Click );
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::Proteus.Properties.Resources.HistogramIcon;
			this.pictureBox2.Location = new System.Drawing.Point( 21, 83 );
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			toolTipTitleItem11.Text = "Histogram Report (with optional split of bars acc. to field of your choice)";
			superToolTip12.Items.Add( toolTipTitleItem11 );
			toolTipItem12.Appearance.Image = global::Proteus.Properties.Resources.HistogramPerspective300x240;
			toolTipItem12.Appearance.Options.UseImage = true;
			toolTipItem12.Image = global::Proteus.Properties.Resources.HistogramPerspective300x240;
			toolTipItem12.LeftIndent = 6;
			superToolTip12.Items.Add( toolTipItem12 );
			superToolTip12.Items.Add( toolTipSeparatorItem8 );
			toolTipTitleItem16.LeftIndent = 6;
			toolTipTitleItem16.Text = "The report can contain the numeric datatable behind the graph.";
			superToolTip12.Items.Add( toolTipTitleItem16 );
			this.toolTipController1.SetSuperTip( this.pictureBox2, superToolTip12 );
			this.pictureBox2.TabIndex = 4;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.Tag = "histogram";
			this.pictureBox2.Click += new System.EventHandler( this.ReportPicture_Click );
			// 
			// pictureBox1
			// 
			this.pictureBox1.ErrorImage = null;
			this.pictureBox1.Image = global::Proteus.Properties.Resources.TabularIcon;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point( 21, 34 );
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size( 32, 32 );
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			toolTipTitleItem17.Text = "Tabular Report (with optional  Gantt Bars).";
			superToolTip13.Items.Add( toolTipTitleItem17 );
			toolTipItem13.Appearance.Image = global::Proteus.Properties.Resources.GridGanttPerspective300x275;
			toolTipItem13.Appearance.Options.UseImage = true;
			toolTipItem13.Image = global::Proteus.Properties.Resources.GridGanttPerspective300x275;
			toolTipItem13.LeftIndent = 6;
			superToolTip13.Items.Add( toolTipItem13 );
			superToolTip13.Items.Add( toolTipSeparatorItem9 );
			toolTipTitleItem18.LeftIndent = 6;
			superToolTip13.Items.Add( toolTipTitleItem18 );
			this.toolTipController1.SetSuperTip( this.pictureBox1, superToolTip13 );
			this.pictureBox1.TabIndex = 2;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Tag = "tabular";
			this.pictureBox1.Click += new System.EventHandler( this.ReportPicture_Click );
			// 
			// cWizardPage2
			// 
			this.cWizardPage2.Controls.Add( this.cPivotModePanel );
			this.cWizardPage2.Controls.Add( this.label59 );
			this.cWizardPage2.Controls.Add( this.cPreviewColumns );
			this.cWizardPage2.Controls.Add( this.label58 );
			this.cWizardPage2.Controls.Add( this.cPreviewRows );
			this.cWizardPage2.Controls.Add( this.cScaleToPageWidth );
			this.cWizardPage2.Controls.Add( this.label57 );
			this.cWizardPage2.Controls.Add( this.cOutputType );
			this.cWizardPage2.Controls.Add( this.label31 );
			this.cWizardPage2.Controls.Add( this.label20 );
			this.cWizardPage2.Controls.Add( this.label18 );
			this.cWizardPage2.Controls.Add( this.label12 );
			this.cWizardPage2.Controls.Add( this.cOutputTo );
			this.cWizardPage2.Controls.Add( this.label22 );
			this.cWizardPage2.Controls.Add( this.cOrientation );
			this.cWizardPage2.Controls.Add( this.label6 );
			this.cWizardPage2.Controls.Add( this.cPaperKind );
			this.cWizardPage2.Controls.Add( this.label5 );
			this.cWizardPage2.Controls.Add( this.cTabOutputTo );
			this.cWizardPage2.Controls.Add( this.label21 );
			this.cWizardPage2.Controls.Add( this.label19 );
			this.cWizardPage2.DescriptionText = "Please define which output settings you want for your report";
			this.cWizardPage2.Name = "cWizardPage2";
			this.cWizardPage2.Padding = new System.Windows.Forms.Padding( 16, 16, 16, 8 );
			this.cWizardPage2.Size = new System.Drawing.Size( 784, 333 );
			this.cWizardPage2.Tag = "Step {0} - Output Properties";
			this.cWizardPage2.Text = "Step {0} - Output Properties";
			this.cWizardPage2.Visible = false;
			// 
			// cPivotModePanel
			// 
			this.cPivotModePanel.BackColor = System.Drawing.Color.Transparent;
			this.cPivotModePanel.Controls.Add( this.cPivotShowChart );
			this.cPivotModePanel.Controls.Add( this.label50 );
			this.cPivotModePanel.Location = new System.Drawing.Point( 49, 304 );
			this.cPivotModePanel.Name = "cPivotModePanel";
			this.cPivotModePanel.Size = new System.Drawing.Size( 335, 21 );
			this.cPivotModePanel.TabIndex = 87;
			// 
			// cPivotShowChart
			// 
			this.cPivotShowChart.AutoSize = true;
			this.cPivotShowChart.BackColor = System.Drawing.Color.Transparent;
			this.cPivotShowChart.Checked = true;
			this.cPivotShowChart.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cPivotShowChart.Location = new System.Drawing.Point( 248, 3 );
			this.cPivotShowChart.Name = "cPivotShowChart";
			this.cPivotShowChart.Size = new System.Drawing.Size( 15, 14 );
			this.cPivotShowChart.TabIndex = 88;
			this.cPivotShowChart.Tag = "x";
			this.cPivotShowChart.UseVisualStyleBackColor = false;
			// 
			// label50
			// 
			this.label50.AutoSize = true;
			this.label50.BackColor = System.Drawing.Color.Transparent;
			this.label50.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label50.Location = new System.Drawing.Point( 106, 1 );
			this.label50.Name = "label50";
			this.label50.Size = new System.Drawing.Size( 136, 16 );
			this.label50.TabIndex = 87;
			this.label50.Text = "Show Pivot\'s Chart:";
			// 
			// label59
			// 
			this.label59.AutoSize = true;
			this.label59.BackColor = System.Drawing.Color.Transparent;
			this.label59.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label59.Location = new System.Drawing.Point( 679, 284 );
			this.label59.Name = "label59";
			this.label59.Size = new System.Drawing.Size( 15, 16 );
			this.label59.TabIndex = 84;
			this.label59.Text = "x";
			// 
			// cPreviewColumns
			// 
			this.cPreviewColumns.EditValue = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.cPreviewColumns.Location = new System.Drawing.Point( 700, 283 );
			this.cPreviewColumns.Name = "cPreviewColumns";
			this.cPreviewColumns.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.cPreviewColumns.Properties.IsFloatValue = false;
			this.cPreviewColumns.Properties.Mask.EditMask = "N00";
			this.cPreviewColumns.Properties.MaxValue = new decimal( new int[] {
            10,
            0,
            0,
            0} );
			this.cPreviewColumns.Properties.MinValue = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.cPreviewColumns.Size = new System.Drawing.Size( 38, 20 );
			this.cPreviewColumns.TabIndex = 83;
			this.cPreviewColumns.Tag = "x";
			// 
			// label58
			// 
			this.label58.AutoSize = true;
			this.label58.BackColor = System.Drawing.Color.Transparent;
			this.label58.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label58.Location = new System.Drawing.Point( 402, 284 );
			this.label58.Name = "label58";
			this.label58.Size = new System.Drawing.Size( 227, 16 );
			this.label58.TabIndex = 82;
			this.label58.Text = "Preview pages (Rows x Columns):";
			// 
			// cPreviewRows
			// 
			this.cPreviewRows.EditValue = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.cPreviewRows.Location = new System.Drawing.Point( 635, 283 );
			this.cPreviewRows.Name = "cPreviewRows";
			this.cPreviewRows.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.cPreviewRows.Properties.IsFloatValue = false;
			this.cPreviewRows.Properties.Mask.EditMask = "N00";
			this.cPreviewRows.Properties.MaxValue = new decimal( new int[] {
            10,
            0,
            0,
            0} );
			this.cPreviewRows.Properties.MinValue = new decimal( new int[] {
            1,
            0,
            0,
            0} );
			this.cPreviewRows.Size = new System.Drawing.Size( 38, 20 );
			this.cPreviewRows.TabIndex = 81;
			this.cPreviewRows.Tag = "x";
			// 
			// cScaleToPageWidth
			// 
			this.cScaleToPageWidth.AutoSize = true;
			this.cScaleToPageWidth.BackColor = System.Drawing.Color.Transparent;
			this.cScaleToPageWidth.Checked = true;
			this.cScaleToPageWidth.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cScaleToPageWidth.Location = new System.Drawing.Point( 297, 284 );
			this.cScaleToPageWidth.Name = "cScaleToPageWidth";
			this.cScaleToPageWidth.Size = new System.Drawing.Size( 15, 14 );
			this.cScaleToPageWidth.TabIndex = 79;
			this.cScaleToPageWidth.Tag = "x";
			this.cScaleToPageWidth.UseVisualStyleBackColor = false;
			// 
			// label57
			// 
			this.label57.AutoSize = true;
			this.label57.BackColor = System.Drawing.Color.Transparent;
			this.label57.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label57.Location = new System.Drawing.Point( 155, 284 );
			this.label57.Name = "label57";
			this.label57.Size = new System.Drawing.Size( 141, 16 );
			this.label57.TabIndex = 78;
			this.label57.Text = "Scale to page width:";
			// 
			// cOutputType
			// 
			this.cOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cOutputType.Location = new System.Drawing.Point( 155, 27 );
			this.cOutputType.Name = "cOutputType";
			this.cOutputType.Size = new System.Drawing.Size( 185, 21 );
			this.cOutputType.TabIndex = 66;
			this.cOutputType.Tag = "x";
			this.cOutputType.SelectedIndexChanged += new System.EventHandler( this.cOutputType_SelectedIndexChanged );
			// 
			// label31
			// 
			this.label31.BackColor = System.Drawing.Color.Transparent;
			this.label31.ImageIndex = 3;
			this.label31.ImageList = this.imgListTabPages;
			this.label31.Location = new System.Drawing.Point( 178, 78 );
			this.label31.Name = "label31";
			this.label31.Size = new System.Drawing.Size( 19, 18 );
			this.label31.TabIndex = 65;
			// 
			// imgListTabPages
			// 
			this.imgListTabPages.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imgListTabPages.ImageStream" ) ) );
			this.imgListTabPages.TransparentColor = System.Drawing.Color.Transparent;
			this.imgListTabPages.Images.SetKeyName( 0, "printer.gif" );
			this.imgListTabPages.Images.SetKeyName( 1, "mila.gif" );
			this.imgListTabPages.Images.SetKeyName( 2, "folder.gif" );
			this.imgListTabPages.Images.SetKeyName( 3, "screen2.gif" );
			this.imgListTabPages.Images.SetKeyName( 4, "play.gif" );
			this.imgListTabPages.Images.SetKeyName( 5, "pause.gif" );
			// 
			// label20
			// 
			this.label20.BackColor = System.Drawing.Color.Transparent;
			this.label20.ImageIndex = 2;
			this.label20.ImageList = this.imgListTabPages;
			this.label20.Location = new System.Drawing.Point( 523, 78 );
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size( 20, 17 );
			this.label20.TabIndex = 64;
			// 
			// label18
			// 
			this.label18.BackColor = System.Drawing.Color.Transparent;
			this.label18.ImageIndex = 1;
			this.label18.ImageList = this.imgListTabPages;
			this.label18.Location = new System.Drawing.Point( 410, 80 );
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size( 18, 17 );
			this.label18.TabIndex = 63;
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.Color.Transparent;
			this.label12.ImageIndex = 0;
			this.label12.ImageList = this.imgListTabPages;
			this.label12.Location = new System.Drawing.Point( 294, 77 );
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size( 19, 20 );
			this.label12.TabIndex = 62;
			// 
			// cOutputTo
			// 
			this.cOutputTo.Location = new System.Drawing.Point( 155, 75 );
			this.cOutputTo.Name = "cOutputTo";
			this.cOutputTo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.cOutputTo.Properties.Appearance.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cOutputTo.Properties.Appearance.Options.UseBackColor = true;
			this.cOutputTo.Properties.Appearance.Options.UseFont = true;
			this.cOutputTo.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.cOutputTo.Properties.Columns = 4;
			this.cOutputTo.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("screen", "      Screen"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("printer", "      Printer"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("mail", "      Mail"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("file", "      File")} );
			this.cOutputTo.Size = new System.Drawing.Size( 475, 25 );
			this.cOutputTo.TabIndex = 61;
			this.cOutputTo.Tag = "x";
			this.cOutputTo.EditValueChanged += new System.EventHandler( this.cOutputTo_EditValueChanged );
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.BackColor = System.Drawing.Color.Transparent;
			this.label22.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label22.Location = new System.Drawing.Point( 361, 29 );
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size( 107, 16 );
			this.label22.TabIndex = 60;
			this.label22.Text = "Output Format:";
			this.label22.Visible = false;
			// 
			// cOrientation
			// 
			this.cOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cOrientation.Location = new System.Drawing.Point( 622, 28 );
			this.cOrientation.Name = "cOrientation";
			this.cOrientation.Size = new System.Drawing.Size( 124, 21 );
			this.cOrientation.TabIndex = 58;
			this.cOrientation.Tag = "x";
			this.cOrientation.Visible = false;
			// 
			// label6
			// 
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label6.Location = new System.Drawing.Point( 619, 9 );
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size( 68, 20 );
			this.label6.TabIndex = 59;
			this.label6.Text = "Orientation:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label6.Visible = false;
			// 
			// cPaperKind
			// 
			this.cPaperKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cPaperKind.Location = new System.Drawing.Point( 474, 28 );
			this.cPaperKind.Name = "cPaperKind";
			this.cPaperKind.Size = new System.Drawing.Size( 123, 21 );
			this.cPaperKind.TabIndex = 56;
			this.cPaperKind.Tag = "x";
			this.cPaperKind.Visible = false;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.Transparent;
			this.label5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label5.Location = new System.Drawing.Point( 471, 9 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size( 68, 20 );
			this.label5.TabIndex = 57;
			this.label5.Text = "Paper Size:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label5.Visible = false;
			// 
			// cTabOutputTo
			// 
			this.cTabOutputTo.AppearancePage.HeaderActive.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cTabOutputTo.AppearancePage.HeaderActive.Options.UseFont = true;
			this.cTabOutputTo.Images = this.imgListTabPages;
			this.cTabOutputTo.Location = new System.Drawing.Point( 155, 106 );
			this.cTabOutputTo.Name = "cTabOutputTo";
			this.cTabOutputTo.SelectedTabPage = this.xtraTabPage4;
			this.cTabOutputTo.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.cTabOutputTo.Size = new System.Drawing.Size( 591, 175 );
			this.cTabOutputTo.TabIndex = 55;
			this.cTabOutputTo.TabPages.AddRange( new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage4,
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3} );
			// 
			// xtraTabPage4
			// 
			this.xtraTabPage4.Controls.Add( this.label27 );
			this.xtraTabPage4.ImageIndex = 3;
			this.xtraTabPage4.Name = "xtraTabPage4";
			this.xtraTabPage4.Size = new System.Drawing.Size( 585, 169 );
			this.xtraTabPage4.Text = "Screen";
			// 
			// label27
			// 
			this.label27.AutoSize = true;
			this.label27.Location = new System.Drawing.Point( 9, 11 );
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size( 559, 13 );
			this.label27.TabIndex = 0;
			this.label27.Text = "NOTE:  In this mode, all printing adjustments can be made manually in preview, bef" +
    "ore printing or exporting document.";
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add( this.cSourceTray );
			this.xtraTabPage1.Controls.Add( this.label11 );
			this.xtraTabPage1.Controls.Add( this.cPrinterName );
			this.xtraTabPage1.Controls.Add( this.label4 );
			this.xtraTabPage1.ImageIndex = 0;
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size( 585, 169 );
			this.xtraTabPage1.Text = "Printer";
			// 
			// cSourceTray
			// 
			this.cSourceTray.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cSourceTray.Location = new System.Drawing.Point( 90, 61 );
			this.cSourceTray.Name = "cSourceTray";
			this.cSourceTray.Size = new System.Drawing.Size( 463, 21 );
			this.cSourceTray.TabIndex = 37;
			this.cSourceTray.Tag = "x";
			this.cSourceTray.Visible = false;
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label11.Location = new System.Drawing.Point( 6, 61 );
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size( 79, 20 );
			this.label11.TabIndex = 38;
			this.label11.Text = "Source Tray:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label11.Visible = false;
			// 
			// cPrinterName
			// 
			this.cPrinterName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cPrinterName.Location = new System.Drawing.Point( 90, 28 );
			this.cPrinterName.Name = "cPrinterName";
			this.cPrinterName.Size = new System.Drawing.Size( 463, 21 );
			this.cPrinterName.TabIndex = 35;
			this.cPrinterName.Tag = "x";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label4.Location = new System.Drawing.Point( 3, 29 );
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size( 82, 20 );
			this.label4.TabIndex = 36;
			this.label4.Text = "Printer Name:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// xtraTabPage2
			// 
			this.xtraTabPage2.Controls.Add( this.cMailBody );
			this.xtraTabPage2.Controls.Add( this.label43 );
			this.xtraTabPage2.Controls.Add( this.cMailSubject );
			this.xtraTabPage2.Controls.Add( this.label24 );
			this.xtraTabPage2.Controls.Add( this.cMailRecipientList );
			this.xtraTabPage2.Controls.Add( this.label25 );
			this.xtraTabPage2.ImageIndex = 1;
			this.xtraTabPage2.Name = "xtraTabPage2";
			this.xtraTabPage2.Size = new System.Drawing.Size( 585, 169 );
			this.xtraTabPage2.Text = "Mail";
			// 
			// cMailBody
			// 
			this.cMailBody.Location = new System.Drawing.Point( 81, 84 );
			this.cMailBody.Multiline = true;
			this.cMailBody.Name = "cMailBody";
			this.cMailBody.Size = new System.Drawing.Size( 487, 55 );
			this.cMailBody.TabIndex = 57;
			this.cMailBody.Tag = "x";
			this.cMailBody.Text = "This is a report produced by Proteus.";
			// 
			// label43
			// 
			this.label43.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label43.Location = new System.Drawing.Point( 25, 84 );
			this.label43.Name = "label43";
			this.label43.Size = new System.Drawing.Size( 50, 20 );
			this.label43.TabIndex = 56;
			this.label43.Text = "Body:";
			this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cMailSubject
			// 
			this.cMailSubject.Location = new System.Drawing.Point( 81, 58 );
			this.cMailSubject.Multiline = true;
			this.cMailSubject.Name = "cMailSubject";
			this.cMailSubject.Size = new System.Drawing.Size( 487, 20 );
			this.cMailSubject.TabIndex = 55;
			this.cMailSubject.Tag = "x";
			this.cMailSubject.Text = "Proteus Report";
			// 
			// label24
			// 
			this.label24.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label24.Location = new System.Drawing.Point( 25, 58 );
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size( 50, 20 );
			this.label24.TabIndex = 54;
			this.label24.Text = "Subject:";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cMailRecipientList
			// 
			this.cMailRecipientList.Location = new System.Drawing.Point( 81, 10 );
			this.cMailRecipientList.Multiline = true;
			this.cMailRecipientList.Name = "cMailRecipientList";
			this.cMailRecipientList.Size = new System.Drawing.Size( 487, 41 );
			this.cMailRecipientList.TabIndex = 53;
			this.cMailRecipientList.Tag = "x";
			// 
			// label25
			// 
			this.label25.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label25.Location = new System.Drawing.Point( 25, 10 );
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size( 50, 20 );
			this.label25.TabIndex = 39;
			this.label25.Text = "To:";
			this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// xtraTabPage3
			// 
			this.xtraTabPage3.Controls.Add( this.cPatternPicker );
			this.xtraTabPage3.Controls.Add( this.cOutputToFilePattern );
			this.xtraTabPage3.Controls.Add( this.cBtnBrowseFolder );
			this.xtraTabPage3.Controls.Add( this.cLabelPatternLiveExample );
			this.xtraTabPage3.Controls.Add( this.label30 );
			this.xtraTabPage3.Controls.Add( this.label29 );
			this.xtraTabPage3.Controls.Add( this.label28 );
			this.xtraTabPage3.Controls.Add( this.label26 );
			this.xtraTabPage3.Controls.Add( this.cOutputToFileName );
			this.xtraTabPage3.Controls.Add( this.label7 );
			this.xtraTabPage3.Controls.Add( this.cOutputToFilePath );
			this.xtraTabPage3.ImageIndex = 2;
			this.xtraTabPage3.Name = "xtraTabPage3";
			this.xtraTabPage3.Size = new System.Drawing.Size( 585, 169 );
			this.xtraTabPage3.Text = "File";
			// 
			// cPatternPicker
			// 
			this.cPatternPicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cPatternPicker.Location = new System.Drawing.Point( 90, 112 );
			this.cPatternPicker.Name = "cPatternPicker";
			this.cPatternPicker.Size = new System.Drawing.Size( 274, 21 );
			this.cPatternPicker.TabIndex = 65;
			this.cPatternPicker.Tag = "x";
			this.cPatternPicker.SelectedIndexChanged += new System.EventHandler( this.cPatternPicker_SelectedIndexChanged );
			// 
			// cOutputToFilePattern
			// 
			this.cOutputToFilePattern.AcceptsReturn = true;
			this.cOutputToFilePattern.Location = new System.Drawing.Point( 372, 113 );
			this.cOutputToFilePattern.Name = "cOutputToFilePattern";
			this.cOutputToFilePattern.Size = new System.Drawing.Size( 111, 20 );
			this.cOutputToFilePattern.TabIndex = 64;
			this.cOutputToFilePattern.Tag = "x";
			this.cOutputToFilePattern.Visible = false;
			// 
			// cBtnBrowseFolder
			// 
			this.cBtnBrowseFolder.Location = new System.Drawing.Point( 532, 49 );
			this.cBtnBrowseFolder.Name = "cBtnBrowseFolder";
			this.cBtnBrowseFolder.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.cBtnBrowseFolder.Size = new System.Drawing.Size( 21, 20 );
			this.cBtnBrowseFolder.TabIndex = 63;
			this.cBtnBrowseFolder.Click += new System.EventHandler( this.cBtnBrowseFolder_Click );
			// 
			// cLabelPatternLiveExample
			// 
			this.cLabelPatternLiveExample.AutoSize = true;
			this.cLabelPatternLiveExample.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cLabelPatternLiveExample.Location = new System.Drawing.Point( 370, 88 );
			this.cLabelPatternLiveExample.Name = "cLabelPatternLiveExample";
			this.cLabelPatternLiveExample.Size = new System.Drawing.Size( 41, 12 );
			this.cLabelPatternLiveExample.TabIndex = 61;
			this.cLabelPatternLiveExample.Text = "label31";
			// 
			// label30
			// 
			this.label30.AutoSize = true;
			this.label30.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label30.Location = new System.Drawing.Point( 370, 76 );
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size( 64, 12 );
			this.label30.TabIndex = 60;
			this.label30.Text = "Live Example:";
			// 
			// label29
			// 
			this.label29.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label29.Location = new System.Drawing.Point( 16, 111 );
			this.label29.Name = "label29";
			this.label29.Size = new System.Drawing.Size( 68, 20 );
			this.label29.TabIndex = 58;
			this.label29.Text = "Pattern:";
			this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label28
			// 
			this.label28.Location = new System.Drawing.Point( 9, 5 );
			this.label28.Name = "label28";
			this.label28.Size = new System.Drawing.Size( 559, 28 );
			this.label28.TabIndex = 56;
			this.label28.Text = "NOTE:  It is recommended to use a pattern in your path, that will produce a unique" +
    " filename for the report, otherwise it will overwrite previous file with same n" +
    "ame!";
			// 
			// label26
			// 
			this.label26.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label26.Location = new System.Drawing.Point( 16, 79 );
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size( 68, 20 );
			this.label26.TabIndex = 55;
			this.label26.Text = "File Name:";
			this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cOutputToFileName
			// 
			this.cOutputToFileName.AcceptsReturn = true;
			this.cOutputToFileName.Location = new System.Drawing.Point( 90, 80 );
			this.cOutputToFileName.Name = "cOutputToFileName";
			this.cOutputToFileName.Size = new System.Drawing.Size( 274, 20 );
			this.cOutputToFileName.TabIndex = 54;
			this.cOutputToFileName.Tag = "x";
			this.cOutputToFileName.Text = "SomeName [Pattern]";
			this.cOutputToFileName.TextChanged += new System.EventHandler( this.cOutputToFileName_TextChanged );
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label7.Location = new System.Drawing.Point( 16, 48 );
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size( 68, 20 );
			this.label7.TabIndex = 53;
			this.label7.Text = "Path:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cOutputToFilePath
			// 
			this.cOutputToFilePath.Location = new System.Drawing.Point( 90, 49 );
			this.cOutputToFilePath.Name = "cOutputToFilePath";
			this.cOutputToFilePath.Size = new System.Drawing.Size( 463, 20 );
			this.cOutputToFilePath.TabIndex = 52;
			this.cOutputToFilePath.Tag = "x";
			this.cOutputToFilePath.TextChanged += new System.EventHandler( this.cOutputToFilePath_TextChanged );
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.BackColor = System.Drawing.Color.Transparent;
			this.label21.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label21.Location = new System.Drawing.Point( 56, 28 );
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size( 93, 16 );
			this.label21.TabIndex = 53;
			this.label21.Text = "Output Type:";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.BackColor = System.Drawing.Color.Transparent;
			this.label19.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label19.Location = new System.Drawing.Point( 72, 78 );
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size( 77, 16 );
			this.label19.TabIndex = 47;
			this.label19.Text = "Output To:";
			// 
			// cWizardPage3
			// 
			this.cWizardPage3.Controls.Add( this.cUseActiveFilterCheckEdit );
			this.cWizardPage3.Controls.Add( this.cBtnClearFilter );
			this.cWizardPage3.Controls.Add( this.label53 );
			this.cWizardPage3.Controls.Add( this.cFilterName );
			this.cWizardPage3.Controls.Add( this.cFilterRef );
			this.cWizardPage3.Controls.Add( this.cLabelFilterInfo );
			this.cWizardPage3.Controls.Add( this.label10 );
			this.cWizardPage3.Controls.Add( this.gFilterObjectTree );
			this.cWizardPage3.Controls.Add( this.label2 );
			this.cWizardPage3.DescriptionText = "Please choose one of the pre-defined  filter to use for selecting data.";
			this.cWizardPage3.Name = "cWizardPage3";
			this.cWizardPage3.Padding = new System.Windows.Forms.Padding( 16 );
			this.cWizardPage3.Size = new System.Drawing.Size( 784, 333 );
			this.cWizardPage3.Tag = "Step {0} – Report Filter";
			this.cWizardPage3.Text = "Step {0} – Report Filter";
			// 
			// cUseActiveFilterCheckEdit
			// 
			this.cUseActiveFilterCheckEdit.Location = new System.Drawing.Point( 36, 31 );
			this.cUseActiveFilterCheckEdit.Name = "cUseActiveFilterCheckEdit";
			this.cUseActiveFilterCheckEdit.Properties.Caption = "Use active filter";
			this.cUseActiveFilterCheckEdit.Size = new System.Drawing.Size( 177, 19 );
			this.cUseActiveFilterCheckEdit.TabIndex = 67;
			this.cUseActiveFilterCheckEdit.ToolTip = "Use the filter which is currently used within Proteus";
			this.cUseActiveFilterCheckEdit.CheckedChanged += new System.EventHandler( this.cUseActiveFilterCheckEdit_CheckedChanged );
			// 
			// cBtnClearFilter
			// 
			this.cBtnClearFilter.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cBtnClearFilter.Location = new System.Drawing.Point( 432, 86 );
			this.cBtnClearFilter.Name = "cBtnClearFilter";
			this.cBtnClearFilter.Size = new System.Drawing.Size( 21, 20 );
			this.cBtnClearFilter.TabIndex = 66;
			this.cBtnClearFilter.Text = "C";
			this.toolTipController1.SetToolTip( this.cBtnClearFilter, "Clear the filter setting, and show all records in report." );
			this.cBtnClearFilter.UseVisualStyleBackColor = true;
			this.cBtnClearFilter.Click += new System.EventHandler( this.cBtnClearFilter_Click );
			// 
			// label53
			// 
			this.label53.BackColor = System.Drawing.Color.Transparent;
			this.label53.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label53.Location = new System.Drawing.Point( 459, 109 );
			this.label53.Name = "label53";
			this.label53.Size = new System.Drawing.Size( 185, 13 );
			this.label53.TabIndex = 65;
			this.label53.Text = "Info for selected Filter:";
			this.label53.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cFilterName
			// 
			this.cFilterName.Enabled = false;
			this.cFilterName.Location = new System.Drawing.Point( 459, 86 );
			this.cFilterName.Name = "cFilterName";
			this.cFilterName.Size = new System.Drawing.Size( 294, 20 );
			this.cFilterName.TabIndex = 64;
			// 
			// cFilterRef
			// 
			this.cFilterRef.Location = new System.Drawing.Point( 612, 53 );
			this.cFilterRef.Name = "cFilterRef";
			this.cFilterRef.Size = new System.Drawing.Size( 141, 20 );
			this.cFilterRef.TabIndex = 63;
			this.cFilterRef.Tag = "x";
			this.cFilterRef.Visible = false;
			// 
			// cLabelFilterInfo
			// 
			this.cLabelFilterInfo.BackColor = System.Drawing.Color.Transparent;
			this.cLabelFilterInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cLabelFilterInfo.Location = new System.Drawing.Point( 459, 133 );
			this.cLabelFilterInfo.Name = "cLabelFilterInfo";
			this.cLabelFilterInfo.Size = new System.Drawing.Size( 294, 166 );
			this.cLabelFilterInfo.TabIndex = 62;
			this.cLabelFilterInfo.Text = "label12";
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.Transparent;
			this.label10.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label10.Location = new System.Drawing.Point( 35, 63 );
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size( 188, 20 );
			this.label10.TabIndex = 61;
			this.label10.Text = "Available Filters";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gFilterObjectTree
			// 
			this.gFilterObjectTree.DefaultFolderHierarchyData = null;
			this.gFilterObjectTree.FolderRowColor = System.Drawing.Color.Silver;
			this.gFilterObjectTree.FolderType = default( BRAVEBEX.Proteus.Data.Data.FolderType );
			this.gFilterObjectTree.Location = new System.Drawing.Point( 34, 86 );
			this.gFilterObjectTree.Name = "gFilterObjectTree";
			this.gFilterObjectTree.Size = new System.Drawing.Size( 369, 213 );
			this.gFilterObjectTree.TabIndex = 60;
			this.gFilterObjectTree.ItemNodeClick += new Proteus.ObjectTree.ObjectTreeMouseItemClickEventHandler( this.gFilterObjectTree_ItemNodeClick );
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label2.Location = new System.Drawing.Point( 456, 63 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size( 188, 20 );
			this.label2.TabIndex = 58;
			this.label2.Text = "Selected Filter";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cCompletionWizardPage
			// 
			this.cCompletionWizardPage.Controls.Add( this.cDisableReportHeaderFooterCheckEdit );
			this.cCompletionWizardPage.Controls.Add( this.cSetReportPageSetup );
			this.cCompletionWizardPage.Controls.Add( this.cSetReportHeaderAndFooter );
			this.cCompletionWizardPage.Controls.Add( this.label46 );
			this.cCompletionWizardPage.Controls.Add( this.cReportObjectDescription );
			this.cCompletionWizardPage.Controls.Add( this.label45 );
			this.cCompletionWizardPage.Controls.Add( this.cReportObjectName );
			this.cCompletionWizardPage.Controls.Add( this.cBtnRunReport );
			this.cCompletionWizardPage.Controls.Add( this.cBtnPreview );
			this.cCompletionWizardPage.FinishText = "Your report is almost ready - just enter a Name and press \'Finish\', or preview re" +
    "sult first.";
			this.cCompletionWizardPage.Name = "cCompletionWizardPage";
			this.cCompletionWizardPage.ProceedText = "To save the changes, click Finish.";
			this.cCompletionWizardPage.Size = new System.Drawing.Size( 584, 329 );
			this.cCompletionWizardPage.Text = "Press \'Finish\' to save report";
			// 
			// cDisableReportHeaderFooterCheckEdit
			// 
			this.cDisableReportHeaderFooterCheckEdit.Location = new System.Drawing.Point( 112, 187 );
			this.cDisableReportHeaderFooterCheckEdit.Name = "cDisableReportHeaderFooterCheckEdit";
			this.cDisableReportHeaderFooterCheckEdit.Properties.Caption = "Disable Report Header and Footer";
			this.cDisableReportHeaderFooterCheckEdit.Size = new System.Drawing.Size( 208, 19 );
			this.cDisableReportHeaderFooterCheckEdit.TabIndex = 140;
			this.cDisableReportHeaderFooterCheckEdit.CheckedChanged += new System.EventHandler( this.cDisableReportHeaderFooterCheckEdit_CheckedChanged );
			// 
			// cSetReportPageSetup
			// 
			this.cSetReportPageSetup.Location = new System.Drawing.Point( 329, 156 );
			this.cSetReportPageSetup.Name = "cSetReportPageSetup";
			this.cSetReportPageSetup.Size = new System.Drawing.Size( 204, 24 );
			this.cSetReportPageSetup.TabIndex = 139;
			this.cSetReportPageSetup.Text = "Set Report Page Setup";
			this.cSetReportPageSetup.ToolTipController = this.toolTipController1;
			this.cSetReportPageSetup.Click += new System.EventHandler( this.cSetReportPageSetup_Click );
			// 
			// toolTipController1
			// 
			this.toolTipController1.AllowHtmlText = true;
			// 
			// label45
			// 
			this.label45.BackColor = System.Drawing.Color.Transparent;
			this.label45.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label45.Location = new System.Drawing.Point( 46, 48 );
			this.label45.Name = "label45";
			this.label45.Size = new System.Drawing.Size( 60, 24 );
			this.label45.TabIndex = 64;
			this.label45.Text = "Name:";
			this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTipController1.SetToolTip( this.label45, "The name showing in Report Tree" );
			// 
			// cComplRptPreviewBrowser
			// 
			this.cComplRptPreviewBrowser.Location = new System.Drawing.Point( 447, 67 );
			this.cComplRptPreviewBrowser.MinimumSize = new System.Drawing.Size( 20, 20 );
			this.cComplRptPreviewBrowser.Name = "cComplRptPreviewBrowser";
			this.cComplRptPreviewBrowser.Size = new System.Drawing.Size( 316, 246 );
			this.cComplRptPreviewBrowser.TabIndex = 73;
			this.toolTipController1.SetToolTip( this.cComplRptPreviewBrowser, "This overview shows which criteria the report has, and which formatting to apply " +
        "if true." );
			// 
			// cSetReportHeaderAndFooter
			// 
			this.cSetReportHeaderAndFooter.Location = new System.Drawing.Point( 112, 156 );
			this.cSetReportHeaderAndFooter.Name = "cSetReportHeaderAndFooter";
			this.cSetReportHeaderAndFooter.Size = new System.Drawing.Size( 208, 24 );
			this.cSetReportHeaderAndFooter.TabIndex = 91;
			this.cSetReportHeaderAndFooter.Text = "Set Report Header and Footer";
			this.cSetReportHeaderAndFooter.ToolTipController = this.toolTipController1;
			this.cSetReportHeaderAndFooter.Click += new System.EventHandler( this.cSetReportHeaderAndFooter_Click );
			// 
			// label46
			// 
			this.label46.BackColor = System.Drawing.Color.Transparent;
			this.label46.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label46.Location = new System.Drawing.Point( 13, 78 );
			this.label46.Name = "label46";
			this.label46.Size = new System.Drawing.Size( 93, 24 );
			this.label46.TabIndex = 66;
			this.label46.Text = "Description:";
			this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cReportObjectDescription
			// 
			this.cReportObjectDescription.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cReportObjectDescription.Location = new System.Drawing.Point( 112, 78 );
			this.cReportObjectDescription.Multiline = true;
			this.cReportObjectDescription.Name = "cReportObjectDescription";
			this.cReportObjectDescription.Size = new System.Drawing.Size( 421, 62 );
			this.cReportObjectDescription.TabIndex = 65;
			this.cReportObjectDescription.Tag = "";
			this.cReportObjectDescription.Text = "My Report Description here...";
			// 
			// cReportObjectName
			// 
			this.cReportObjectName.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cReportObjectName.Location = new System.Drawing.Point( 112, 48 );
			this.cReportObjectName.Multiline = true;
			this.cReportObjectName.Name = "cReportObjectName";
			this.cReportObjectName.Size = new System.Drawing.Size( 278, 24 );
			this.cReportObjectName.TabIndex = 63;
			this.cReportObjectName.Tag = "";
			this.cReportObjectName.Text = "My Report Title here...";
			// 
			// cBtnRunReport
			// 
			this.cBtnRunReport.Location = new System.Drawing.Point( 478, 274 );
			this.cBtnRunReport.Name = "cBtnRunReport";
			this.cBtnRunReport.Size = new System.Drawing.Size( 67, 24 );
			this.cBtnRunReport.TabIndex = 62;
			this.cBtnRunReport.Text = "Run";
			this.cBtnRunReport.UseVisualStyleBackColor = true;
			this.cBtnRunReport.Click += new System.EventHandler( this.cBtnRunReport_Click );
			// 
			// cBtnPreview
			// 
			this.cBtnPreview.Location = new System.Drawing.Point( 391, 274 );
			this.cBtnPreview.Name = "cBtnPreview";
			this.cBtnPreview.Size = new System.Drawing.Size( 67, 24 );
			this.cBtnPreview.TabIndex = 37;
			this.cBtnPreview.Text = "Preview";
			this.cBtnPreview.UseVisualStyleBackColor = true;
			this.cBtnPreview.Click += new System.EventHandler( this.cBtnPreview_Click );
			// 
			// cWizardPage6
			// 
			this.cWizardPage6.Controls.Add( this.cTimeRangeType );
			this.cWizardPage6.Controls.Add( this.cTabTimeRangeType );
			this.cWizardPage6.DescriptionText = "You may set a fixed time-window, or a dynamic one which relates its range to \'Tim" +
    "e-Now\'";
			this.cWizardPage6.Name = "cWizardPage6";
			this.cWizardPage6.Size = new System.Drawing.Size( 784, 333 );
			this.cWizardPage6.Tag = "Step {0} - Choose Time range for report;histogram,completion,tabular";
			this.cWizardPage6.Text = "Step {0} - Choose Time range for report";
			// 
			// cTimeRangeType
			// 
			this.cTimeRangeType.EditValue = "dynamic";
			this.cTimeRangeType.Location = new System.Drawing.Point( 66, 24 );
			this.cTimeRangeType.Name = "cTimeRangeType";
			this.cTimeRangeType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.cTimeRangeType.Properties.Appearance.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cTimeRangeType.Properties.Appearance.Options.UseBackColor = true;
			this.cTimeRangeType.Properties.Appearance.Options.UseFont = true;
			this.cTimeRangeType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.cTimeRangeType.Properties.Columns = 4;
			this.cTimeRangeType.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("dynamic", "Dynamic Window"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("absolute", "Absolute Range"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("layout", "Use Layout Settings")} );
			this.cTimeRangeType.Size = new System.Drawing.Size( 645, 25 );
			this.cTimeRangeType.TabIndex = 66;
			this.cTimeRangeType.Tag = "x";
			this.cTimeRangeType.ToolTip = resources.GetString( "cTimeRangeType.ToolTip" );
			this.cTimeRangeType.ToolTipController = this.toolTipController1;
			this.cTimeRangeType.SelectedIndexChanged += new System.EventHandler( this.cTimeRangeType_SelectedIndexChanged );
			this.cTimeRangeType.EditValueChanged += new System.EventHandler( this.cTimeRangeType_EditValueChanged );
			// 
			// cTabTimeRangeType
			// 
			this.cTabTimeRangeType.AppearancePage.HeaderActive.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cTabTimeRangeType.AppearancePage.HeaderActive.Options.UseFont = true;
			this.cTabTimeRangeType.Images = this.imgListTabPages;
			this.cTabTimeRangeType.Location = new System.Drawing.Point( 66, 65 );
			this.cTabTimeRangeType.Name = "cTabTimeRangeType";
			this.cTabTimeRangeType.SelectedTabPage = this.xtraTabPage6;
			this.cTabTimeRangeType.ShowTabHeader = DevExpress.Utils.DefaultBoolean.False;
			this.cTabTimeRangeType.Size = new System.Drawing.Size( 591, 206 );
			this.cTabTimeRangeType.TabIndex = 64;
			this.cTabTimeRangeType.TabPages.AddRange( new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage6,
            this.xtraTabPage5} );
			// 
			// xtraTabPage6
			// 
			this.xtraTabPage6.Controls.Add( this.cLabelWindowEndDate );
			this.xtraTabPage6.Controls.Add( this.cLabelWindowStartDate );
			this.xtraTabPage6.Controls.Add( this.cWindowEndTNUnit );
			this.xtraTabPage6.Controls.Add( this.cWindowStartTNUnit );
			this.xtraTabPage6.Controls.Add( this.label15 );
			this.xtraTabPage6.Controls.Add( this.cWindowEndOffset );
			this.xtraTabPage6.Controls.Add( this.cWindowEndUnitPicker );
			this.xtraTabPage6.Controls.Add( this.label17 );
			this.xtraTabPage6.Controls.Add( this.label14 );
			this.xtraTabPage6.Controls.Add( this.cWindowStartOffset );
			this.xtraTabPage6.Controls.Add( this.cWindowStartUnitPicker );
			this.xtraTabPage6.Controls.Add( this.label13 );
			this.xtraTabPage6.ImageIndex = 4;
			this.xtraTabPage6.Name = "xtraTabPage6";
			this.xtraTabPage6.Size = new System.Drawing.Size( 585, 200 );
			this.xtraTabPage6.Text = "Dynamic window";
			// 
			// cLabelWindowEndDate
			// 
			this.cLabelWindowEndDate.AutoSize = true;
			this.cLabelWindowEndDate.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cLabelWindowEndDate.Location = new System.Drawing.Point( 385, 66 );
			this.cLabelWindowEndDate.Name = "cLabelWindowEndDate";
			this.cLabelWindowEndDate.Size = new System.Drawing.Size( 74, 12 );
			this.cLabelWindowEndDate.TabIndex = 63;
			this.cLabelWindowEndDate.Text = "The Date is...";
			// 
			// cLabelWindowStartDate
			// 
			this.cLabelWindowStartDate.AutoSize = true;
			this.cLabelWindowStartDate.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cLabelWindowStartDate.Location = new System.Drawing.Point( 385, 38 );
			this.cLabelWindowStartDate.Name = "cLabelWindowStartDate";
			this.cLabelWindowStartDate.Size = new System.Drawing.Size( 74, 12 );
			this.cLabelWindowStartDate.TabIndex = 62;
			this.cLabelWindowStartDate.Text = "The Date is...";
			// 
			// cWindowEndTNUnit
			// 
			this.cWindowEndTNUnit.Location = new System.Drawing.Point( 290, 88 );
			this.cWindowEndTNUnit.Name = "cWindowEndTNUnit";
			this.cWindowEndTNUnit.Size = new System.Drawing.Size( 90, 20 );
			this.cWindowEndTNUnit.TabIndex = 57;
			this.cWindowEndTNUnit.Tag = "x";
			this.cWindowEndTNUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cWindowEndTNUnit.Visible = false;
			// 
			// cWindowStartTNUnit
			// 
			this.cWindowStartTNUnit.Location = new System.Drawing.Point( 289, 7 );
			this.cWindowStartTNUnit.Name = "cWindowStartTNUnit";
			this.cWindowStartTNUnit.Size = new System.Drawing.Size( 90, 20 );
			this.cWindowStartTNUnit.TabIndex = 56;
			this.cWindowStartTNUnit.Tag = "x";
			this.cWindowStartTNUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cWindowStartTNUnit.Visible = false;
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label15.Location = new System.Drawing.Point( 287, 62 );
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size( 42, 20 );
			this.label15.TabIndex = 55;
			this.label15.Text = "Offset:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cWindowEndOffset
			// 
			this.cWindowEndOffset.Location = new System.Drawing.Point( 334, 62 );
			this.cWindowEndOffset.Name = "cWindowEndOffset";
			this.cWindowEndOffset.Size = new System.Drawing.Size( 46, 20 );
			this.cWindowEndOffset.TabIndex = 54;
			this.cWindowEndOffset.Tag = "x";
			this.cWindowEndOffset.Text = "100";
			this.cWindowEndOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cWindowEndOffset.Leave += new System.EventHandler( this.cWindowEndOffset_Leave );
			// 
			// cWindowEndUnitPicker
			// 
			this.cWindowEndUnitPicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cWindowEndUnitPicker.Location = new System.Drawing.Point( 122, 61 );
			this.cWindowEndUnitPicker.Name = "cWindowEndUnitPicker";
			this.cWindowEndUnitPicker.Size = new System.Drawing.Size( 159, 21 );
			this.cWindowEndUnitPicker.TabIndex = 52;
			this.cWindowEndUnitPicker.SelectedIndexChanged += new System.EventHandler( this.cWindowEndUnitPicker_SelectedIndexChanged );
			// 
			// label17
			// 
			this.label17.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label17.Location = new System.Drawing.Point( 29, 61 );
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size( 88, 20 );
			this.label17.TabIndex = 53;
			this.label17.Text = "Window End:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label14.Location = new System.Drawing.Point( 286, 33 );
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size( 42, 20 );
			this.label14.TabIndex = 51;
			this.label14.Text = "Offset:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cWindowStartOffset
			// 
			this.cWindowStartOffset.Location = new System.Drawing.Point( 333, 33 );
			this.cWindowStartOffset.Name = "cWindowStartOffset";
			this.cWindowStartOffset.Size = new System.Drawing.Size( 46, 20 );
			this.cWindowStartOffset.TabIndex = 50;
			this.cWindowStartOffset.Tag = "x";
			this.cWindowStartOffset.Text = "-100";
			this.cWindowStartOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cWindowStartOffset.Leave += new System.EventHandler( this.cWindowStartOffset_Leave );
			// 
			// cWindowStartUnitPicker
			// 
			this.cWindowStartUnitPicker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cWindowStartUnitPicker.Location = new System.Drawing.Point( 121, 32 );
			this.cWindowStartUnitPicker.Name = "cWindowStartUnitPicker";
			this.cWindowStartUnitPicker.Size = new System.Drawing.Size( 159, 21 );
			this.cWindowStartUnitPicker.TabIndex = 48;
			this.cWindowStartUnitPicker.SelectedIndexChanged += new System.EventHandler( this.cWindowStartUnitPicker_SelectedIndexChanged );
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label13.Location = new System.Drawing.Point( 29, 31 );
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size( 88, 20 );
			this.label13.TabIndex = 49;
			this.label13.Text = "Window Start:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// xtraTabPage5
			// 
			this.xtraTabPage5.Controls.Add( this.cRangeEndDate );
			this.xtraTabPage5.Controls.Add( this.cRangeStartDate );
			this.xtraTabPage5.Controls.Add( this.label1 );
			this.xtraTabPage5.Controls.Add( this.label9 );
			this.xtraTabPage5.ImageIndex = 5;
			this.xtraTabPage5.Name = "xtraTabPage5";
			this.xtraTabPage5.Size = new System.Drawing.Size( 585, 200 );
			this.xtraTabPage5.Text = "Absolute Range";
			// 
			// cRangeEndDate
			// 
			this.cRangeEndDate.EditValue = null;
			this.cRangeEndDate.Location = new System.Drawing.Point( 111, 55 );
			this.cRangeEndDate.Name = "cRangeEndDate";
			this.cRangeEndDate.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
			this.cRangeEndDate.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.cRangeEndDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.cRangeEndDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.cRangeEndDate.Properties.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
			this.cRangeEndDate.Properties.ShowWeekNumbers = true;
			this.cRangeEndDate.Size = new System.Drawing.Size( 204, 20 );
			this.cRangeEndDate.TabIndex = 57;
			this.cRangeEndDate.Tag = "x";
			// 
			// cRangeStartDate
			// 
			this.cRangeStartDate.EditValue = null;
			this.cRangeStartDate.Location = new System.Drawing.Point( 111, 25 );
			this.cRangeStartDate.Name = "cRangeStartDate";
			this.cRangeStartDate.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
			this.cRangeStartDate.Properties.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.cRangeStartDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.cRangeStartDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			this.cRangeStartDate.Properties.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
			this.cRangeStartDate.Properties.ShowWeekNumbers = true;
			this.cRangeStartDate.Size = new System.Drawing.Size( 204, 20 );
			this.cRangeStartDate.TabIndex = 56;
			this.cRangeStartDate.Tag = "x";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label1.Location = new System.Drawing.Point( 17, 54 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 88, 20 );
			this.label1.TabIndex = 55;
			this.label1.Text = "End Date:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label9
			// 
			this.label9.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
			this.label9.Location = new System.Drawing.Point( 17, 24 );
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size( 88, 20 );
			this.label9.TabIndex = 54;
			this.label9.Text = "Start Date:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cWizardPage4
			// 
			this.cWizardPage4.Controls.Add( this.cLayoutRef );
			this.cWizardPage4.Controls.Add( this.label54 );
			this.cWizardPage4.Controls.Add( this.cLayoutName );
			this.cWizardPage4.Controls.Add( this.cLabelLayoutInfo );
			this.cWizardPage4.Controls.Add( this.label3 );
			this.cWizardPage4.Controls.Add( this.gLayoutObjectTree );
			this.cWizardPage4.Controls.Add( this.label32 );
			this.cWizardPage4.DescriptionText = "Please choose one of the pre-defined  layouts to use for arrangement of columns a" +
    "nd other visual properties.";
			this.cWizardPage4.Name = "cWizardPage4";
			this.cWizardPage4.Size = new System.Drawing.Size( 784, 333 );
			this.cWizardPage4.Tag = "Step {0} - Select Layout;tabular,pivot,histogram,completion";
			this.cWizardPage4.Text = "Step {0} - Select Layout";
			// 
			// cLayoutRef
			// 
			this.cLayoutRef.Location = new System.Drawing.Point( 619, 3 );
			this.cLayoutRef.Name = "cLayoutRef";
			this.cLayoutRef.Size = new System.Drawing.Size( 141, 20 );
			this.cLayoutRef.TabIndex = 71;
			this.cLayoutRef.Tag = "x";
			this.cLayoutRef.Visible = false;
			// 
			// label54
			// 
			this.label54.BackColor = System.Drawing.Color.Transparent;
			this.label54.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label54.Location = new System.Drawing.Point( 464, 73 );
			this.label54.Name = "label54";
			this.label54.Size = new System.Drawing.Size( 185, 13 );
			this.label54.TabIndex = 70;
			this.label54.Text = "Info for selected Layout:";
			this.label54.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cLayoutName
			// 
			this.cLayoutName.Enabled = false;
			this.cLayoutName.Location = new System.Drawing.Point( 466, 41 );
			this.cLayoutName.Name = "cLayoutName";
			this.cLayoutName.Size = new System.Drawing.Size( 294, 20 );
			this.cLayoutName.TabIndex = 69;
			// 
			// cLabelLayoutInfo
			// 
			this.cLabelLayoutInfo.BackColor = System.Drawing.Color.Transparent;
			this.cLabelLayoutInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cLabelLayoutInfo.Location = new System.Drawing.Point( 466, 86 );
			this.cLabelLayoutInfo.Name = "cLabelLayoutInfo";
			this.cLabelLayoutInfo.Size = new System.Drawing.Size( 294, 217 );
			this.cLabelLayoutInfo.TabIndex = 68;
			this.cLabelLayoutInfo.Text = "label12";
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label3.Location = new System.Drawing.Point( 37, 18 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size( 157, 20 );
			this.label3.TabIndex = 67;
			this.label3.Text = "Available Layouts";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gLayoutObjectTree
			// 
			this.gLayoutObjectTree.DefaultFolderHierarchyData = null;
			this.gLayoutObjectTree.FolderRowColor = System.Drawing.Color.Silver;
			this.gLayoutObjectTree.FolderType = default( BRAVEBEX.Proteus.Data.Data.FolderType );
			this.gLayoutObjectTree.Location = new System.Drawing.Point( 40, 41 );
			this.gLayoutObjectTree.Name = "gLayoutObjectTree";
			this.gLayoutObjectTree.Size = new System.Drawing.Size( 389, 262 );
			this.gLayoutObjectTree.TabIndex = 64;
			this.gLayoutObjectTree.ItemNodeClick += new Proteus.ObjectTree.ObjectTreeMouseItemClickEventHandler( this.gLayoutObjectTree_ItemNodeClick );
			// 
			// label32
			// 
			this.label32.BackColor = System.Drawing.Color.Transparent;
			this.label32.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label32.Location = new System.Drawing.Point( 463, 18 );
			this.label32.Name = "label32";
			this.label32.Size = new System.Drawing.Size( 157, 20 );
			this.label32.TabIndex = 62;
			this.label32.Text = "Selected Layout";
			this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// wizardPage3
			// 
			this.wizardPage3.Controls.Add( this.gStartCustomReportDesigner );
			this.wizardPage3.DescriptionText = "Lets the user launch the Proteus Report Designer.";
			this.wizardPage3.Name = "wizardPage3";
			this.wizardPage3.Size = new System.Drawing.Size( 784, 333 );
			this.wizardPage3.Tag = "Step {0} - Desing the custom report to use;custom";
			this.wizardPage3.Text = "Step {0} - Desing the custom report to use";
			// 
			// gStartCustomReportDesigner
			// 
			this.gStartCustomReportDesigner.Location = new System.Drawing.Point( 58, 34 );
			this.gStartCustomReportDesigner.Name = "gStartCustomReportDesigner";
			this.gStartCustomReportDesigner.Size = new System.Drawing.Size( 282, 23 );
			this.gStartCustomReportDesigner.TabIndex = 0;
			this.gStartCustomReportDesigner.Text = "Start Custom Report Designer";
			this.gStartCustomReportDesigner.Click += new System.EventHandler( this.gStartCustomReportDesigner_Click );
			// 
			// wizardPage4
			// 
			this.wizardPage4.Controls.Add( this.cTabularModePanel );
			this.wizardPage4.Controls.Add( this.cReportPDSLevel );
			this.wizardPage4.Controls.Add( this.cReportPDSName );
			this.wizardPage4.Controls.Add( this.label56 );
			this.wizardPage4.DescriptionText = "Choose from one of the loaded data sets in this configuration";
			this.wizardPage4.Name = "wizardPage4";
			this.wizardPage4.Size = new System.Drawing.Size( 784, 333 );
			this.wizardPage4.Tag = "Step {0} - Select which data to use for your report;tabular,pivot";
			this.wizardPage4.Text = "Step {0} - Select which data to use for your report";
			// 
			// cTabularModePanel
			// 
			this.cTabularModePanel.BackColor = System.Drawing.Color.Transparent;
			this.cTabularModePanel.Controls.Add( this.cLabelGanttExpandGroups );
			this.cTabularModePanel.Controls.Add( this.cGanttExpandGroups );
			this.cTabularModePanel.Controls.Add( this.cLabelGanttExpandSubLevels );
			this.cTabularModePanel.Controls.Add( this.cGanttExpandSubLevels );
			this.cTabularModePanel.Location = new System.Drawing.Point( 11, 83 );
			this.cTabularModePanel.Name = "cTabularModePanel";
			this.cTabularModePanel.Size = new System.Drawing.Size( 236, 74 );
			this.cTabularModePanel.TabIndex = 77;
			// 
			// cLabelGanttExpandGroups
			// 
			this.cLabelGanttExpandGroups.BackColor = System.Drawing.Color.Transparent;
			this.cLabelGanttExpandGroups.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cLabelGanttExpandGroups.Location = new System.Drawing.Point( 6, 30 );
			this.cLabelGanttExpandGroups.Name = "cLabelGanttExpandGroups";
			this.cLabelGanttExpandGroups.Size = new System.Drawing.Size( 141, 20 );
			this.cLabelGanttExpandGroups.TabIndex = 83;
			this.cLabelGanttExpandGroups.Text = "Expand All Groups:";
			this.cLabelGanttExpandGroups.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cGanttExpandGroups
			// 
			this.cGanttExpandGroups.AutoSize = true;
			this.cGanttExpandGroups.BackColor = System.Drawing.Color.Transparent;
			this.cGanttExpandGroups.Location = new System.Drawing.Point( 153, 34 );
			this.cGanttExpandGroups.Name = "cGanttExpandGroups";
			this.cGanttExpandGroups.Size = new System.Drawing.Size( 15, 14 );
			this.cGanttExpandGroups.TabIndex = 82;
			this.cGanttExpandGroups.Tag = "x";
			this.cGanttExpandGroups.UseVisualStyleBackColor = false;
			// 
			// cLabelGanttExpandSubLevels
			// 
			this.cLabelGanttExpandSubLevels.BackColor = System.Drawing.Color.Transparent;
			this.cLabelGanttExpandSubLevels.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cLabelGanttExpandSubLevels.Location = new System.Drawing.Point( 6, 7 );
			this.cLabelGanttExpandSubLevels.Name = "cLabelGanttExpandSubLevels";
			this.cLabelGanttExpandSubLevels.Size = new System.Drawing.Size( 141, 20 );
			this.cLabelGanttExpandSubLevels.TabIndex = 81;
			this.cLabelGanttExpandSubLevels.Text = "Expand all Sub Levels:";
			this.cLabelGanttExpandSubLevels.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cGanttExpandSubLevels
			// 
			this.cGanttExpandSubLevels.AutoSize = true;
			this.cGanttExpandSubLevels.BackColor = System.Drawing.Color.Transparent;
			this.cGanttExpandSubLevels.Location = new System.Drawing.Point( 153, 11 );
			this.cGanttExpandSubLevels.Name = "cGanttExpandSubLevels";
			this.cGanttExpandSubLevels.Size = new System.Drawing.Size( 15, 14 );
			this.cGanttExpandSubLevels.TabIndex = 79;
			this.cGanttExpandSubLevels.Tag = "x";
			this.cGanttExpandSubLevels.UseVisualStyleBackColor = false;
			// 
			// cReportPDSLevel
			// 
			this.cReportPDSLevel.Location = new System.Drawing.Point( 361, 45 );
			this.cReportPDSLevel.Name = "cReportPDSLevel";
			this.cReportPDSLevel.Size = new System.Drawing.Size( 18, 20 );
			this.cReportPDSLevel.TabIndex = 71;
			this.cReportPDSLevel.Tag = "x";
			this.cReportPDSLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cReportPDSLevel.Visible = false;
			// 
			// cReportPDSName
			// 
			this.cReportPDSName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cReportPDSName.Location = new System.Drawing.Point( 163, 45 );
			this.cReportPDSName.Name = "cReportPDSName";
			this.cReportPDSName.Size = new System.Drawing.Size( 159, 21 );
			this.cReportPDSName.TabIndex = 70;
			this.cReportPDSName.Tag = "x";
			this.cReportPDSName.SelectedIndexChanged += new System.EventHandler( this.cReportPDSName_SelectedIndexChanged );
			// 
			// label56
			// 
			this.label56.AutoSize = true;
			this.label56.BackColor = System.Drawing.Color.Transparent;
			this.label56.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label56.Location = new System.Drawing.Point( 75, 48 );
			this.label56.Name = "label56";
			this.label56.Size = new System.Drawing.Size( 82, 13 );
			this.label56.TabIndex = 69;
			this.label56.Text = "Data Source:";
			// 
			// wizardPage1
			// 
			this.wizardPage1.Controls.Add( this.cHistogramIncludeRadioGroup );
			this.wizardPage1.Controls.Add( this.label16 );
			this.wizardPage1.DescriptionText = "Choose what to include in the report";
			this.wizardPage1.Name = "wizardPage1";
			this.wizardPage1.Size = new System.Drawing.Size( 784, 333 );
			this.wizardPage1.Tag = "Step {0} - Select what to include in the report;histogram";
			this.wizardPage1.Text = "Step {0} - Select what to include in the report";
			// 
			// cHistogramIncludeRadioGroup
			// 
			this.cHistogramIncludeRadioGroup.Location = new System.Drawing.Point( 117, 17 );
			this.cHistogramIncludeRadioGroup.Name = "cHistogramIncludeRadioGroup";
			this.cHistogramIncludeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.cHistogramIncludeRadioGroup.Properties.Appearance.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cHistogramIncludeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
			this.cHistogramIncludeRadioGroup.Properties.Appearance.Options.UseFont = true;
			this.cHistogramIncludeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.cHistogramIncludeRadioGroup.Properties.Columns = 4;
			this.cHistogramIncludeRadioGroup.Properties.Items.AddRange( new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem("GraphOnly", "Graph Only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("GridOnly", "Grid Only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem("GraphAndGrid", "Graph and Grid")} );
			this.cHistogramIncludeRadioGroup.Size = new System.Drawing.Size( 475, 25 );
			this.cHistogramIncludeRadioGroup.TabIndex = 63;
			this.cHistogramIncludeRadioGroup.Tag = "x";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.BackColor = System.Drawing.Color.Transparent;
			this.label16.Font = new System.Drawing.Font( "Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label16.Location = new System.Drawing.Point( 34, 21 );
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size( 60, 16 );
			this.label16.TabIndex = 62;
			this.label16.Text = "Include:";
			// 
			// wizardPage5
			// 
			this.wizardPage5.Controls.Add( this.cWaterMarkType );
			this.wizardPage5.Controls.Add( this.label23 );
			this.wizardPage5.Controls.Add( this.label33 );
			this.wizardPage5.Controls.Add( this.cWaterMarkPanel );
			this.wizardPage5.Controls.Add( this.cReportTitle );
			this.wizardPage5.Controls.Add( this.button1 );
			this.wizardPage5.Controls.Add( this.button4 );
			this.wizardPage5.Controls.Add( this.textBox3 );
			this.wizardPage5.DescriptionText = " NOTE: If you leave this blank, then the Name of report (on next page) will be u" +
    "sed instead.";
			this.wizardPage5.Name = "wizardPage5";
			this.wizardPage5.Size = new System.Drawing.Size( 784, 333 );
			this.wizardPage5.Tag = "Step {0} - Choose report title;tabular,pivot,histogram,completion,custom";
			this.wizardPage5.Text = "Step {0} - Choose report title";
			// 
			// cWaterMarkType
			// 
			this.cWaterMarkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cWaterMarkType.Items.AddRange( new object[] {
            "<None>",
            "Proteus",
            "Confidential",
            "Draft",
            "For Internal Use Only",
            "<Custom>"} );
			this.cWaterMarkType.Location = new System.Drawing.Point( 167, 95 );
			this.cWaterMarkType.Name = "cWaterMarkType";
			this.cWaterMarkType.Size = new System.Drawing.Size( 421, 21 );
			this.cWaterMarkType.TabIndex = 69;
			this.cWaterMarkType.Tag = "x";
			this.cWaterMarkType.Visible = false;
			this.cWaterMarkType.SelectedIndexChanged += new System.EventHandler( this.cWaterMarkType_SelectedIndexChanged );
			// 
			// label23
			// 
			this.label23.BackColor = System.Drawing.Color.Transparent;
			this.label23.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label23.Location = new System.Drawing.Point( 65, 94 );
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size( 96, 20 );
			this.label23.TabIndex = 68;
			this.label23.Text = "Water Mark:";
			this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label23.Visible = false;
			// 
			// label33
			// 
			this.label33.BackColor = System.Drawing.Color.Transparent;
			this.label33.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label33.Location = new System.Drawing.Point( 65, 39 );
			this.label33.Name = "label33";
			this.label33.Size = new System.Drawing.Size( 96, 20 );
			this.label33.TabIndex = 66;
			this.label33.Text = "Report Title:";
			this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cWaterMarkPanel
			// 
			this.cWaterMarkPanel.BackColor = System.Drawing.Color.Transparent;
			this.cWaterMarkPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cWaterMarkPanel.Controls.Add( this.label35 );
			this.cWaterMarkPanel.Controls.Add( this.label36 );
			this.cWaterMarkPanel.Controls.Add( this.spinEdit1 );
			this.cWaterMarkPanel.Controls.Add( this.label34 );
			this.cWaterMarkPanel.Controls.Add( this.cWaterMarkText );
			this.cWaterMarkPanel.Location = new System.Drawing.Point( 167, 122 );
			this.cWaterMarkPanel.Name = "cWaterMarkPanel";
			this.cWaterMarkPanel.Size = new System.Drawing.Size( 421, 71 );
			this.cWaterMarkPanel.TabIndex = 67;
			this.cWaterMarkPanel.Visible = false;
			// 
			// label35
			// 
			this.label35.BackColor = System.Drawing.Color.Transparent;
			this.label35.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label35.Location = new System.Drawing.Point( 159, 38 );
			this.label35.Name = "label35";
			this.label35.Size = new System.Drawing.Size( 20, 20 );
			this.label35.TabIndex = 66;
			this.label35.Text = "%";
			this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label36
			// 
			this.label36.BackColor = System.Drawing.Color.Transparent;
			this.label36.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label36.Location = new System.Drawing.Point( 13, 37 );
			this.label36.Name = "label36";
			this.label36.Size = new System.Drawing.Size( 88, 20 );
			this.label36.TabIndex = 65;
			this.label36.Text = "Transparency:";
			this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// spinEdit1
			// 
			this.spinEdit1.EditValue = new decimal( new int[] {
            50,
            0,
            0,
            0} );
			this.spinEdit1.Location = new System.Drawing.Point( 107, 38 );
			this.spinEdit1.Name = "cWatermarkTransparency";
			this.spinEdit1.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
			this.spinEdit1.Properties.MaxValue = new decimal( new int[] {
            100,
            0,
            0,
            0} );
			this.spinEdit1.Size = new System.Drawing.Size( 51, 20 );
			this.spinEdit1.TabIndex = 64;
			this.spinEdit1.Tag = "x";
			// 
			// label34
			// 
			this.label34.BackColor = System.Drawing.Color.Transparent;
			this.label34.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label34.Location = new System.Drawing.Point( 13, 12 );
			this.label34.Name = "label34";
			this.label34.Size = new System.Drawing.Size( 88, 20 );
			this.label34.TabIndex = 60;
			this.label34.Text = "Text:";
			this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// cWaterMarkText
			// 
			this.cWaterMarkText.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cWaterMarkText.Location = new System.Drawing.Point( 107, 11 );
			this.cWaterMarkText.Multiline = true;
			this.cWaterMarkText.Name = "cWaterMarkText";
			this.cWaterMarkText.Size = new System.Drawing.Size( 291, 21 );
			this.cWaterMarkText.TabIndex = 36;
			this.cWaterMarkText.Tag = "x";
			// 
			// cReportTitle
			// 
			this.cReportTitle.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.cReportTitle.Location = new System.Drawing.Point( 167, 38 );
			this.cReportTitle.Multiline = true;
			this.cReportTitle.Name = "cReportTitle";
			this.cReportTitle.Size = new System.Drawing.Size( 421, 38 );
			this.cReportTitle.TabIndex = 65;
			this.cReportTitle.Tag = "x";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point( 46, 157 );
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size( 64, 24 );
			this.button1.TabIndex = 64;
			this.button1.Text = "button3";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			// 
			// button4
			// 
			this.button4.Location = new System.Drawing.Point( 46, 143 );
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size( 64, 24 );
			this.button4.TabIndex = 63;
			this.button4.Text = "button2";
			this.button4.UseVisualStyleBackColor = true;
			this.button4.Visible = false;
			// 
			// textBox3
			// 
			this.textBox3.Font = new System.Drawing.Font( "Arial Narrow", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.textBox3.Location = new System.Drawing.Point( 46, 122 );
			this.textBox3.Multiline = true;
			this.textBox3.Name = "textBox3";
			this.textBox3.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox3.Size = new System.Drawing.Size( 80, 32 );
			this.textBox3.TabIndex = 62;
			this.textBox3.Visible = false;
			// 
			// wizardPage2
			// 
			this.wizardPage2.Controls.Add( this.cComplRptPreviewBrowser );
			this.wizardPage2.Controls.Add( this.label61 );
			this.wizardPage2.Controls.Add( this.cCompletionReportBlankColActionEnum );
			this.wizardPage2.Controls.Add( this.cCompletionReportBlankColAction );
			this.wizardPage2.Controls.Add( this.label60 );
			this.wizardPage2.Controls.Add( this.cCompletionReportTimeUnitFormatString );
			this.wizardPage2.Controls.Add( this.cCompletionReportTimeUnit );
			this.wizardPage2.Controls.Add( this.label52 );
			this.wizardPage2.Controls.Add( this.cCompletionReportTitle );
			this.wizardPage2.Controls.Add( this.label51 );
			this.wizardPage2.DescriptionText = "Please define various properties for Completion report.";
			this.wizardPage2.Name = "wizardPage2";
			this.wizardPage2.Size = new System.Drawing.Size( 784, 333 );
			this.wizardPage2.Tag = "Step {0} - Miscellaneous Report settings;completion";
			this.wizardPage2.Text = "";
			// 
			// label61
			// 
			this.label61.BackColor = System.Drawing.Color.Transparent;
			this.label61.Font = new System.Drawing.Font( "Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label61.Location = new System.Drawing.Point( 445, 51 );
			this.label61.Name = "label61";
			this.label61.Size = new System.Drawing.Size( 185, 13 );
			this.label61.TabIndex = 72;
			this.label61.Text = "Info for selected Report:";
			this.label61.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cCompletionReportBlankColActionEnum
			// 
			this.cCompletionReportBlankColActionEnum.Location = new System.Drawing.Point( 407, 149 );
			this.cCompletionReportBlankColActionEnum.Name = "cCompletionReportBlankColActionEnum";
			this.cCompletionReportBlankColActionEnum.Size = new System.Drawing.Size( 14, 20 );
			this.cCompletionReportBlankColActionEnum.TabIndex = 70;
			this.cCompletionReportBlankColActionEnum.Tag = "x";
			this.cCompletionReportBlankColActionEnum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cCompletionReportBlankColActionEnum.Visible = false;
			// 
			// cCompletionReportBlankColAction
			// 
			this.cCompletionReportBlankColAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cCompletionReportBlankColAction.Items.AddRange( new object[] {
            "No action (show all blank columns)",
            "TRIM before and after",
            "HIDE ALL blank columns"} );
			this.cCompletionReportBlankColAction.Location = new System.Drawing.Point( 242, 149 );
			this.cCompletionReportBlankColAction.Name = "cCompletionReportBlankColAction";
			this.cCompletionReportBlankColAction.Size = new System.Drawing.Size( 159, 21 );
			this.cCompletionReportBlankColAction.TabIndex = 69;
			this.cCompletionReportBlankColAction.Tag = "x";
			// 
			// label60
			// 
			this.label60.AutoSize = true;
			this.label60.BackColor = System.Drawing.Color.Transparent;
			this.label60.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label60.Location = new System.Drawing.Point( 86, 152 );
			this.label60.Name = "label60";
			this.label60.Size = new System.Drawing.Size( 150, 13 );
			this.label60.TabIndex = 68;
			this.label60.Text = "Action on blank columns:";
			// 
			// cCompletionReportTimeUnitFormatString
			// 
			this.cCompletionReportTimeUnitFormatString.Location = new System.Drawing.Point( 407, 107 );
			this.cCompletionReportTimeUnitFormatString.Name = "cCompletionReportTimeUnitFormatString";
			this.cCompletionReportTimeUnitFormatString.Size = new System.Drawing.Size( 14, 20 );
			this.cCompletionReportTimeUnitFormatString.TabIndex = 67;
			this.cCompletionReportTimeUnitFormatString.Tag = "x";
			this.cCompletionReportTimeUnitFormatString.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.cCompletionReportTimeUnitFormatString.Visible = false;
			// 
			// cCompletionReportTimeUnit
			// 
			this.cCompletionReportTimeUnit.Location = new System.Drawing.Point( 242, 106 );
			this.cCompletionReportTimeUnit.Name = "cCompletionReportTimeUnit";
			this.cCompletionReportTimeUnit.Size = new System.Drawing.Size( 159, 20 );
			this.cCompletionReportTimeUnit.TabIndex = 66;
			this.cCompletionReportTimeUnit.Tag = "x";
			this.cCompletionReportTimeUnit.SelectedIndexChanged += new System.EventHandler( this.cCompletionReportTimeUnit_SelectedIndexChanged );
			// 
			// label52
			// 
			this.label52.AutoSize = true;
			this.label52.BackColor = System.Drawing.Color.Transparent;
			this.label52.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label52.Location = new System.Drawing.Point( 102, 109 );
			this.label52.Name = "label52";
			this.label52.Size = new System.Drawing.Size( 134, 13 );
			this.label52.TabIndex = 65;
			this.label52.Text = "Show in this TimeUnit:";
			// 
			// cCompletionReportTitle
			// 
			this.cCompletionReportTitle.Location = new System.Drawing.Point( 242, 64 );
			this.cCompletionReportTitle.Name = "cCompletionReportTitle";
			this.cCompletionReportTitle.Size = new System.Drawing.Size( 159, 20 );
			this.cCompletionReportTitle.TabIndex = 64;
			this.cCompletionReportTitle.Tag = "x";
			// 
			// label51
			// 
			this.label51.AutoSize = true;
			this.label51.BackColor = System.Drawing.Color.Transparent;
			this.label51.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.label51.Location = new System.Drawing.Point( 60, 67 );
			this.label51.Name = "label51";
			this.label51.Size = new System.Drawing.Size( 176, 13 );
			this.label51.TabIndex = 63;
			this.label51.Text = "Select which report to create:";
			// 
			// imageListRptTypes
			// 
			this.imageListRptTypes.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "imageListRptTypes.ImageStream" ) ) );
			this.imageListRptTypes.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListRptTypes.Images.SetKeyName( 0, "ProteusGantt.jpg" );
			this.imageListRptTypes.Images.SetKeyName( 1, "Histogram.jpg" );
			this.imageListRptTypes.Images.SetKeyName( 2, "Proteus-Alciato.gif" );
			// 
			// ReportWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 784, 446 );
			this.Controls.Add( this.cWizardControl );
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.Name = "ReportWizard";
			this.Text = "ReportWizard";
			( (System.ComponentModel.ISupportInitialize)( this.cWizardControl ) ).EndInit();
			this.cWizardControl.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.cReportTypeWizardPicture ) ).EndInit();
			this.cWelcomeWizardPage.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox5 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cReportType.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox4 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox3 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox2 ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.pictureBox1 ) ).EndInit();
			this.cWizardPage2.ResumeLayout( false );
			this.cWizardPage2.PerformLayout();
			this.cPivotModePanel.ResumeLayout( false );
			this.cPivotModePanel.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cPreviewColumns.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cPreviewRows.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cOutputTo.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cTabOutputTo ) ).EndInit();
			this.cTabOutputTo.ResumeLayout( false );
			this.xtraTabPage4.ResumeLayout( false );
			this.xtraTabPage4.PerformLayout();
			this.xtraTabPage1.ResumeLayout( false );
			this.xtraTabPage2.ResumeLayout( false );
			this.xtraTabPage2.PerformLayout();
			this.xtraTabPage3.ResumeLayout( false );
			this.xtraTabPage3.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cBtnBrowseFolder.Properties ) ).EndInit();
			this.cWizardPage3.ResumeLayout( false );
			this.cWizardPage3.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cUseActiveFilterCheckEdit.Properties ) ).EndInit();
			this.cCompletionWizardPage.ResumeLayout( false );
			this.cCompletionWizardPage.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cDisableReportHeaderFooterCheckEdit.Properties ) ).EndInit();
			this.cWizardPage6.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.cTimeRangeType.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cTabTimeRangeType ) ).EndInit();
			this.cTabTimeRangeType.ResumeLayout( false );
			this.xtraTabPage6.ResumeLayout( false );
			this.xtraTabPage6.PerformLayout();
			this.xtraTabPage5.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.cRangeEndDate.Properties.CalendarTimeProperties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeEndDate.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeStartDate.Properties.CalendarTimeProperties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cRangeStartDate.Properties ) ).EndInit();
			this.cWizardPage4.ResumeLayout( false );
			this.cWizardPage4.PerformLayout();
			this.wizardPage3.ResumeLayout( false );
			this.wizardPage4.ResumeLayout( false );
			this.wizardPage4.PerformLayout();
			this.cTabularModePanel.ResumeLayout( false );
			this.cTabularModePanel.PerformLayout();
			this.wizardPage1.ResumeLayout( false );
			this.wizardPage1.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cHistogramIncludeRadioGroup.Properties ) ).EndInit();
			this.wizardPage5.ResumeLayout( false );
			this.wizardPage5.PerformLayout();
			this.cWaterMarkPanel.ResumeLayout( false );
			this.cWaterMarkPanel.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.spinEdit1.Properties ) ).EndInit();
			this.wizardPage2.ResumeLayout( false );
			this.wizardPage2.PerformLayout();
			( (System.ComponentModel.ISupportInitialize)( this.cCompletionReportTimeUnit.Properties ) ).EndInit();
			( (System.ComponentModel.ISupportInitialize)( this.cCompletionReportTitle.Properties ) ).EndInit();
			this.ResumeLayout( false );

		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraWizard.WizardControl cWizardControl;
		private DevExpress.XtraWizard.WelcomeWizardPage cWelcomeWizardPage;
		private DevExpress.XtraWizard.WizardPage cWizardPage2;
		private DevExpress.XtraWizard.WizardPage cWizardPage3;
		private DevExpress.XtraWizard.CompletionWizardPage cCompletionWizardPage;
		private System.Windows.Forms.ImageList imageListRptTypes;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox4;
		private DevExpress.XtraEditors.RadioGroup cReportType;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label21;
		private DevExpress.XtraTab.XtraTabControl cTabOutputTo;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
		internal System.Windows.Forms.ComboBox cOrientation;
		internal System.Windows.Forms.Label label6;
		internal System.Windows.Forms.ComboBox cPaperKind;
		internal System.Windows.Forms.Label label5;
		internal System.Windows.Forms.ComboBox cSourceTray;
		internal System.Windows.Forms.Label label11;
		internal System.Windows.Forms.ComboBox cPrinterName;
		internal System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label22;
		internal System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox cOutputToFilePath;
		private System.Windows.Forms.ImageList imgListTabPages;
		private System.Windows.Forms.TextBox cMailRecipientList;
		internal System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox cMailSubject;
		internal System.Windows.Forms.Label label24;
		internal System.Windows.Forms.Label label26;
		private System.Windows.Forms.TextBox cOutputToFileName;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.Label label28;
		internal System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label cLabelPatternLiveExample;
		private System.Windows.Forms.Label label30;
		internal System.Windows.Forms.Label label2;
		private DevExpress.XtraWizard.WizardPage cWizardPage6;
		private ObjectTree gFilterObjectTree;
		private DevExpress.XtraWizard.WizardPage cWizardPage4;
		private System.Windows.Forms.Button cBtnPreview;
		private ObjectTree gLayoutObjectTree;
		internal System.Windows.Forms.Label label32;
		private DevExpress.XtraTab.XtraTabControl cTabTimeRangeType;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage6;
		internal System.Windows.Forms.Label label1;
		internal System.Windows.Forms.Label label9;
		internal System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox cWindowEndOffset;
		internal System.Windows.Forms.ComboBox cWindowEndUnitPicker;
		internal System.Windows.Forms.Label label17;
		internal System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox cWindowStartOffset;
		internal System.Windows.Forms.ComboBox cWindowStartUnitPicker;
		internal System.Windows.Forms.Label label13;
		private DevExpress.XtraEditors.DateEdit cRangeEndDate;
		private DevExpress.XtraEditors.DateEdit cRangeStartDate;
		private ButtonEdit cBtnBrowseFolder;
		internal System.Windows.Forms.Label label10;
		internal System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label cLabelFilterInfo;
		private System.Windows.Forms.Label cLabelLayoutInfo;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private RadioGroup cOutputTo;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label18;
		internal System.Windows.Forms.ComboBox cOutputType;
		private RadioGroup cTimeRangeType;
		private System.Windows.Forms.Button cBtnRunReport;
		private System.Windows.Forms.TextBox cMailBody;
		internal System.Windows.Forms.Label label43;
		private System.Windows.Forms.TextBox cOutputToFilePattern;
		internal System.Windows.Forms.ComboBox cPatternPicker;
		private System.Windows.Forms.TextBox cWindowStartTNUnit;
		private System.Windows.Forms.TextBox cWindowEndTNUnit;
		private System.Windows.Forms.Label cLabelWindowStartDate;
		private System.Windows.Forms.Label cLabelWindowEndDate;
		internal System.Windows.Forms.Label label46;
		private System.Windows.Forms.TextBox cReportObjectDescription;
		internal System.Windows.Forms.Label label45;
		private System.Windows.Forms.TextBox cReportObjectName;
		private DevExpress.XtraWizard.WizardPage wizardPage2;
		internal DevExpress.XtraEditors.ComboBoxEdit cCompletionReportTitle;
		private System.Windows.Forms.Label label51;
		internal DevExpress.XtraEditors.ComboBoxEdit cCompletionReportTimeUnit;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.TextBox cCompletionReportTimeUnitFormatString;
		private System.Windows.Forms.TextBox cFilterRef;
		private System.Windows.Forms.TextBox cFilterName;
		private DevExpress.Utils.ToolTipController toolTipController1;
		internal System.Windows.Forms.Label label53;
		private System.Windows.Forms.TextBox cLayoutRef;
		internal System.Windows.Forms.Label label54;
		private System.Windows.Forms.TextBox cLayoutName;
		private System.Windows.Forms.PictureBox pictureBox5;
		private DevExpress.XtraWizard.WizardPage wizardPage3;
		private DevExpress.XtraWizard.WizardPage wizardPage4;
		private System.Windows.Forms.TextBox cReportPDSLevel;
		internal System.Windows.Forms.ComboBox cReportPDSName;
		private System.Windows.Forms.Label label56;
		private System.Windows.Forms.CheckBox cScaleToPageWidth;
		private System.Windows.Forms.Label label57;
		private System.Windows.Forms.Label label59;
		private SpinEdit cPreviewColumns;
		private System.Windows.Forms.Label label58;
		private SpinEdit cPreviewRows;
		private System.Windows.Forms.Panel cPivotModePanel;
		private System.Windows.Forms.CheckBox cPivotShowChart;
		private System.Windows.Forms.Label label50;
		internal System.Windows.Forms.ComboBox cCompletionReportBlankColAction;
		private System.Windows.Forms.Label label60;
		private System.Windows.Forms.TextBox cCompletionReportBlankColActionEnum;
		internal System.Windows.Forms.Label label61;
		private InfoWebBrowser cComplRptPreviewBrowser;
		private System.Windows.Forms.PictureBox cReportTypeWizardPicture;
		private System.Windows.Forms.Panel cTabularModePanel;
		internal System.Windows.Forms.Label cLabelGanttExpandSubLevels;
		private System.Windows.Forms.CheckBox cGanttExpandSubLevels;
		private Button cBtnClearFilter;
		private DevExpress.XtraWizard.WizardPage wizardPage1;
		private RadioGroup cHistogramIncludeRadioGroup;
		private System.Windows.Forms.Label label16;
		private SimpleButton gStartCustomReportDesigner;
		private DevExpress.XtraWizard.WizardPage wizardPage5;
		internal System.Windows.Forms.ComboBox cWaterMarkType;
		internal System.Windows.Forms.Label label23;
		internal System.Windows.Forms.Label label33;
		private System.Windows.Forms.Panel cWaterMarkPanel;
		internal System.Windows.Forms.Label label35;
		internal System.Windows.Forms.Label label36;
		private SpinEdit spinEdit1;
		internal System.Windows.Forms.Label label34;
		private System.Windows.Forms.TextBox cWaterMarkText;
		private TextBox cReportTitle;
		private Button button1;
		private Button button4;
		private TextBox textBox3;
        private CheckEdit cUseActiveFilterCheckEdit;
        internal System.Windows.Forms.Label cLabelGanttExpandGroups;
        private System.Windows.Forms.CheckBox cGanttExpandGroups;
        private DevExpress.XtraEditors.SimpleButton cSetReportHeaderAndFooter;
        private DevExpress.XtraEditors.SimpleButton cSetReportPageSetup;
        private DevExpress.XtraEditors.CheckEdit cDisableReportHeaderFooterCheckEdit;
    }
}
