using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraGrid.Views.Grid;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSGridColumnEditorBuilder : DevExpress.XtraEditors.XtraForm
    {

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Sparkline.LineSparklineView lineSparklineView1 = new DevExpress.Sparkline.LineSparklineView();
            this.cWizardControl = new DevExpress.XtraWizard.WizardControl();
            this.cWelcomePage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pictureEdit3 = new DevExpress.XtraEditors.PictureEdit();
            this.pictureEdit2 = new DevExpress.XtraEditors.PictureEdit();
            this.toggleSwitch1 = new DevExpress.XtraEditors.ToggleSwitch();
            this.ratingControl1 = new DevExpress.XtraEditors.RatingControl();
            this.cSparklineEdit = new DevExpress.XtraEditors.SparklineEdit();
            this.colorEdit1 = new DevExpress.XtraEditors.ColorEdit();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.imageEdit1 = new DevExpress.XtraEditors.ImageEdit();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.trackBarControl1 = new DevExpress.XtraEditors.TrackBarControl();
            this.hyperLinkEdit1 = new DevExpress.XtraEditors.HyperLinkEdit();
            this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            this.memoExEdit1 = new DevExpress.XtraEditors.MemoExEdit();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.imageComboBoxEdit1 = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.checkedComboBoxEdit1 = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cLookupEditWelcomeDemo = new DevExpress.XtraEditors.LookUpEdit();
            this.cControlType = new DevExpress.XtraEditors.RadioGroup();
            this.cFinishPage = new DevExpress.XtraWizard.CompletionWizardPage();
            this.cPage_DataSource = new DevExpress.XtraWizard.WizardPage();
            this.labelControl32 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cGridPreviewData = new DevExpress.XtraGrid.GridControl();
            this.cGridViewColumnWidths = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cDataSource = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_MemoExEdit = new DevExpress.XtraWizard.WizardPage();
            this.labelControl36 = new DevExpress.XtraEditors.LabelControl();
            this.cMemoExFontName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl35 = new DevExpress.XtraEditors.LabelControl();
            this.cMemoExFontSize = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cMemoExPopupHeight = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cMemoExPopupWidth = new DevExpress.XtraEditors.TextEdit();
            this.cPage_LookupEdit = new DevExpress.XtraWizard.WizardPage();
            this.cTreeLookupEdit_AutoExpand = new DevExpress.XtraEditors.TextEdit();
            this.labelControl80 = new DevExpress.XtraEditors.LabelControl();
            this.cTreeLookupEdit_FindPanel = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl79 = new DevExpress.XtraEditors.LabelControl();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.labelControl77 = new DevExpress.XtraEditors.LabelControl();
            this.cTreeLookupEdit_AutoFilter = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl78 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl76 = new DevExpress.XtraEditors.LabelControl();
            this.cTreeLookupEdit_ImageIndexField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl75 = new DevExpress.XtraEditors.LabelControl();
            this.cTreeLookupEdit_ParentField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl74 = new DevExpress.XtraEditors.LabelControl();
            this.cTreeLookupEdit_KeyField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl33 = new DevExpress.XtraEditors.LabelControl();
            this.cLookupEditPopupHeight = new DevExpress.XtraEditors.TextEdit();
            this.labelControl34 = new DevExpress.XtraEditors.LabelControl();
            this.cLookupEditPopupWidth = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.cValueField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cDisplayField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cColumnCaptions = new DevExpress.XtraEditors.TextEdit();
            this.cColumnWidths = new DevExpress.XtraEditors.ButtonEdit();
            this.cPage_CheckBox = new DevExpress.XtraWizard.WizardPage();
            this.cCheckEditPreview = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.cValueGrayed = new DevExpress.XtraEditors.TextEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.cValueUnChecked = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.cValueChecked = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.cCheckBoxStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_Hyperlink = new DevExpress.XtraWizard.WizardPage();
            this.labelControl38 = new DevExpress.XtraEditors.LabelControl();
            this.cHyperlinkToolTip = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.cHyperlinkGlyphText = new DevExpress.XtraEditors.TextEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.cHyperlinkCaption = new DevExpress.XtraEditors.TextEdit();
            this.cHyperlinkButtonStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_ButtonEdit = new DevExpress.XtraWizard.WizardPage();
            this.labelControl66 = new DevExpress.XtraEditors.LabelControl();
            this.cButtonEditExpression = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl37 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.cButtonEditGlyphText = new DevExpress.XtraEditors.TextEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.cButtonEditButtonStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cButtonEditType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cButtonEditToolTip = new DevExpress.XtraEditors.MemoEdit();
            this.cPage_TextEdit = new DevExpress.XtraWizard.WizardPage();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.cTextEditPasswordChar = new DevExpress.XtraEditors.TextEdit();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.cTextEditMask = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cTextEditAlign = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_SpinEdit = new DevExpress.XtraWizard.WizardPage();
            this.labelControl24 = new DevExpress.XtraEditors.LabelControl();
            this.cSpinEditDecimal = new DevExpress.XtraEditors.CheckEdit();
            this.cSpinEditStepInterval = new DevExpress.XtraEditors.SpinEdit();
            this.cSpinEditMaxValue = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl22 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl23 = new DevExpress.XtraEditors.LabelControl();
            this.cSpinEditMinValue = new DevExpress.XtraEditors.SpinEdit();
            this.cPage_TrackBar = new DevExpress.XtraWizard.WizardPage();
            this.cTrackBarLargeChange = new DevExpress.XtraEditors.SpinEdit();
            this.cTrackBarMaxValue = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl26 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.cTrackBarMinValue = new DevExpress.XtraEditors.SpinEdit();
            this.cPage_ProgressBar = new DevExpress.XtraWizard.WizardPage();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.cProgressBarStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl30 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl29 = new DevExpress.XtraEditors.LabelControl();
            this.cProgressBarEndColor = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.cProgressBarStartColor = new DevExpress.XtraEditors.ColorEdit();
            this.cProgressBarType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_ImageComboBox = new DevExpress.XtraWizard.WizardPage();
            this.labelControl39 = new DevExpress.XtraEditors.LabelControl();
            this.cImageDropdownGrid = new DevExpress.XtraGrid.GridControl();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colImageIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cRepositoryItemImageComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cPage_TreeList = new DevExpress.XtraWizard.WizardPage();
            this.labelControl73 = new DevExpress.XtraEditors.LabelControl();
            this.cStyleEvenRows = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl72 = new DevExpress.XtraEditors.LabelControl();
            this.cShowAutoFilter = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl71 = new DevExpress.XtraEditors.LabelControl();
            this.cShowSearchBox = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl70 = new DevExpress.XtraEditors.LabelControl();
            this.cDisableAddRootButton = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl59 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl58 = new DevExpress.XtraEditors.LabelControl();
            this.cCanDropExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl57 = new DevExpress.XtraEditors.LabelControl();
            this.cCanDragExpression = new DevExpress.XtraEditors.MemoExEdit();
            this.labelControl56 = new DevExpress.XtraEditors.LabelControl();
            this.cRolesThatCanDragNodes = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.cReturnField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cImageIndexField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl46 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl40 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl41 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl42 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl43 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl44 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl45 = new DevExpress.XtraEditors.LabelControl();
            this.cKeyField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cParentField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cExpandLevel = new DevExpress.XtraEditors.SpinEdit();
            this.cExpandButtons = new DevExpress.XtraEditors.SpinEdit();
            this.cRolesThatCanEditTree = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.cHeaderText = new DevExpress.XtraEditors.MemoExEdit();
            this.cPage_CheckedComboEdit = new DevExpress.XtraWizard.WizardPage();
            this.labelControl47 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl48 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl49 = new DevExpress.XtraEditors.LabelControl();
            this.cCheckedComboPopupHeight = new DevExpress.XtraEditors.TextEdit();
            this.labelControl50 = new DevExpress.XtraEditors.LabelControl();
            this.cCheckedComboPopupWidth = new DevExpress.XtraEditors.TextEdit();
            this.cPage_Browser = new DevExpress.XtraWizard.WizardPage();
            this.cGroupBoxBrowserValidation = new DevExpress.XtraEditors.GroupControl();
            this.labelControl53 = new DevExpress.XtraEditors.LabelControl();
            this.cBrowserValidation_Password = new DevExpress.XtraEditors.TextEdit();
            this.labelControl51 = new DevExpress.XtraEditors.LabelControl();
            this.cBrowserValidation_UserName = new DevExpress.XtraEditors.TextEdit();
            this.cBrowser = new DevExpress.XtraEditors.LabelControl();
            this.cBrowserValidation_App = new DevExpress.XtraEditors.TextEdit();
            this.labelControl52 = new DevExpress.XtraEditors.LabelControl();
            this.cBrowser_NavigateMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_PictureEdit = new DevExpress.XtraWizard.WizardPage();
            this.labelControl60 = new DevExpress.XtraEditors.LabelControl();
            this.cPicture_BorderStyle = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.cPicture_Image = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_Button = new DevExpress.XtraWizard.WizardPage();
            this.labelControl62 = new DevExpress.XtraEditors.LabelControl();
            this.cButton_EnabledExpression = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl61 = new DevExpress.XtraEditors.LabelControl();
            this.cButton_Expression = new DevExpress.XtraEditors.MemoEdit();
            this.cPage_TextProcessor = new DevExpress.XtraWizard.WizardPage();
            this.labelControl65 = new DevExpress.XtraEditors.LabelControl();
            this.cTextProcessor_InitialDocumentExpression = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl63 = new DevExpress.XtraEditors.LabelControl();
            this.cTextProcessor_ShowRibbonExpression = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl64 = new DevExpress.XtraEditors.LabelControl();
            this.cTextProcessor_AllowEditExpression = new DevExpress.XtraEditors.MemoEdit();
            this.cPage_RtfViewer = new DevExpress.XtraWizard.WizardPage();
            this.labelControl67 = new DevExpress.XtraEditors.LabelControl();
            this.cRtfViewer_ImageHtmlTemplate = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl68 = new DevExpress.XtraEditors.LabelControl();
            this.cRtfViewer_RecordHtmlTemplate = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl69 = new DevExpress.XtraEditors.LabelControl();
            this.cRtfViewer_ImageFolder = new DevExpress.XtraEditors.MemoEdit();
            this.cPage_RichTextEdit = new DevExpress.XtraWizard.WizardPage();
            this.cRichEdit_DefaultText = new DevExpress.XtraRichEdit.RichEditControl();
            this.cPage_Sparkline = new DevExpress.XtraWizard.WizardPage();
            this.cSparklineBarDistance = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl89 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl88 = new DevExpress.XtraEditors.LabelControl();
            this.cSparklineColorNegative = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl87 = new DevExpress.XtraEditors.LabelControl();
            this.cSparklineColorMax = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl86 = new DevExpress.XtraEditors.LabelControl();
            this.cSparklineColorMin = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl85 = new DevExpress.XtraEditors.LabelControl();
            this.cSparklineColorEnd = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl84 = new DevExpress.XtraEditors.LabelControl();
            this.cSparklineColorStart = new DevExpress.XtraEditors.ColorEdit();
            this.cSparklineOpacity = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl83 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl81 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl82 = new DevExpress.XtraEditors.LabelControl();
            this.cSparklineColor = new DevExpress.XtraEditors.ColorEdit();
            this.cSparklineType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cPage_CustomEditor = new DevExpress.XtraWizard.WizardPage();
            this.labelControl91 = new DevExpress.XtraEditors.LabelControl();
            this.cCustomEditorParameters = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl90 = new DevExpress.XtraEditors.LabelControl();
            this.cCustomEditorType = new DevExpress.XtraEditors.TextEdit();
            this.cPage_ToggleSwitch = new DevExpress.XtraWizard.WizardPage();
            this.labelControl94 = new DevExpress.XtraEditors.LabelControl();
            this.cToggleTextOff = new DevExpress.XtraEditors.TextEdit();
            this.labelControl95 = new DevExpress.XtraEditors.LabelControl();
            this.cToggleTextOn = new DevExpress.XtraEditors.TextEdit();
            this.labelControl92 = new DevExpress.XtraEditors.LabelControl();
            this.cToggleValueOff = new DevExpress.XtraEditors.TextEdit();
            this.labelControl93 = new DevExpress.XtraEditors.LabelControl();
            this.cToggleValueOn = new DevExpress.XtraEditors.TextEdit();
            this.cPage_RatingControl = new DevExpress.XtraWizard.WizardPage();
            this.labelControl96 = new DevExpress.XtraEditors.LabelControl();
            this.cRatingPrecisionType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cRatingValueInterval = new DevExpress.XtraEditors.SpinEdit();
            this.cRatingFirstValue = new DevExpress.XtraEditors.SpinEdit();
            this.label99 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl97 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl98 = new DevExpress.XtraEditors.LabelControl();
            this.cRatingItemCount = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cWizardControl)).BeginInit();
            this.cWizardControl.SuspendLayout();
            this.cWelcomePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toggleSwitch1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ratingControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoExEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedComboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLookupEditWelcomeDemo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cControlType.Properties)).BeginInit();
            this.cPage_DataSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGridPreviewData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridViewColumnWidths)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDataSource.Properties)).BeginInit();
            this.cPage_MemoExEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cMemoExFontName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMemoExFontSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMemoExPopupHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cMemoExPopupWidth.Properties)).BeginInit();
            this.cPage_LookupEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTreeLookupEdit_AutoExpand.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTreeLookupEdit_FindPanel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTreeLookupEdit_AutoFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTreeLookupEdit_ImageIndexField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTreeLookupEdit_ParentField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTreeLookupEdit_KeyField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLookupEditPopupHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cLookupEditPopupWidth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValueField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDisplayField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cColumnCaptions.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cColumnWidths.Properties)).BeginInit();
            this.cPage_CheckBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cCheckEditPreview.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValueGrayed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValueUnChecked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cValueChecked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCheckBoxStyle.Properties)).BeginInit();
            this.cPage_Hyperlink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cHyperlinkToolTip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cHyperlinkGlyphText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cHyperlinkCaption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cHyperlinkButtonStyle.Properties)).BeginInit();
            this.cPage_ButtonEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cButtonEditExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cButtonEditGlyphText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cButtonEditButtonStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cButtonEditType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cButtonEditToolTip.Properties)).BeginInit();
            this.cPage_TextEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTextEditPasswordChar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTextEditMask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTextEditAlign.Properties)).BeginInit();
            this.cPage_SpinEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSpinEditDecimal.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSpinEditStepInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSpinEditMaxValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSpinEditMinValue.Properties)).BeginInit();
            this.cPage_TrackBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTrackBarLargeChange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTrackBarMaxValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTrackBarMinValue.Properties)).BeginInit();
            this.cPage_ProgressBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cProgressBarStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cProgressBarEndColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cProgressBarStartColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cProgressBarType.Properties)).BeginInit();
            this.cPage_ImageComboBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cImageDropdownGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRepositoryItemImageComboBox)).BeginInit();
            this.cPage_TreeList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cStyleEvenRows.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowAutoFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cShowSearchBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cDisableAddRootButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCanDropExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCanDragExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRolesThatCanDragNodes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cReturnField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cImageIndexField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cKeyField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cParentField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cExpandLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cExpandButtons.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRolesThatCanEditTree.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cHeaderText.Properties)).BeginInit();
            this.cPage_CheckedComboEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCheckedComboPopupHeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCheckedComboPopupWidth.Properties)).BeginInit();
            this.cPage_Browser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cGroupBoxBrowserValidation)).BeginInit();
            this.cGroupBoxBrowserValidation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cBrowserValidation_Password.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBrowserValidation_UserName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBrowserValidation_App.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cBrowser_NavigateMode.Properties)).BeginInit();
            this.cPage_PictureEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cPicture_BorderStyle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPicture_Image.Properties)).BeginInit();
            this.cPage_Button.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cButton_EnabledExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cButton_Expression.Properties)).BeginInit();
            this.cPage_TextProcessor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cTextProcessor_InitialDocumentExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTextProcessor_ShowRibbonExpression.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTextProcessor_AllowEditExpression.Properties)).BeginInit();
            this.cPage_RtfViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cRtfViewer_ImageHtmlTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRtfViewer_RecordHtmlTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRtfViewer_ImageFolder.Properties)).BeginInit();
            this.cPage_RichTextEdit.SuspendLayout();
            this.cPage_Sparkline.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineBarDistance.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineColorNegative.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineColorMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineColorMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineColorEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineColorStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineOpacity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineColor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cSparklineType.Properties)).BeginInit();
            this.cPage_CustomEditor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cCustomEditorParameters.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cCustomEditorType.Properties)).BeginInit();
            this.cPage_ToggleSwitch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cToggleTextOff.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cToggleTextOn.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cToggleValueOff.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cToggleValueOn.Properties)).BeginInit();
            this.cPage_RatingControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cRatingPrecisionType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRatingValueInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRatingFirstValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cRatingItemCount.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cWizardControl
            // 
            this.cWizardControl.Controls.Add(this.cWelcomePage);
            this.cWizardControl.Controls.Add(this.cFinishPage);
            this.cWizardControl.Controls.Add(this.cPage_DataSource);
            this.cWizardControl.Controls.Add(this.cPage_MemoExEdit);
            this.cWizardControl.Controls.Add(this.cPage_LookupEdit);
            this.cWizardControl.Controls.Add(this.cPage_CheckBox);
            this.cWizardControl.Controls.Add(this.cPage_Hyperlink);
            this.cWizardControl.Controls.Add(this.cPage_ButtonEdit);
            this.cWizardControl.Controls.Add(this.cPage_TextEdit);
            this.cWizardControl.Controls.Add(this.cPage_SpinEdit);
            this.cWizardControl.Controls.Add(this.cPage_TrackBar);
            this.cWizardControl.Controls.Add(this.cPage_ProgressBar);
            this.cWizardControl.Controls.Add(this.cPage_ImageComboBox);
            this.cWizardControl.Controls.Add(this.cPage_TreeList);
            this.cWizardControl.Controls.Add(this.cPage_CheckedComboEdit);
            this.cWizardControl.Controls.Add(this.cPage_Browser);
            this.cWizardControl.Controls.Add(this.cPage_PictureEdit);
            this.cWizardControl.Controls.Add(this.cPage_Button);
            this.cWizardControl.Controls.Add(this.cPage_TextProcessor);
            this.cWizardControl.Controls.Add(this.cPage_RtfViewer);
            this.cWizardControl.Controls.Add(this.cPage_RichTextEdit);
            this.cWizardControl.Controls.Add(this.cPage_Sparkline);
            this.cWizardControl.Controls.Add(this.cPage_CustomEditor);
            this.cWizardControl.Controls.Add(this.cPage_ToggleSwitch);
            this.cWizardControl.Controls.Add(this.cPage_RatingControl);
            this.cWizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cWizardControl.Location = new System.Drawing.Point(0, 0);
            this.cWizardControl.Name = "cWizardControl";
            this.cWizardControl.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.cWelcomePage,
            this.cPage_DataSource,
            this.cPage_LookupEdit,
            this.cPage_MemoExEdit,
            this.cPage_ToggleSwitch,
            this.cPage_RatingControl,
            this.cPage_CheckBox,
            this.cPage_Hyperlink,
            this.cPage_ButtonEdit,
            this.cPage_TextEdit,
            this.cPage_SpinEdit,
            this.cPage_TrackBar,
            this.cPage_Sparkline,
            this.cPage_CustomEditor,
            this.cPage_ProgressBar,
            this.cPage_ImageComboBox,
            this.cPage_TreeList,
            this.cPage_CheckedComboEdit,
            this.cPage_Browser,
            this.cPage_RichTextEdit,
            this.cPage_RtfViewer,
            this.cPage_TextProcessor,
            this.cPage_Button,
            this.cPage_PictureEdit,
            this.cFinishPage});
            this.cWizardControl.Size = new System.Drawing.Size(613, 745);
            // 
            // cWelcomePage
            // 
            this.cWelcomePage.Controls.Add(this.pictureEdit3);
            this.cWelcomePage.Controls.Add(this.pictureEdit2);
            this.cWelcomePage.Controls.Add(this.toggleSwitch1);
            this.cWelcomePage.Controls.Add(this.ratingControl1);
            this.cWelcomePage.Controls.Add(this.cSparklineEdit);
            this.cWelcomePage.Controls.Add(this.colorEdit1);
            this.cWelcomePage.Controls.Add(this.progressBarControl1);
            this.cWelcomePage.Controls.Add(this.imageEdit1);
            this.cWelcomePage.Controls.Add(this.pictureEdit1);
            this.cWelcomePage.Controls.Add(this.trackBarControl1);
            this.cWelcomePage.Controls.Add(this.hyperLinkEdit1);
            this.cWelcomePage.Controls.Add(this.spinEdit1);
            this.cWelcomePage.Controls.Add(this.buttonEdit1);
            this.cWelcomePage.Controls.Add(this.memoExEdit1);
            this.cWelcomePage.Controls.Add(this.memoEdit1);
            this.cWelcomePage.Controls.Add(this.textBox1);
            this.cWelcomePage.Controls.Add(this.checkEdit1);
            this.cWelcomePage.Controls.Add(this.imageComboBoxEdit1);
            this.cWelcomePage.Controls.Add(this.checkedComboBoxEdit1);
            this.cWelcomePage.Controls.Add(this.comboBoxEdit1);
            this.cWelcomePage.Controls.Add(this.cLookupEditWelcomeDemo);
            this.cWelcomePage.Controls.Add(this.cControlType);
            this.cWelcomePage.IntroductionText = "Please start by selecting the type of editor you want to create:";
            this.cWelcomePage.Name = "cWelcomePage";
            this.cWelcomePage.Size = new System.Drawing.Size(396, 612);
            // 
            // pictureEdit3
            // 
            this.pictureEdit3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureEdit3.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit3.EditValue = global::BRAVEBEX.Proteus.Properties.Resources.CustomControl2;
            this.pictureEdit3.Location = new System.Drawing.Point(5, 552);
            this.pictureEdit3.Name = "pictureEdit3";
            this.pictureEdit3.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit3.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit3.Properties.ZoomAccelerationFactor = 1D;
            this.pictureEdit3.Size = new System.Drawing.Size(115, 22);
            this.pictureEdit3.TabIndex = 31;
            this.pictureEdit3.ToolTip = "Simple control for showing pictures.  No properties can be customized.";
            // 
            // pictureEdit2
            // 
            this.pictureEdit2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pictureEdit2.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit2.EditValue = global::BRAVEBEX.Proteus.Properties.Resources.GanttBar;
            this.pictureEdit2.Location = new System.Drawing.Point(5, 525);
            this.pictureEdit2.Name = "pictureEdit2";
            this.pictureEdit2.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pictureEdit2.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit2.Properties.ZoomAccelerationFactor = 1D;
            this.pictureEdit2.Size = new System.Drawing.Size(115, 22);
            this.pictureEdit2.TabIndex = 30;
            this.pictureEdit2.ToolTip = "Simple control for showing pictures.  No properties can be customized.";
            // 
            // toggleSwitch1
            // 
            this.toggleSwitch1.Location = new System.Drawing.Point(15, 159);
            this.toggleSwitch1.Name = "toggleSwitch1";
            this.toggleSwitch1.Properties.OffText = "Off";
            this.toggleSwitch1.Properties.OnText = "On";
            this.toggleSwitch1.Properties.ValueOff = false;
            this.toggleSwitch1.Size = new System.Drawing.Size(103, 24);
            this.toggleSwitch1.TabIndex = 29;
            // 
            // ratingControl1
            // 
            this.ratingControl1.EditValue = "4";
            this.ratingControl1.Location = new System.Drawing.Point(14, 371);
            this.ratingControl1.Name = "ratingControl1";
            this.ratingControl1.Properties.Appearance.ForeColor = System.Drawing.Color.Gold;
            this.ratingControl1.Properties.Appearance.Options.UseForeColor = true;
            this.ratingControl1.Properties.ItemCount = 6;
            this.ratingControl1.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.ratingControl1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.ratingControl1.Rating = 4M;
            this.ratingControl1.Size = new System.Drawing.Size(104, 16);
            this.ratingControl1.TabIndex = 28;
            this.ratingControl1.Text = "ratingControl1";
            // 
            // cSparklineEdit
            // 
            this.cSparklineEdit.Location = new System.Drawing.Point(5, 500);
            this.cSparklineEdit.Name = "cSparklineEdit";
            this.cSparklineEdit.Properties.View = lineSparklineView1;
            this.cSparklineEdit.Size = new System.Drawing.Size(115, 20);
            this.cSparklineEdit.TabIndex = 27;
            // 
            // colorEdit1
            // 
            this.colorEdit1.EditValue = System.Drawing.Color.Empty;
            this.colorEdit1.Location = new System.Drawing.Point(5, 474);
            this.colorEdit1.Name = "colorEdit1";
            this.colorEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.colorEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.colorEdit1.Size = new System.Drawing.Size(114, 20);
            this.colorEdit1.TabIndex = 26;
            this.colorEdit1.ToolTipTitle = "Allows selecting a color value";
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.EditValue = "85";
            this.progressBarControl1.Location = new System.Drawing.Point(5, 450);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.progressBarControl1.Properties.DisplayFormat.FormatString = "{0:n0%}";
            this.progressBarControl1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.progressBarControl1.Properties.EditFormat.FormatString = "n0%";
            this.progressBarControl1.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.progressBarControl1.Properties.EndColor = System.Drawing.Color.Yellow;
            this.progressBarControl1.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.progressBarControl1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.progressBarControl1.Properties.StartColor = System.Drawing.Color.Red;
            this.progressBarControl1.Size = new System.Drawing.Size(115, 17);
            this.progressBarControl1.TabIndex = 25;
            this.progressBarControl1.ToolTip = "You may set properties such as start and finish color, as well as if the bar shou" +
    "ld be broken or solid.";
            // 
            // imageEdit1
            // 
            this.imageEdit1.EditValue = global::BRAVEBEX.Proteus.Properties.Resources.ProteusAbout;
            this.imageEdit1.Location = new System.Drawing.Point(5, 422);
            this.imageEdit1.Name = "imageEdit1";
            this.imageEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.imageEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.imageEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageEdit1.Properties.PopupFormMinSize = new System.Drawing.Size(500, 220);
            this.imageEdit1.Size = new System.Drawing.Size(115, 20);
            this.imageEdit1.TabIndex = 24;
            this.imageEdit1.ToolTip = "The image is shown when the dropdown arrow is pressed.  The size of the popup win" +
    "dow can be controlled.";
            // 
            // pictureEdit1
            // 
            this.pictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureEdit1.EditValue = global::BRAVEBEX.Proteus.Properties.Resources.QSLogo_Rect48;
            this.pictureEdit1.Location = new System.Drawing.Point(5, 397);
            this.pictureEdit1.Name = "pictureEdit1";
            this.pictureEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.pictureEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEdit1.Properties.ZoomAccelerationFactor = 1D;
            this.pictureEdit1.Size = new System.Drawing.Size(115, 19);
            this.pictureEdit1.TabIndex = 23;
            this.pictureEdit1.ToolTip = "Simple control for showing pictures.  No properties can be customized.";
            // 
            // trackBarControl1
            // 
            this.trackBarControl1.EditValue = null;
            this.trackBarControl1.Location = new System.Drawing.Point(5, 341);
            this.trackBarControl1.Name = "trackBarControl1";
            this.trackBarControl1.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarControl1.Size = new System.Drawing.Size(115, 45);
            this.trackBarControl1.TabIndex = 22;
            // 
            // hyperLinkEdit1
            // 
            this.hyperLinkEdit1.EditValue = "www.demo-site.example";
            this.hyperLinkEdit1.Location = new System.Drawing.Point(5, 293);
            this.hyperLinkEdit1.Name = "hyperLinkEdit1";
            this.hyperLinkEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.hyperLinkEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEdit1.Size = new System.Drawing.Size(115, 20);
            this.hyperLinkEdit1.TabIndex = 21;
            // 
            // spinEdit1
            // 
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(5, 319);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.spinEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Size = new System.Drawing.Size(115, 20);
            this.spinEdit1.TabIndex = 20;
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.Location = new System.Drawing.Point(5, 267);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.buttonEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEdit1.Size = new System.Drawing.Size(113, 20);
            this.buttonEdit1.TabIndex = 19;
            // 
            // memoExEdit1
            // 
            this.memoExEdit1.EditValue = "This text can be really big and cover as much of the screen as you like...";
            this.memoExEdit1.Location = new System.Drawing.Point(5, 241);
            this.memoExEdit1.Name = "memoExEdit1";
            this.memoExEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.memoExEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.memoExEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.memoExEdit1.Properties.PopupFormMinSize = new System.Drawing.Size(300, 200);
            this.memoExEdit1.Properties.PopupFormSize = new System.Drawing.Size(500, 200);
            this.memoExEdit1.Properties.ShowIcon = false;
            this.memoExEdit1.Size = new System.Drawing.Size(113, 20);
            this.memoExEdit1.TabIndex = 18;
            // 
            // memoEdit1
            // 
            this.memoEdit1.EditValue = "Sample text with wrapping";
            this.memoEdit1.Location = new System.Drawing.Point(5, 214);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.memoEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.memoEdit1.Size = new System.Drawing.Size(113, 21);
            this.memoEdit1.TabIndex = 17;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.textBox1.Location = new System.Drawing.Point(5, 187);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(113, 21);
            this.textBox1.TabIndex = 16;
            this.textBox1.Text = "Sample text";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Location = new System.Drawing.Point(13, 136);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "My Checkbox";
            this.checkEdit1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style3;
            this.checkEdit1.Size = new System.Drawing.Size(103, 22);
            this.checkEdit1.TabIndex = 15;
            this.checkEdit1.ToolTip = "The appearance of the checkbox can be close to 20 different types.  You may also" +
    " map any value to any check-state (including grayed).";
            // 
            // imageComboBoxEdit1
            // 
            this.imageComboBoxEdit1.Location = new System.Drawing.Point(3, 110);
            this.imageComboBoxEdit1.Name = "imageComboBoxEdit1";
            this.imageComboBoxEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.imageComboBoxEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.imageComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imageComboBoxEdit1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Car", "Car", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Plane", "Plane", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Boat", "Boat", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("  ", " ", -1)});
            this.imageComboBoxEdit1.Size = new System.Drawing.Size(115, 20);
            this.imageComboBoxEdit1.TabIndex = 14;
            this.imageComboBoxEdit1.ToolTip = "Dropdown with images (and text)";
            // 
            // checkedComboBoxEdit1
            // 
            this.checkedComboBoxEdit1.EditValue = "";
            this.checkedComboBoxEdit1.Location = new System.Drawing.Point(3, 84);
            this.checkedComboBoxEdit1.Name = "checkedComboBoxEdit1";
            this.checkedComboBoxEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.checkedComboBoxEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.checkedComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.checkedComboBoxEdit1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] {
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Car"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Plane"),
            new DevExpress.XtraEditors.Controls.CheckedListBoxItem(null, "Boat")});
            this.checkedComboBoxEdit1.Size = new System.Drawing.Size(114, 20);
            this.checkedComboBoxEdit1.TabIndex = 13;
            this.checkedComboBoxEdit1.ToolTip = "This is similar to Dropdown but allows selecting more than one item.";
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Location = new System.Drawing.Point(3, 58);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.comboBoxEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "Car",
            "Plane",
            "Boat"});
            this.comboBoxEdit1.Size = new System.Drawing.Size(114, 20);
            this.comboBoxEdit1.TabIndex = 12;
            // 
            // cLookupEditWelcomeDemo
            // 
            this.cLookupEditWelcomeDemo.Location = new System.Drawing.Point(3, 32);
            this.cLookupEditWelcomeDemo.Name = "cLookupEditWelcomeDemo";
            this.cLookupEditWelcomeDemo.Properties.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.cLookupEditWelcomeDemo.Properties.Appearance.Options.UseBackColor = true;
            this.cLookupEditWelcomeDemo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cLookupEditWelcomeDemo.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("ItemID", 50, "ItemID"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", 150, "Description"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Value", 50, "Value")});
            this.cLookupEditWelcomeDemo.Properties.DisplayMember = "ItemID";
            this.cLookupEditWelcomeDemo.Properties.NullText = "";
            this.cLookupEditWelcomeDemo.Properties.PopupFormMinSize = new System.Drawing.Size(300, 100);
            this.cLookupEditWelcomeDemo.Properties.ValueMember = "Value";
            this.cLookupEditWelcomeDemo.Size = new System.Drawing.Size(115, 20);
            this.cLookupEditWelcomeDemo.TabIndex = 11;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }
    }
}
