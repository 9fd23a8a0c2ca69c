/*
 * Declares the controls and working state of a wizard form that builds a grid column editor
 * definition, with one wizard page for each kind of editor plus welcome, data-source and finish
 * pages. The constructor fills the form with data before it is shown: sample rows for the
 * welcome-page lookup, the data-source choices taken from the repository and the last loaded
 * workspace, the access-control groups for the two role pickers, border-style names, sample
 * sparkline values and the shared icon image list. HideFirstPage switches the welcome page on or
 * off. The one-argument SetControlValues passes null as the second argument to the two-argument
 * overload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using DevExpress.XtraReports;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using BRAVEBEX.Evaluator;
using BRAVEBEX.Proteus.Configuration.Data;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSGridColumnEditorBuilder : DevExpress.XtraEditors.XtraForm
    {
        #region form Controls

        /// <summary>
        /// The wizard control that holds every page below. Each cPage_ field is one of its pages,
        /// and it collects the settings for one editor type.
        /// </summary>
        private DevExpress.XtraWizard.WizardControl cWizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage cWelcomePage;
        private DevExpress.XtraWizard.CompletionWizardPage cFinishPage;
        /// <summary>
        /// Radio group where the editor kind is picked.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup cControlType;
        private DevExpress.XtraWizard.WizardPage cPage_DataSource;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Preview grid on the data-source page. Its view is named for column widths, so it goes
        /// with the cColumnWidths button edit further down.
        /// </summary>
        private DevExpress.XtraGrid.GridControl cGridPreviewData;
        private DevExpress.XtraGrid.Views.Grid.GridView cGridViewColumnWidths;
        /// <summary>
        /// Combo of data-source choices. The constructor fills it first with the repository's data
        /// sources and then with one "&lt;EXPR&gt;" table expression for each workspace dataset.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cDataSource;
        private DevExpress.XtraWizard.WizardPage cPage_MemoExEdit;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit cMemoExPopupHeight;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit cMemoExPopupWidth;
        private DevExpress.XtraWizard.WizardPage cPage_LookupEdit;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// Value and display field pickers for the lookup editor page.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cValueField;
        private DevExpress.XtraEditors.ComboBoxEdit cDisplayField;
        /// <summary>
        /// Plain text box for the lookup column captions.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit cColumnCaptions;
        private DevExpress.XtraWizard.WizardPage cPage_CheckBox;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit cValueChecked;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.TextEdit cValueGrayed;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit cValueUnChecked;
        private DevExpress.XtraEditors.ComboBoxEdit cCheckBoxStyle;
        private DevExpress.XtraWizard.WizardPage cPage_Hyperlink;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit cHyperlinkGlyphText;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.TextEdit cHyperlinkCaption;
        private DevExpress.XtraEditors.ComboBoxEdit cHyperlinkButtonStyle;
        private DevExpress.XtraWizard.WizardPage cPage_ButtonEdit;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.TextEdit cButtonEditGlyphText;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.ComboBoxEdit cButtonEditButtonStyle;
        private DevExpress.XtraEditors.ComboBoxEdit cButtonEditType;
        private DevExpress.XtraWizard.WizardPage cPage_TextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.TextEdit cTextEditPasswordChar;
        private DevExpress.XtraEditors.LabelControl labelControl19;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.ComboBoxEdit cTextEditMask;
        private DevExpress.XtraEditors.ComboBoxEdit cTextEditAlign;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.CheckEdit cSpinEditDecimal;
        private DevExpress.XtraEditors.SpinEdit cSpinEditStepInterval;
        private DevExpress.XtraEditors.SpinEdit cSpinEditMaxValue;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.SpinEdit cSpinEditMinValue;
        private DevExpress.XtraWizard.WizardPage cPage_TrackBar;
        private DevExpress.XtraEditors.SpinEdit cTrackBarLargeChange;
        private DevExpress.XtraEditors.SpinEdit cTrackBarMaxValue;
        private DevExpress.XtraEditors.LabelControl labelControl25;
        private DevExpress.XtraEditors.LabelControl labelControl26;
        private DevExpress.XtraEditors.LabelControl labelControl27;
        private DevExpress.XtraEditors.SpinEdit cTrackBarMinValue;
        private DevExpress.XtraWizard.WizardPage cPage_ProgressBar;
        private DevExpress.XtraEditors.LabelControl labelControl28;
        private DevExpress.XtraEditors.ColorEdit cProgressBarStartColor;
        private DevExpress.XtraEditors.LabelControl labelControl31;
        private DevExpress.XtraEditors.ComboBoxEdit cProgressBarStyle;
        private DevExpress.XtraEditors.LabelControl labelControl30;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.ColorEdit cProgressBarEndColor;
        private DevExpress.XtraEditors.ComboBoxEdit cProgressBarType;
        private DevExpress.XtraWizard.WizardPage cPage_ImageComboBox;
        /// <summary>
        /// Grid where the image dropdown rows are edited. colImageIndex, colValue and colText are
        /// its columns, and cRepositoryItemImageComboBox is the in-cell editor.
        /// </summary>
        private DevExpress.XtraGrid.GridControl cImageDropdownGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn colImageIndex;
        /// <summary>
        /// Repository editor used inside cImageDropdownGrid. The constructor sets its SmallImages
        /// to gImageList, so the image indexes chosen in the grid refer to the shared icon list.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cRepositoryItemImageComboBox;
        private DevExpress.XtraGrid.Columns.GridColumn colValue;
        private DevExpress.XtraGrid.Columns.GridColumn colText;
        private DevExpress.XtraEditors.LabelControl labelControl32;
        private DevExpress.XtraEditors.LabelControl labelControl33;
        private DevExpress.XtraEditors.TextEdit cLookupEditPopupHeight;
        private DevExpress.XtraEditors.LabelControl labelControl34;
        private DevExpress.XtraEditors.TextEdit cLookupEditPopupWidth;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.TextEdit cMemoExFontName;
        private DevExpress.XtraEditors.LabelControl labelControl35;
        private DevExpress.XtraEditors.TextEdit cMemoExFontSize;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.MemoEdit cButtonEditToolTip;
        private DevExpress.XtraEditors.LabelControl labelControl38;
        private DevExpress.XtraEditors.MemoEdit cHyperlinkToolTip;
        /// <summary>
        /// Sample editor controls. The constructor sets data only on imageComboBoxEdit1 (its
        /// SmallImages) and on cLookupEditWelcomeDemo (its rows). The rest keep whatever
        /// InitializeComponent gives them.
        /// </summary>
        private DevExpress.XtraEditors.ColorEdit colorEdit1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.ImageEdit imageEdit1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.TrackBarControl trackBarControl1;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEdit1;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private DevExpress.XtraEditors.MemoExEdit memoExEdit1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private System.Windows.Forms.TextBox textBox1;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEdit1;
        private DevExpress.XtraEditors.CheckedComboBoxEdit checkedComboBoxEdit1;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        /// <summary>
        /// Welcome-page lookup demo. Its DataSource is the three-row vLookupEditRows list built in
        /// the constructor.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit cLookupEditWelcomeDemo;
        /// <summary>
        /// Button edit for the column widths, which sits on the same page as the preview grid.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit cColumnWidths;
        private DevExpress.XtraEditors.CheckEdit cCheckEditPreview;
        private DevExpress.XtraWizard.WizardPage cPage_SpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl39;
        private DevExpress.XtraWizard.WizardPage cPage_TreeList;
        private DevExpress.XtraEditors.LabelControl labelControl40;
        private DevExpress.XtraEditors.LabelControl labelControl41;
        private DevExpress.XtraEditors.LabelControl labelControl42;
        private DevExpress.XtraEditors.LabelControl labelControl43;
        private DevExpress.XtraEditors.LabelControl labelControl44;
        private DevExpress.XtraEditors.LabelControl labelControl45;
        /// <summary>
        /// Tree-list page pickers for the key, parent, return and image index fields. The spin
        /// edits set the expand level and the expand buttons.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cKeyField;
        private DevExpress.XtraEditors.ComboBoxEdit cParentField;
        private DevExpress.XtraEditors.LabelControl labelControl46;
        private DevExpress.XtraEditors.ComboBoxEdit cReturnField;
        private DevExpress.XtraEditors.ComboBoxEdit cImageIndexField;
        private DevExpress.XtraEditors.SpinEdit cExpandLevel;
        private DevExpress.XtraEditors.SpinEdit cExpandButtons;
        private DevExpress.XtraWizard.WizardPage cPage_CheckedComboEdit;
        private DevExpress.XtraEditors.LabelControl labelControl47;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl48;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.LabelControl labelControl49;
        private DevExpress.XtraEditors.TextEdit cCheckedComboPopupHeight;
        private DevExpress.XtraEditors.LabelControl labelControl50;
        private DevExpress.XtraEditors.TextEdit cCheckedComboPopupWidth;
        private DevExpress.XtraWizard.WizardPage cPage_Browser;
        /// <summary>
        /// Group of text boxes for an application name, user name and password on the browser page.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl cGroupBoxBrowserValidation;
        private DevExpress.XtraEditors.LabelControl labelControl53;
        private DevExpress.XtraEditors.TextEdit cBrowserValidation_Password;
        private DevExpress.XtraEditors.LabelControl labelControl51;
        private DevExpress.XtraEditors.TextEdit cBrowserValidation_UserName;
        private DevExpress.XtraEditors.LabelControl cBrowser;
        private DevExpress.XtraEditors.TextEdit cBrowserValidation_App;
        private DevExpress.XtraEditors.LabelControl labelControl52;
        private DevExpress.XtraEditors.ComboBoxEdit cBrowser_NavigateMode;
        private DevExpress.XtraWizard.WizardPage cPage_PictureEdit;
        private DevExpress.XtraEditors.LabelControl labelControl54;
        private DevExpress.XtraEditors.ComboBoxEdit cPicture_Image;
        /// <summary>
        /// Checked combo of roles. The constructor binds both this and cRolesThatCanDragNodes to
        /// the same Repository.Current.AccessControl.Groups collection.
        /// </summary>
        private DevExpress.XtraEditors.CheckedComboBoxEdit cRolesThatCanEditTree;
        private DevExpress.XtraEditors.LabelControl labelControl55;
        private DevExpress.XtraEditors.LabelControl labelControl56;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cRolesThatCanDragNodes;
        private DevExpress.XtraEditors.MemoExEdit cHeaderText;
        private DevExpress.XtraEditors.LabelControl labelControl58;
        private DevExpress.XtraEditors.MemoExEdit cCanDropExpression;
        private DevExpress.XtraEditors.LabelControl labelControl57;
        private DevExpress.XtraEditors.MemoExEdit cCanDragExpression;
        private DevExpress.XtraEditors.LabelControl labelControl59;
        private DevExpress.XtraEditors.LabelControl labelControl60;
        /// <summary>
        /// Border style combo. The constructor fills it with the names of the DevExpress
        /// BorderStyles enum.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cPicture_BorderStyle;
        private DevExpress.XtraWizard.WizardPage cPage_Button;
        private DevExpress.XtraEditors.LabelControl labelControl61;
        private DevExpress.XtraEditors.MemoEdit cButton_Expression;
        private DevExpress.XtraEditors.LabelControl labelControl62;
        private DevExpress.XtraEditors.MemoEdit cButton_EnabledExpression;
        private DevExpress.XtraWizard.WizardPage cPage_TextProcessor;
        private DevExpress.XtraEditors.LabelControl labelControl65;
        private DevExpress.XtraEditors.MemoEdit cTextProcessor_InitialDocumentExpression;
        private DevExpress.XtraEditors.LabelControl labelControl63;
        private DevExpress.XtraEditors.MemoEdit cTextProcessor_ShowRibbonExpression;
        private DevExpress.XtraEditors.LabelControl labelControl64;
        private DevExpress.XtraEditors.MemoEdit cTextProcessor_AllowEditExpression;
        private DevExpress.XtraEditors.LabelControl labelControl66;
        /// <summary>
        /// Tooltip controller for the form's controls.
        /// </summary>
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.MemoEdit cButtonEditExpression;
        private DevExpress.XtraWizard.WizardPage cPage_RtfViewer;
        private DevExpress.XtraEditors.LabelControl labelControl67;
        private DevExpress.XtraEditors.MemoEdit cRtfViewer_ImageHtmlTemplate;
        private DevExpress.XtraEditors.LabelControl labelControl68;
        private DevExpress.XtraEditors.MemoEdit cRtfViewer_RecordHtmlTemplate;
        private DevExpress.XtraEditors.LabelControl labelControl69;
        private DevExpress.XtraEditors.MemoEdit cRtfViewer_ImageFolder;
        private DevExpress.XtraEditors.LabelControl labelControl70;
        private DevExpress.XtraEditors.MemoExEdit cDisableAddRootButton;
        private DevExpress.XtraWizard.WizardPage cPage_RichTextEdit;
        /// <summary>
        /// Rich edit control that holds the default text on the rich text page.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl cRichEdit_DefaultText;
        private DevExpress.XtraEditors.LabelControl labelControl72;
        private DevExpress.XtraEditors.CheckEdit cShowAutoFilter;
        private DevExpress.XtraEditors.LabelControl labelControl71;
        private DevExpress.XtraEditors.CheckEdit cShowSearchBox;
        private DevExpress.XtraEditors.LabelControl labelControl73;
        private DevExpress.XtraEditors.CheckEdit cStyleEvenRows;
        private DevExpress.XtraEditors.LabelControl labelControl79;
        private DevExpress.XtraEditors.LabelControl labelControl77;
        private DevExpress.XtraEditors.CheckEdit cTreeLookupEdit_AutoFilter;
        private DevExpress.XtraEditors.LabelControl labelControl78;
        private DevExpress.XtraEditors.LabelControl labelControl76;
        private DevExpress.XtraEditors.ComboBoxEdit cTreeLookupEdit_ImageIndexField;
        private DevExpress.XtraEditors.LabelControl labelControl75;
        private DevExpress.XtraEditors.ComboBoxEdit cTreeLookupEdit_ParentField;
        private DevExpress.XtraEditors.LabelControl labelControl74;
        private DevExpress.XtraEditors.ComboBoxEdit cTreeLookupEdit_KeyField;
        private DevExpress.XtraEditors.LabelControl labelControl80;
        private DevExpress.XtraEditors.CheckEdit cTreeLookupEdit_FindPanel;
        private DevExpress.XtraEditors.TextEdit cTreeLookupEdit_AutoExpand;
        /// <summary>
        /// Sparkline preview. The constructor gives it seven sample values so it has something to
        /// draw.
        /// </summary>
        private DevExpress.XtraEditors.SparklineEdit cSparklineEdit;
        private DevExpress.XtraWizard.WizardPage cPage_Sparkline;
        private DevExpress.XtraEditors.LabelControl labelControl81;
        private DevExpress.XtraEditors.LabelControl labelControl82;
        private DevExpress.XtraEditors.ColorEdit cSparklineColor;
        private DevExpress.XtraEditors.ComboBoxEdit cSparklineType;
        private DevExpress.XtraEditors.LabelControl labelControl87;
        private DevExpress.XtraEditors.ColorEdit cSparklineColorMax;
        private DevExpress.XtraEditors.LabelControl labelControl86;
        private DevExpress.XtraEditors.ColorEdit cSparklineColorMin;
        private DevExpress.XtraEditors.LabelControl labelControl85;
        private DevExpress.XtraEditors.ColorEdit cSparklineColorEnd;
        private DevExpress.XtraEditors.LabelControl labelControl84;
        private DevExpress.XtraEditors.ColorEdit cSparklineColorStart;
        private DevExpress.XtraEditors.SpinEdit cSparklineOpacity;
        private DevExpress.XtraEditors.LabelControl labelControl83;
        private DevExpress.XtraEditors.SpinEdit cSparklineBarDistance;
        private DevExpress.XtraEditors.LabelControl labelControl89;
        private DevExpress.XtraEditors.LabelControl labelControl88;
        private DevExpress.XtraEditors.ColorEdit cSparklineColorNegative;
        private DevExpress.XtraWizard.WizardPage cPage_CustomEditor;
        private DevExpress.XtraEditors.LabelControl labelControl91;
        private DevExpress.XtraEditors.MemoEdit cCustomEditorParameters;
        private DevExpress.XtraEditors.LabelControl labelControl90;
        private DevExpress.XtraEditors.TextEdit cCustomEditorType;
        private DevExpress.XtraEditors.PictureEdit pictureEdit2;
        private DevExpress.XtraEditors.ToggleSwitch toggleSwitch1;
        private DevExpress.XtraEditors.RatingControl ratingControl1;
        private DevExpress.XtraEditors.PictureEdit pictureEdit3;
        private DevExpress.XtraWizard.WizardPage cPage_ToggleSwitch;
        private DevExpress.XtraEditors.LabelControl labelControl94;
        private DevExpress.XtraEditors.TextEdit cToggleTextOff;
        private DevExpress.XtraEditors.LabelControl labelControl95;
        private DevExpress.XtraEditors.TextEdit cToggleTextOn;
        private DevExpress.XtraEditors.LabelControl labelControl92;
        private DevExpress.XtraEditors.TextEdit cToggleValueOff;
        private DevExpress.XtraEditors.LabelControl labelControl93;
        private DevExpress.XtraEditors.TextEdit cToggleValueOn;
        private DevExpress.XtraWizard.WizardPage cPage_RatingControl;
        private DevExpress.XtraEditors.SpinEdit cRatingValueInterval;
        private DevExpress.XtraEditors.SpinEdit cRatingFirstValue;
        private DevExpress.XtraEditors.LabelControl label99;
        private DevExpress.XtraEditors.LabelControl labelControl97;
        private DevExpress.XtraEditors.LabelControl labelControl98;
        private DevExpress.XtraEditors.SpinEdit cRatingItemCount;
        private DevExpress.XtraEditors.LabelControl labelControl96;
        private DevExpress.XtraEditors.ComboBoxEdit cRatingPrecisionType;

        #endregion

        #region form Variables
        
        /// <summary>
        /// Icon list shared by both image combo boxes. The constructor assigns it from
        /// QSImageCollection.CurrentIconImageList before either combo uses it.
        /// </summary>
        private ImageList gImageList = null;
        private string gControlTemplate = "";
        private string gWizardPages = "";
        /// <summary>
        /// Backing field for HideFirstPage. It holds the last value set, not the welcome page's
        /// live visibility.
        /// </summary>
        private bool gHideFirstPage = false;

        /// <summary>
        /// Three sample rows for the welcome lookup demo. BindingList raises list-change
        /// notifications, so rows added later appear in the bound lookup.
        /// </summary>
        BindingList<LookupEditRow> vLookupEditRows = new BindingList<LookupEditRow>();
        /// <summary>
        /// Rows for the image dropdown grid. The constructor adds nothing to this list.
        /// </summary>
        private BindingList<QSGridColumnEditorBuilder.ImageDropdownDataRow> gImageDropdownDataRows = new BindingList<QSGridColumnEditorBuilder.ImageDropdownDataRow>();

        /// <summary>
        /// Designer container for components that are not controls. It is null until
        /// InitializeComponent assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// Builds the wizard's controls and then loads its lists and samples. Each step after
        /// InitializeComponent reads a control field, and those fields are null until that call
        /// runs. The data-source list and the role pickers read Repository.Current, so the
        /// repository and its last loaded workspace must already be in place. Otherwise
        /// LastLoadedWorkspace.DataSets or AccessControl.Groups is dereferenced on a missing
        /// object.
        /// </summary>
        public QSGridColumnEditorBuilder()
        {
            InitializeComponent();

            LookupEditRow vLookupEditRow;

            // Each sample row takes two strings and an integer, and the integers run 0, 1, 2 in
            // the order the rows are added.
            vLookupEditRow = new LookupEditRow("Car", "Vehicle on land", 0);
            vLookupEditRows.Add(vLookupEditRow);
            Debug.Write("abx");
            vLookupEditRow = new LookupEditRow("Plane", "Vehicle in sky", 1);
            vLookupEditRows.Add(vLookupEditRow);

            vLookupEditRow = new LookupEditRow("Boat", "Vehicle on water", 2);
            vLookupEditRows.Add(vLookupEditRow);

            // The list is bound only after all three rows are in it, so the lookup shows Car,
            // Plane and Boat from the start.
            this.cLookupEditWelcomeDemo.Properties.DataSource = vLookupEditRows;

            // The repository's data sources come first, so they appear in the combo ahead of the
            // generated table expressions.
            cDataSource.Properties.Items.AddRange(Repository.Current.DataSources);

            // Adds one expression entry for each dataset in the workspace, using its Caption as
            // the table name. For a dataset captioned Orders the entry is
            // <EXPR>MainDataSet.Tables["Orders"]. With no datasets, only the repository entries
            // stay in the combo.
            foreach (BRAVEBEX.Proteus.Configuration.Data.ProteusDataSet vDataSet in Repository.Current.LastLoadedWorkspace.DataSets)
            {
                cDataSource.Properties.Items.Add("<EXPR>MainDataSet.Tables[\"" + vDataSet.Caption + "\"]");
            }

            // Both role pickers share one data source object, so they always list the same set of
            // groups.
            this.cRolesThatCanEditTree.Properties.DataSource = Repository.Current.AccessControl.Groups;
            this.cRolesThatCanDragNodes.Properties.DataSource = Repository.Current.AccessControl.Groups;

            // This must come before the two SmallImages assignments below. If it came after them,
            // both would be set to null, the value the field starts with.
            gImageList = QSImageCollection.CurrentIconImageList;
            // Enum.GetNames returns the names ordered by their underlying values, so the combo
            // lists the border styles in the enum's value order.
            this.cPicture_BorderStyle.Properties.Items.AddRange(Enum.GetNames(typeof (DevExpress.XtraEditors.Controls.BorderStyles)));

            // Sample series 2, 4, 3, 6, -1, 3, 5. It has one negative point and a highest value of
            // 6, so the preview has both a minimum below zero and a clear maximum.
            this.cSparklineEdit.EditValue = new double[] {2, 4, 3, 6, -1, 3, 5};

            // The grid's in-cell image combo and the standalone sample combo use the same
            // ImageList instance.
            this.cRepositoryItemImageComboBox.SmallImages = gImageList;
            
            this.imageComboBoxEdit1.Properties.SmallImages = gImageList;
        }

        #region Form Properties

        /// <summary>
        /// When true, the welcome page is hidden so the wizard opens on the next visible page.
        /// Setting it back to false shows the page again. Reading it returns the stored flag.
        /// </summary>
        public bool HideFirstPage
        {
            get { return gHideFirstPage; }
            set
            {
                gHideFirstPage = value;
                // Visible takes the inverse of the flag: HideFirstPage = true sets
                // cWelcomePage.Visible to false.
                this.cWelcomePage.Visible = !value;
            }
        }
        #endregion

        #region form Methods

        /// <summary>
        /// Adds one item to the combo for each image in the list. Each item uses the image's
        /// position both as its value and as its image index. With three images the items are
        /// (0,0), (1,1) and (2,2). Items are appended and the collection is not cleared first. An
        /// empty image list adds nothing.
        /// </summary>
        void CopyImageListToImageComboBox(ImageList pImageList, RepositoryItemImageComboBox pRepositoryImageComboBox)
        {
            for (int vIndex = 0; vIndex < pImageList.Images.Count; vIndex++)
            {
                ImageComboBoxItem vNewItem = new ImageComboBoxItem(vIndex, vIndex);
                pRepositoryImageComboBox.Items.Add(vNewItem);
            }
        }

        /// <summary>
        /// Loads the controls from a serialized definition by passing null as the second argument
        /// to the two-argument overload.
        /// </summary>
        public void SetControlValues(string vSerializedDef)
        {
            SetControlValues(vSerializedDef, null);
        }
        #endregion
    }
}
