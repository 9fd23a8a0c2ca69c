/*
 * Runs a wizard that edits one ReportLayout: the constructor sets up a working copy with
 * header/footer and page settings, then Init builds the controls, fills the drop-downs and
 * restores earlier choices from the layout's ControlXML. The chosen report type drives the rest:
 * it decides which wizard pages show and how they are numbered, which layouts the layout tree
 * offers and which extra panels appear. Filter and layout picks, header/footer, page setup, the
 * active-filter flag and the header/footer switch are written straight into ReportLayout. Every
 * other control tagged "x" is saved as XML on Finish. Preview and Run raise PreviewClick with a
 * layout built from the form. The custom designer runs as a separate window whose reports are kept
 * in Reports when it closes.
 */
using BRAVEBEX.Proteus;

namespace Proteus {
    using System;
    using System.Windows.Forms;
    using System.Data;
    using System.ComponentModel;
    using System.Drawing;

    using BRAVEBEX.Proteus.Configuration.Filter;
    using BRAVEBEX.Proteus.Configuration.Layout;
    using BRAVEBEX.Proteus.Configuration.Storage;
    using BRAVEBEX.Proteus.Configuration;
    using BRAVEBEX.Proteus.Data.Data;

    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.Utils;
    using BRAVEBEX.QA;
    using BRAVEBEX.Proteus.Util;
    using DevExpress.XtraEditors;
    using DevExpress.XtraReports.Parameters;
    using Proteus.Reporting;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList;
    using BRAVEBEX.Windows;
    using DevExpress.XtraWizard;
    using DevExpress.XtraTab;
    using DevExpress.XtraPrinting;
    using System.Collections.Generic;
    using BRAVEBEX.Proteus.Data;
    using Garlevan.Reporting.Designer;
    using System.Data.SqlTypes;
    using System.Resources;
    using System.Globalization;
    using System.Linq;
    using DevExpress.XtraEditors.Controls;
    using System.Xml;
    using System.Drawing.Printing;

    public partial class ReportWizard : System.Windows.Forms.Form {
        #region Constructors and Dispose/Init
        /// <summary>
        /// When pReportLayout is null a new layout is stamped with the login and the current time.
        /// Otherwise the wizard works on a clone, so the passed-in object, kept as
        /// OriginalReportLayout, stays unchanged for the comparison done on Cancel. pWorkspace must
        /// not be null, because missing header/footer or page settings are cloned from it.
        /// </summary>
        public ReportWizard( 
            MainDataSet pMainDataSet
            , BRAVEBEX.Proteus.Configuration.Workspace pWorkspace
            , string pLogin
            , ReportLayout pReportLayout
			, FolderHierarchyDataList pObjectDataList ) {
            gMainDataSet = pMainDataSet;
            Workspace = pWorkspace;
			gObjectDataList = pObjectDataList;
            OriginalReportLayout = pReportLayout;
            if(pReportLayout == null) {
                ReportLayout = new ReportLayout();
                ReportLayout.CreatedBy = pLogin;
                ReportLayout.Created = DateTime.Now;
            } else
                ReportLayout = (ReportLayout)pReportLayout.Clone( pReportLayout.CreatedBy ); //work with a copy
            /// if the ReportLayout did not have a ReportHeaderFooter object, then clone it from Workspace (which it should have)
            if(ReportLayout.ReportHeaderFooter == null)
                ReportLayout.ReportHeaderFooter = (Garlevan.Reporting.Designer.ReportHeaderFooter)pWorkspace.ReportHeaderFooter.Clone();
            /// if the ReportLayout did not have a PrinterPageSettings object, then clone it from Workspace (which it should have)
            if(ReportLayout.PrinterPageSettings == null)
                ReportLayout.PrinterPageSettings = (Garlevan.Reporting.Designer.PrinterPageSettings)pWorkspace.PrinterPageSettings.Clone();
            // A layout that has never been through Finish has no ControlXML and counts as New.
            // DoReport uses this mode to pick the window title.
            gReportEditMode = ( string.IsNullOrEmpty( ReportLayout.ControlXML) ? Reporting.ReportEditMode.New : Reporting.ReportEditMode.Edit );
            // Must follow the assignments above, because Init reads Workspace, gMainDataSet and
            // ReportLayout.
            Init();
			// Set after Init so the stored caption and description replace the placeholder texts
			// from the designer.
			cReportObjectName.Text = ReportLayout.Caption;
			cReportObjectDescription.Text = ReportLayout.Description;
            /// turn on or off Property Grid for Report Header and/or Footer
            DoDisableReportHeaderFooter();
        }

        /// <summary>
        /// Runs Init without setting Workspace, the data set or ReportLayout first.
        /// </summary>
        public ReportWizard() {
            Init();
        }

        /// <summary>
        /// Brings controls that depend on restored values into line: the filter and layout trees
        /// select their stored nodes, and the tab pages follow the output and time-range radio
        /// groups.
        /// </summary>
        private void SetDependentControls() {
            SetFilterNameAndDescription();
            SetLayoutNameAndDescription();
            // Maps the destination name to a tab through the ReportDestination enum. The tab index
            // is that enum member's numeric value minus one. Parsing ignores case, so "screen" and
            // "Screen" give the same tab.
            cTabOutputTo.SelectedTabPageIndex = (int)Enum.Parse(typeof(Reporting.ReportDestination), cOutputTo.EditValue.ToString(), ignoreCase: true) -1;
            // "absolute" shows the Absolute Range tab (index 1). "dynamic" and "layout" both give
            // tab 0.
            cTabTimeRangeType.SelectedTabPageIndex = ((string)cTimeRangeType.EditValue == "absolute") ? 1 : 0;
        }

        private void gLayoutObjectTree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e) {
            // Nodes whose Tag is null are skipped. A focused layout node sets the displayed name
            // and info and writes its key straight into ReportLayout.LayoutRef, because
            // cLayoutName has no "x" Tag and is not serialized.
            var data = ((UserData)e.Node.Tag);
            if(data != null) {
                cLayoutName.Text = data.Caption;
                cLabelLayoutInfo.Text = data.Description;
                ReportLayout.LayoutRef = data.PrimKey;
            }
        }

        private void SetFilterNameAndDescription() {
            var filters = Repository.Current.Storage.GetFilters( Workspace);
            DataFilter filter = null;
            foreach(var ufilter in filters ) {
                if(ReportLayout.FilterRef == ufilter.PrimKey) {
                    filter = (DataFilter)ufilter;
                    break;
                }
            }
            // The handler is attached before the stored FilterRef is selected, so if that
            // selection moves the focus, the name and info boxes are filled from the stored
            // filter. Calling this method again would attach the handler a second time.
            gFilterObjectTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler( gFilterObjectTree_FocusedNodeChanged );
            gFilterObjectTree.SelectedNode( ReportLayout.FilterRef );
        }

        private void gFilterObjectTree_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e) {
            // Like the layout handler: the focused filter's key goes straight into
            // ReportLayout.FilterRef.
            var data = ((UserData)e.Node.Tag);
            if(data != null) {
                cFilterName.Text = data.Caption;
                cLabelFilterInfo.Text = data.Description;
                ReportLayout.FilterRef = data.PrimKey;
            }
        }

        private void SetLayoutNameAndDescription() {
            // Same order as for filters: subscribe first, then select the stored LayoutRef.
            gLayoutObjectTree.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler( gLayoutObjectTree_FocusedNodeChanged );
            gLayoutObjectTree.SelectedNode( ReportLayout.LayoutRef);
        }

        private void SetControlValuesFromXML() {
            // this one is used when you edit a control instead of adding a new one
            if(ReportLayout != null) {
                // ControlXML holds the values of the "x"-tagged controls written by
                // GetControlValues. A new layout has none, so its controls keep the designer and
                // Init defaults.
                if(!string.IsNullOrEmpty(ReportLayout.ControlXML)) {
                    var xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml(ReportLayout.ControlXML);
                    XMLSerialization.SetFormControlsFromXML( this, xmlDoc);
                } 
            }
        }

        private void Init() {
            // The drop-downs are filled before the XML is applied, so that restored selections can
            // find their items. Each default below is applied only where the restore left a
            // control empty.
            InitializeComponent();
            FillDropdowns();
            InitTreeControls();
            SetControlValuesFromXML();
            SetControlValuesFromXML();
            // Index 2 is the third pattern added in FillDropdowns, "Year_Week".
            if(string.IsNullOrEmpty( cPatternPicker.Text ))
                cPatternPicker.SelectedIndex = 2;
            UpdateFilePathPatternPreview();
            // Index 1 is "First day in this Week" in both unit pickers. Selecting it also fills
            // the hidden token box through the SelectedIndexChanged handler.
            if(string.IsNullOrEmpty( cWindowStartUnitPicker.Text ))
                cWindowStartUnitPicker.SelectedIndex = 1;
            if(string.IsNullOrEmpty( cWindowEndUnitPicker.Text ))
                cWindowEndUnitPicker.SelectedIndex = 1;
            UpdateDynamicTimeRangePreview();
            // An empty path falls back to the last path typed in any wizard, which
            // cOutputToFilePath_TextChanged keeps in the registry.
            if(string.IsNullOrEmpty( cOutputToFilePath.Text )) // windows registry setting
                cOutputToFilePath.Text = RegistrySettings.GetStringValue( "ReportWizardPath", "" );
            // Setting EditValue raises cReportType_EditValueChanged, which runs DoReport for
            // "tabular".
            if(cReportType.EditValue == null)
                cReportType.EditValue = "tabular";
            if(cOutputTo.EditValue == null)
                cOutputTo.EditValue = "screen";
            // FillDropdowns already selects index 0, so this only applies if the restore leaves no
            // item selected.
            if(cWaterMarkType.SelectedIndex < 0)
                cWaterMarkType.Text = "Proteus";
            // Index 1 is "TRIM before and after".
            if(string.IsNullOrEmpty( cCompletionReportBlankColAction.Text ))
                cCompletionReportBlankColAction.SelectedIndex = 1;
            // Dates restored from XML can come back as strings. They are parsed with the current
            // culture first. If either fails, both are retried with the workspace culture, or the
            // current culture when the workspace has none. Both dates are set only when both
            // parse, so one bad value leaves both editors as they are.
            if(cRangeStartDate.EditValue != null && cRangeEndDate.EditValue != null) {
                if((cRangeStartDate.EditValue is string) && (cRangeEndDate.EditValue is string)) {
                    DateTime startd = DateTime.MinValue;
                    DateTime endd = DateTime.MinValue;
                    bool bStartd = false;
                    bool bEndd = false;
					string startdstr = (string)cRangeStartDate.EditValue;
					string endddstr = (string)cRangeEndDate.EditValue;
					bStartd = DateTime.TryParse( startdstr, out startd );
					bEndd = DateTime.TryParse( endddstr, out endd );
                    if( bStartd == false || bEndd == false ) {
						string cultureName = this.Workspace.CultureName;
						if( string.IsNullOrEmpty( cultureName))
							cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
						BRAVEBEX.Proteus.Util.XMLSerialization.DetectDateTimeValuesFromString( cultureName, startdstr, endddstr, out startd, out endd, out bStartd, out bEndd );
                    }
                    if(bStartd && bEndd) {
                        cRangeStartDate.DateTime = startd;
                        cRangeEndDate.DateTime = endd;
                    }
                }
            }
            // A missing start or end date falls back to the first or last day of the loaded data.
            if(cRangeStartDate.EditValue == null)
                cRangeStartDate.DateTime = gMainDataSet.PDSTableList.Day_First;
            if(cRangeEndDate.EditValue == null)
                cRangeEndDate.DateTime = gMainDataSet.PDSTableList.Day_Last;
            SetDependentControls();
            // The active-filter flag is kept on ReportLayout rather than in the XML, because its
            // check box has no "x" Tag.
            cUseActiveFilterCheckEdit.Checked = ReportLayout.UseActiveFilter;
            UseActiveFilter( cUseActiveFilterCheckEdit.Checked );
            // Called directly so the type picture and the page-setup button match the current
            // type, even if no selection change was raised while loading.
            cReportType_SelectedIndexChanged( null , null);
        }

        /// <summary>
        /// Only the filter tree is filled here. The layout tree depends on the report type and is
        /// rebuilt by BuildLayoutObjectTree.
        /// </summary>
        private void InitTreeControls() {
            var filterList = new UserDataList();

            var filters = Repository.Current.Storage.GetFilters(Workspace);
            foreach(var filter in filters)
                filterList.AddUserData((UserData)filter);
            gFilterObjectTree.Init( FolderType.Filter, filterList, GetLogSource() );
        }

        /// <summary>
        /// Fill database controls
        /// </summary>
        private void FillDropdowns() {
            foreach(var orientation in Enum.GetValues(typeof(DevExpress.XtraPrinting.Native.PageOrientation)))
                cOrientation.Items.Add(orientation);
            cOrientation.SelectedItem = DevExpress.XtraPrinting.Native.PageOrientation.Landscape;

            foreach(var paperKind in Enum.GetValues(typeof(PaperKind)))
                cPaperKind.Items.Add(paperKind);
            // The printer list is preselected by comparing each installed name with the default
            // printer name of a new PrintDocument. If no name matches, nothing is selected.
            cPaperKind.SelectedItem = frmMain.GetDefaultPaperKind();

            PrintDocument pd = new PrintDocument();
            string defaultPrinter = pd.PrinterSettings.PrinterName;
            foreach(string x in PrinterSettings.InstalledPrinters) {
                cPrinterName.Items.Add(x);
                if(x == defaultPrinter)
                    cPrinterName.SelectedIndex = cPrinterName.Items.IndexOf(x);
            }

            foreach(var sourceKind in Enum.GetValues(typeof(PaperSourceKind))) {
                cSourceTray.Items.Add(sourceKind);
            }

            cWaterMarkType.SelectedIndex = 0;

            // Every PrintingSystemCommand whose name starts with "Export" becomes an output type,
            // except ExportXps.
            foreach(var command in Enum.GetValues(typeof(PrintingSystemCommand))) {
                if(((PrintingSystemCommand)command).ToString().StartsWith("Export") && ((PrintingSystemCommand)command).ToString() != "ExportXps" /* does not work for this (v17.1) */) {
                    cOutputType.Items.Add(command);
                }
            }
            // Added as a plain string, so the list holds enum values plus one string. Only the
            // item text is used, for example by UpdateFilePathPatternPreview.
            cOutputType.Items.Add("ExportPpt"); // not included in v17.1 library :-(
            cOutputType.SelectedItem = PrintingSystemCommand.ExportPdf;

            // The fixed sample date only builds the labels, so each label shows what its format
            // gives for that day. The format string itself is stored as ItemData and copied into
            // cOutputToFilePattern when picked.
            var dateX = DateTime.Parse("2014-12-31");
            string dateFormatX = "yyyy-MM-dd_HH-mm";
            QSComboItem item = new QSComboItem(Guid.Empty, "Minute (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);
            dateFormatX = "yyyy-MM-dd";
            item = new QSComboItem(Guid.Empty, "Date (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);
            dateFormatX = "yyyy-ww";
            item = new QSComboItem(Guid.Empty, "Year_Week (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);
            dateFormatX = "yyyy_MM";
            item = new QSComboItem(Guid.Empty, "Year_Month Numeric (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);
            dateFormatX = "yyyy_MMM";
            item = new QSComboItem(Guid.Empty, "Year_Month Name (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);
            dateFormatX = "yyyy_q";
            item = new QSComboItem(Guid.Empty, "Year_Quarter (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);
            dateFormatX = "yyyy";
            item = new QSComboItem(Guid.Empty, "Year (" + GeneralUtil.GetFormattedDateTime(dateX, dateFormatX) + ")", dateFormatX, null);
            cPatternPicker.Items.Add(item);

            // The same item objects go into both unit pickers. Their ItemData tokens "<TN>",
            // "<TNW>" and "<TNM>" are copied into the hidden TNUnit boxes that
            // DynamicTimeRangeDefinition reads.
            item = new QSComboItem(Guid.Empty, "Today's Date", "<TN>", null);

            cWindowStartUnitPicker.Items.Add(item);
            cWindowEndUnitPicker.Items.Add(item);
            item = new QSComboItem(Guid.Empty, "First day in this Week", "<TNW>", null);

            cWindowStartUnitPicker.Items.Add(item);
            cWindowEndUnitPicker.Items.Add(item);
            item = new QSComboItem(Guid.Empty, "First day in this Month", "<TNM>", null);

            cWindowStartUnitPicker.Items.Add(item);
            cWindowEndUnitPicker.Items.Add(item);
            // Each PDS item's ItemData is an int level, read in
            // cReportPDSName_SelectedIndexChanged. SelectedIndex 0 needs at least one data set in
            // the list.
            Util.GeneralUtil.FillComboWithPDSInfo(gMainDataSet.PDSTableList, cReportPDSName);
            cReportPDSName.SelectedIndex = 0;
            Util.GeneralUtil.FillComboWithTimeUnitsInfo(Workspace, cCompletionReportTimeUnit);
            if(cCompletionReportTimeUnit.Properties.Items.Count > 0)
                cCompletionReportTimeUnit.SelectedIndex = cCompletionReportTimeUnit.Properties.Items.Count - 1; // last = highest 
        }

        private void UpdateFilePathPatternPreview() {
            // The file extension is the output type text without "Export", in lower case. For
            // example, "ExportPdf" gives "pdf" for the live example.
            string reportExtension = cOutputType.Text.Replace("Export", "").ToLower();
            cLabelPatternLiveExample.Text = ReportManager.GetFullPathFromPattern("", cOutputToFileName.Text, cOutputToFilePattern.Text, reportExtension);
        }

        private void UpdateDynamicTimeRangePreview() {
            string sStart = "Date: ";
            // Uses the hidden token boxes and the offset texts (designer defaults -100 and 100).
            // Time-now comes from the workspace, and the data's first and last day are also passed
            // in.
            DynamicTimeRangeDefinition drd = new DynamicTimeRangeDefinition(cWindowStartTNUnit.Text, cWindowStartOffset.Text, cWindowEndTNUnit.Text, cWindowEndOffset.Text);
            var dStart = drd.GetStartDate(Workspace.TimeNowDateEvaluated, gMainDataSet.PDSTableList.Day_First);
            var dEnd = drd.GetEndDate(Workspace.TimeNowDateEvaluated, gMainDataSet.PDSTableList.Day_Last);
            // When no date comes back, the label keeps its previous text.
            if(dStart != null)
                cLabelWindowStartDate.Text = sStart + dStart.Value.ToShortDateString();
            if(dEnd != null)
                cLabelWindowEndDate.Text = sStart + dEnd.Value.ToShortDateString();
        }

        private string GetControlValues() {
            // Copied onto the layout because the check box has no "x" Tag, so SerializeFormToXML,
            // which gathers only controls tagged "x", would leave it out.
            ReportLayout.UseActiveFilter = cUseActiveFilterCheckEdit.Checked;
            return XMLSerialization.SerializeFormToXML(this, "x").InnerXml;
        }

        /// <summary>
        /// A blank name cancels the Finish click, so the wizard stays open, and FinishedClicked is
        /// false. Otherwise the control XML, description and caption are written to the working
        /// ReportLayout and FinishedClicked tells the caller to keep it.
        /// </summary>
        private void cWizardControl_FinishClick(object sender, CancelEventArgs e) {
            var fnd = gObjectDataList.Find( ReportLayout );
            if(string.IsNullOrEmpty(cReportObjectName.Text)) {
                System.Windows.Forms.MessageBox.Show("Blank report name is not allowed. Please choose a different name" , "Blank report name" ,System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                FinishedClicked = false;
                e.Cancel = true;
            } else {
                ReportLayout.ControlXML = GetControlValues();
                ReportLayout.Description = cReportObjectDescription.Text;
                ReportLayout.Caption = cReportObjectName.Text;
                FinishedClicked = true;
            }
        }

        private void cWizardControl_CancelClick(object sender, CancelEventArgs e) {
            // if cancel dialog: check if it has been changed and ask if it needs to be saved before exiting:
            ReportLayout rptLayout = ReportManager.GetReportLayout( this, (ReportLayout)ReportLayout.Clone( ReportLayout.CreatedBy ) );  // get a snapshot of current layout design
            if(!rptLayout.IsEqual((UserData)OriginalReportLayout)) {
                var result = System.Windows.Forms.MessageBox.Show("The Report contains unsaved changes. Do you want to save the changes ? ", "Cancel Vizard", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                // Answering Yes counts as finishing. The snapshot then replaces
                // OriginalReportLayout, so that property exposes the saved state. If nothing
                // changed, or on No, FinishedClicked is false.
                FinishedClicked = result == System.Windows.Forms.DialogResult.Yes;
                if(FinishedClicked)
                    OriginalReportLayout = ReportManager.GetReportLayout( this, (ReportLayout)ReportLayout.Clone( ReportLayout.CreatedBy ));  // get a snapshot of current layout design
            } else {
                FinishedClicked = false;
            }
        }

        private void cBtnHeaderFooter_Click(object sender, System.EventArgs e) {
            PageHeaderFooter pageHeaderFooter = new PageHeaderFooter();
        }

        #endregion
        #region Properties

        public BRAVEBEX.Proteus.Configuration.Workspace Workspace { get; set; }

        public MainDataSet MainDataSet {
            get {
                return gMainDataSet;
            }
            set {
                gMainDataSet = value;
            }
        }

        /// <summary>
        /// Set by Finish, or by answering Yes to the unsaved-changes prompt on Cancel.
        /// </summary>
        public bool FinishedClicked {
            get {
                return gFinishedClicked;
            }
            set {
                gFinishedClicked = value;
            }
        }

        /// <summary>
        /// The layout passed to the constructor (null for a new report), unless Cancel with Yes
        /// replaced it with a snapshot.
        /// </summary>
        public ReportLayout OriginalReportLayout { get; private set; }

        /// <summary>
        /// The working copy that every page and handler edits.
        /// </summary>
        public ReportLayout ReportLayout { get; set; }

		/// <summary>
		/// Filled when the custom designer closes. StartCustomDesigner loads it in preference to
		/// the strings stored in ReportLayout.Reports.
		/// </summary>
		public List<XtraReport> Reports { get; set; }
		#endregion

		FolderHierarchyDataList gObjectDataList;
		bool gFinishedClicked = false;
        ReportEditMode gReportEditMode = ReportEditMode.New;
        MainDataSet gMainDataSet = null;

        /// <summary>
        /// Each page Tag reads "title;types", where types is a comma list of report types. A ";" is
        /// appended so that a Tag without types splits to an empty second part, and that page shows
        /// for every type. Matching is a case-insensitive substring test. Numbering starts at 2
        /// because the welcome page is step 1. For "tabular" in page order: wizardPage4 becomes
        /// Step 2, the output page Step 3, filter Step 4, layout Step 5, time range Step 6 and
        /// title Step 7, while the histogram and custom pages are hidden.
        /// </summary>
        private void SetPageVisibility() {
            try {
                int stepNumber = 2;
                for(int iPage = 0; iPage < cWizardControl.Pages.Count; iPage++) {
                    if(cWizardControl.Pages[iPage] is WizardPage) {
                        WizardPage page = (WizardPage)cWizardControl.Pages[iPage];
                        string sTag = (page.Tag == null ? ";" : page.Tag.ToString() + ";");
                        string[] sAssignedPropList = sTag.Split(new char[] { ';' });
                        string reportType = sAssignedPropList[1];
                        page.Visible = ((reportType == "") || (reportType.ToUpper().Contains(cReportType.EditValue.ToString().ToUpper())));
                        if(page.Visible) {
                            page.Text = string.Format(sAssignedPropList[0], stepNumber);
                            stepNumber++;
                        }
                    }
                }
            }
            catch(Exception ex) {
                // Errors are logged rather than thrown, so the wizard stays usable with the pages
                // as they were.
                BRAVEBEX.QA.Log.AddLogMessage( GetLogSource(), LogInfoType.Error, "Error in SetPageVisibility: " + GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }

        /// <summary>
        /// "custom" and unknown types give the default value 0.
        /// </summary>
        private FolderType GetFolderType(string pReportType) {
            FolderType ret = 0;
            if(!string.IsNullOrEmpty(pReportType)) {
                switch(pReportType) {
                case "tabular":
                    ret = FolderType.GridLayout; //or Gantt Layout
                    break;
                case "histogram":
                    ret = FolderType.HistogramLayout;
                    break;
                case "pivot":
                    ret = FolderType.PivotLayout;
                    break;
                case "completion":
					ret = FolderType.CompletionReportLayout;
					break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Loads the stored layouts that match the report type into the layout tree. For "custom"
        /// the tree gets an empty list. Returns false only for a null or empty type.
        /// </summary>
        private bool BuildLayoutObjectTree(string pReportType) {
            bool ret = false;
            var folderType = GetFolderType(pReportType);
            if(!string.IsNullOrEmpty(pReportType)) {
                var layoutList = new UserDataList();
                switch(pReportType) {
                    case "tabular":
                        var gridlayouts = Repository.Current.Storage.GetGridLayouts(Workspace);
                        foreach(GridLayout layout in gridlayouts)
                            layoutList.AddUserData((UserData)layout);
                        break;
                    case "histogram":
                        var histolayouts = Repository.Current.Storage.GetHistogramLayouts( Workspace);
                        foreach(HistogramLayout layout in histolayouts)
                            layoutList.AddUserData((UserData)layout);
						break;
                    case "pivot":
                        var pivotlayouts = Repository.Current.Storage.GetPivotLayouts( Workspace);
                        foreach(PivotLayout layout in pivotlayouts)
                            layoutList.AddUserData((UserData)layout);
						break;
                    case "completion":
						var completionlayouts = Repository.Current.Storage.GetCompletionReportLayouts(Workspace);
						foreach(CompletionReportLayout layout in completionlayouts)
							layoutList.AddUserData((UserData)layout);
						break;
				}
                gLayoutObjectTree.Init( folderType, layoutList, GetLogSource() );
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// The Gantt expand options show only for "tabular". This method also initializes the
        /// layout tree with an empty list, so it must run before BuildLayoutObjectTree, which fills
        /// that tree.
        /// </summary>
        private bool ShowHideControls(string pReportType) {
            bool ret = false;
            var folderType = GetFolderType(pReportType);
            if(!string.IsNullOrEmpty(pReportType)) {
                var layoutList = new UserDataList();
                switch(pReportType) {
                    case "tabular":
                        cLabelGanttExpandSubLevels.Visible = true;
                        cGanttExpandSubLevels.Visible = true;
                        cLabelGanttExpandGroups.Visible = true;
                        cGanttExpandGroups.Visible = true;
                        break;
                    case "histogram":
                        cLabelGanttExpandSubLevels.Visible = false;
                        cGanttExpandSubLevels.Visible = false;
                        cLabelGanttExpandGroups.Visible = false;
                        cGanttExpandGroups.Visible = false;
                        break;
                    case "pivot":
                        cLabelGanttExpandSubLevels.Visible = false;
                        cGanttExpandSubLevels.Visible = false;
                        cLabelGanttExpandGroups.Visible = false;
                        cGanttExpandGroups.Visible = false;
                        break;
                    case "completion":
                        cLabelGanttExpandSubLevels.Visible = false;
                        cGanttExpandSubLevels.Visible = false;
                        cLabelGanttExpandGroups.Visible = false;
                        cGanttExpandGroups.Visible = false;
                        break;
                    case "custom":
                        cLabelGanttExpandSubLevels.Visible = false;
                        cGanttExpandSubLevels.Visible = false;
                        cLabelGanttExpandGroups.Visible = false;
                        cGanttExpandGroups.Visible = false;
                        break;
                }
                gLayoutObjectTree.Init( folderType, layoutList, GetLogSource() );
                ret = true;
            }
            return ret;
        }

        private void DoReport(string pReportType) {
            SetPageVisibility();
            string ss = "";
            switch(gReportEditMode) {
                case ReportEditMode.Edit:
                    ss = "Edit Report '[REPORTNAME]'";
                    break;
                case ReportEditMode.New:
                    ss = "Create New Report";
                    break;
            }
            // In edit mode with caption "Sales" and type "pivot", the title becomes "Edit Report
            // 'Sales' [type=pivot]".
            ss = ss.Replace("[REPORTNAME]", ReportLayout.Caption);
            this.Text = ss + " [type=" + pReportType + "]";
            ShowHideControls(pReportType);
            BuildLayoutObjectTree(pReportType);
        }

        public string ReportType {
            get {
                return (string)cReportType.EditValue;
            }
        }

        private void cReportType_EditValueChanged(object sender, EventArgs e) {
            DoReport(ReportType);
        }

        private void cBtnBrowseFolder_Click(object sender, EventArgs e) {
            if(folderBrowserDialog1.ShowDialog(this) == DialogResult.OK) {
                cOutputToFilePath.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void cOutputTo_EditValueChanged(object sender, EventArgs e) {
            // The radio items (screen, printer, mail, file) are in the same order as the tab
            // pages, so the index maps one to one.
            cTabOutputTo.SelectedTabPageIndex = cOutputTo.SelectedIndex;
        }

        private void cBtnPreview_Click(object sender, EventArgs e) {
            // Preview always passes "screen", whatever destination is chosen. The control XML is
            // refreshed first, so handlers see the current form state.
            var layout = ReportManager.GetReportLayout(this, ReportLayout);
            layout.ControlXML = GetControlValues();
            var pArgs = new ReportWizard.ReportWizardPreviewClickEventArgs(layout, "screen"); 
			if(PreviewClick != null)
                PreviewClick.Invoke(this, ref pArgs);
        }

        public delegate void ReportWizardPreviewClickEventHandler(object sender, ref ReportWizardPreviewClickEventArgs e);

        /// <summary>
        /// The handler gets the arguments by ref, so it may replace them.
        /// </summary>
        public event ReportWizardPreviewClickEventHandler PreviewClick;

        public class ReportWizardPreviewClickEventArgs {
            private ReportLayout gReportLayout;
            private string gOutputTo;

            public ReportWizardPreviewClickEventArgs(ReportLayout pReportLayout, string pOutputTo) {
                gReportLayout = pReportLayout;
                gOutputTo = pOutputTo;
            }

            public ReportLayout ReportLayout {
                get { return gReportLayout; }
                // Assigning ReportLayout after construction has no effect.
                set { } // Can only be set in constructor
            }

            public string OutputTo {
                get { return gOutputTo; }
                set { gOutputTo = value; }
            }
        }

        private void cBtnRunReport_Click(object sender, EventArgs e) {
            var layout = ReportManager.GetReportLayout(this, ReportLayout);
            layout.ControlXML = GetControlValues();
            // Unlike Preview, Run passes the chosen destination value.
            string outputTo = cOutputTo.EditValue.ToString();
            var pArgs = new ReportWizard.ReportWizardPreviewClickEventArgs(layout, outputTo);
            if(PreviewClick != null)
                PreviewClick.Invoke(this, ref pArgs);
        }

        private void cWaterMarkType_SelectedIndexChanged(object sender, EventArgs e) {
            // The text panel shows only for "<Custom>". Named choices copy their name into the
            // text, "<None>" clears it, and "<Custom>" keeps the current text for editing.
            cWaterMarkPanel.Visible = cWaterMarkType.Text.ToUpper() == "<CUSTOM>";
            if(!cWaterMarkType.Text.StartsWith("<"))
                cWaterMarkText.Text = cWaterMarkType.Text;
            else if(cWaterMarkType.Text.ToUpper() == "<NONE>")
                cWaterMarkText.Text = "";
        }

        private void cTimeRangeType_SelectedIndexChanged(object sender, EventArgs e) {
            // "layout" hides both tabs. Otherwise the radio index picks the tab: 0 dynamic, 1
            // absolute.
            if(cTimeRangeType.EditValue?.ToString() == "layout")
                cTabTimeRangeType.Visible = false;
            else {
                cTabTimeRangeType.Visible = true;
                cTabTimeRangeType.SelectedTabPageIndex = cTimeRangeType.SelectedIndex;
            }
        }

        private void cOutputToFilePath_TextChanged(object sender, EventArgs e) {
            // Saved on every change, so the next wizard opens with the last path.
            RegistrySettings.SetValue("ReportWizardPath", cOutputToFilePath.Text);
        }

        private void cPatternPicker_SelectedIndexChanged(object sender, EventArgs e) {
            var selectedItem = (QSComboItem)cPatternPicker.SelectedItem;
            // The hidden pattern box holds the format that is serialized and used for the live
            // example.
            cOutputToFilePattern.Text = selectedItem.ItemData.ToString();
            UpdateFilePathPatternPreview();
        }

        private void cOutputType_SelectedIndexChanged(object sender, EventArgs e) {
            UpdateFilePathPatternPreview();
        }

        private void cOutputToFileName_TextChanged(object sender, EventArgs e) {
            UpdateFilePathPatternPreview();
        }

        private void cWindowStartUnitPicker_SelectedIndexChanged(object sender, EventArgs e) {
            var selectedItem = (QSComboItem)cWindowStartUnitPicker.SelectedItem;
            cWindowStartTNUnit.Text = selectedItem.ItemData.ToString();
            UpdateDynamicTimeRangePreview();
        }

        private void cWindowEndUnitPicker_SelectedIndexChanged(object sender, EventArgs e) {
            var selectedItem = (QSComboItem)cWindowEndUnitPicker.SelectedItem;
            cWindowEndTNUnit.Text = selectedItem.ItemData.ToString();
            UpdateDynamicTimeRangePreview();
        }

        private void cWizardControl_SelectedPageChanging(object sender, WizardPageChangingEventArgs e) {
            // Runs on each page change, because the output and data pages are shared by all report
            // types and only their panels differ.
            cPivotModePanel.Visible = cReportType.EditValue.ToString() == "pivot";
            cTabularModePanel.Visible = cReportType.EditValue.ToString() == "tabular";
        }

        private void cWindowStartOffset_Leave(object sender, EventArgs e) {
            UpdateDynamicTimeRangePreview();
        }

        private void cWindowEndOffset_Leave(object sender, EventArgs e) {
            UpdateDynamicTimeRangePreview();
        }

        private void cCompletionReportTimeUnit_SelectedIndexChanged(object sender, EventArgs e) {
            var selectedItem = (QSComboItem)cCompletionReportTimeUnit.SelectedItem;
            // The hidden box keeps the chosen unit's format string for serialization.
            cCompletionReportTimeUnitFormatString.Text = selectedItem.ItemData.ToString();
        }

        private void gFilterObjectTree_ItemNodeClick(object sender, ObjectTree.ObjectTreePopupMenuItemClickEventArgs e) {

        }

        private void gLayoutObjectTree_ItemNodeClick(object sender, ObjectTree.ObjectTreePopupMenuItemClickEventArgs e) {

        }

 
        private void ReportPicture_Click(object sender, EventArgs e) {
            // The picture Tags use the same values as the report-type radio items, so a click
            // selects that type.
            cReportType.EditValue = ((Control)sender).Tag;
        }

        private void cReportPDSName_SelectedIndexChanged(object sender, EventArgs e) {
            var selectedItem = (QSComboItem)cReportPDSName.SelectedItem;
            // ItemData holds the data set's level, which is stored in the hidden box and limits
            // the completion reports offered.
            int level = (int)selectedItem.ItemData;
            cReportPDSLevel.Text = level.ToString();
            Util.GeneralUtil.FillComboWithReportsForLevelN(level, Workspace, cCompletionReportTitle);
        }

        private void cReportType_SelectedIndexChanged(object sender, EventArgs e) {
            // The small header picture copies the welcome page icon of the chosen type. Page setup
            // is hidden for custom reports.
            cReportTypeWizardPicture.Image = FindImageFromReportType(cReportType.EditValue.ToString());
            cSetReportPageSetup.Visible = cReportType.EditValue.ToString().ToLower().CompareTo("custom") != 0;
        }

        private System.Drawing.Image FindImageFromReportType(string pLookForTag) {
            // Returns null if no PictureBox on the welcome page has that Tag.
            foreach(var x in cWelcomeWizardPage.Controls) {
                if(x is PictureBox && ((PictureBox)x).Tag.ToString() == pLookForTag) {
                    return ((PictureBox)x).Image;
                }
            }
            return null;
        }

        private void cBtnClearFilter_Click(object sender, EventArgs e) {
            // Empties only the displayed name and the hidden reference box.
            cFilterName.Text = "";
            cFilterRef.Text = "";
        }

        public string GetLogSource() {
            if(Workspace != null)
                return Workspace.Title;
            else
                return "";
        }

		#region DevExpress StartDesigner, Save, Load
		/// <summary>
		/// Null means no designer window is open. StartCustomDesigner creates it, and
		/// vDesigner_FormClosing resets it.
		/// </summary>
		Garlevan.Reporting.Designer.Designer gDesigner = null;
        // called from button click
        private void StartCustomDesigner() {
            var savedCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // A second click only activates the open designer.
            if(gDesigner == null) {
                gDesigner = new Garlevan.Reporting.Designer.Designer( true );
                // clear out the locks from the native DX values for the HeaderFooter object, so the BrickDesigner can edit the footer
                ReportLayout.ReportHeaderFooter.FooterLeftLock = false;
                ReportLayout.ReportHeaderFooter.FooterRightLock = false;
				gDesigner.Init(ReportLayout.ReportHeaderFooter, Workspace.PrinterPageSettings, Workspace.Title, Repository.Current.Storage.GetReportImages().Select(v =>v.GetImage()).ToArray() );

                // Three hidden parameters, ReportTitle, WorkspaceName and FilterText, are given to
                // the designer. Only ReportTitle takes real values, the layout description and
                // caption, with placeholder text when they are empty.
                var parameterCollection = new DevExpress.XtraReports.Parameters.ParameterCollection();
                var parameterX = new DevExpress.XtraReports.Parameters.Parameter();
				parameterX.Name = "ReportTitle";
				if( string.IsNullOrEmpty( ReportLayout.Description ) )
					parameterX.Description = "The title of the report (to be set at runtime)";
				else
					parameterX.Description = ReportLayout.Description;
				if( string.IsNullOrEmpty( ReportLayout.Caption ) )
					parameterX.Value = "Report Title will be given here at runtime...";
				else
					parameterX.Value = ReportLayout.Caption;
				parameterX.Visible = false;
				parameterCollection.Add( parameterX );

				parameterX = new DevExpress.XtraReports.Parameters.Parameter();
				parameterX.Name = "WorkspaceName";
				parameterX.Description = "The name of the workspace (to be set at runtime)";
				parameterX.Value = "Workspace Name (later)";
				parameterX.Visible = false;
				parameterCollection.Add( parameterX );

				parameterX = new DevExpress.XtraReports.Parameters.Parameter();
				parameterX.Name = "FilterText";
				parameterX.Description = "The filter string used to filter source data used in report (to be set at runtime)";
				parameterX.Value = "Filter String (later)";
				parameterX.Visible = false;
				parameterCollection.Add( parameterX );

				gDesigner.ParameterCollection = parameterCollection;  // must be set before report is loaded/created
				// The designer is bound to the data set without an active filter list.
				gDesigner.BindingSource.DataSource = MainDataSet.GetFilteredPDSDataSet(null);
                
                // Reports from an earlier designer session in this wizard come before the designs
                // saved in ReportLayout. Only when both are empty does a default report load.
                if((Reports != null) && (Reports.Count > 0)) {
                    foreach(XtraReport xr in Reports) {
						if(xr is PSXtraReport && ((PSXtraReport)xr).ReportHeaderFooter != null) {
							// clear these values as the Designer can not edit the footer with a lock in place
							((PSXtraReport)xr).ReportHeaderFooter.FooterLeftLock = false;
							((PSXtraReport)xr).ReportHeaderFooter.FooterRightLock = false;
						}
						// finalize - array of reports into designer
						gDesigner.LoadReport(xr);
                        // make so that these params never shows on the params dialog - hide them
                        foreach(var param in xr.Parameters) {
                            param.Visible = false;
                        }
                    }
                } else {
					// take it from the ReportLayout implicit parameters instead, and only if something has been created otherwise - else create a default template 
					if (ReportLayout.Reports.Count > 0)
					{
						foreach (string reportaString in ReportLayout.Reports)
						{
							XtraReport xr = Garlevan.Reporting.Designer.Designer.CreateReportFromString(reportaString);
							if(xr is PSXtraReport && ((PSXtraReport)xr).ReportHeaderFooter != null) {
								// clear these values as the Designer can not edit the footer with a lock in place
								((PSXtraReport)xr).ReportHeaderFooter.FooterLeftLock = false;
								((PSXtraReport)xr).ReportHeaderFooter.FooterRightLock = false;
							}
							// A design that fails to load shows an error and the loop goes on with
							// the next one.
							try
							{
								// finalize - array of reports into designer
								gDesigner.LoadReport(xr);
								// make so that these params never shows on the params dialog - hide them
								foreach (var param in xr.Parameters)
									param.Visible = false;
							}
							catch (Exception ex)
							{
								System.Windows.Forms.MessageBox.Show("An error occurred when opening the report design: " + ex.Message.ToString(), "Error in Report Definition", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
							}
						}
					}
					else
					{
						gDesigner.LoadDefaultReport();
					}
                }
                // The closing handler keeps the edited reports in Reports.
                gDesigner.FormClosing += vDesigner_FormClosing;
				gDesigner.Show();
            } else
                gDesigner.Activate();
            Cursor.Current = savedCursor;
        }

        private void vDesigner_FormClosing(object sender, FormClosingEventArgs e) {
            if(gDesigner != null)
            {
                // Taken before the reference is cleared, so a later designer session reloads these
                // reports.
                Reports = gDesigner.GetReports();
            }

            gDesigner = null;
        }

        private void gStartCustomReportDesigner_Click(object sender, EventArgs e) {
            StartCustomDesigner();
        }

        public static void SetDataSource(MainDataSet pMainDataSet, XtraReport pXtraReport, ActiveFilterStringList pActiveFilterStringList) {
            // The filtered data set is wrapped in a BindingSource with an empty data member, then
            // bound to the report.
            var oPDSViewBindingSource = new BindingSource(pMainDataSet.GetFilteredPDSDataSet(pActiveFilterStringList), "");
            Designer.SetDataSource(pXtraReport, oPDSViewBindingSource);
        }
        #endregion

        private void UseActiveFilter( bool pUseActiveFilter ) {
            // When the active filter is used, the manual filter controls are disabled.
            gFilterObjectTree.Enabled = !pUseActiveFilter;
            cFilterName.Enabled = !pUseActiveFilter;
            cFilterRef.Enabled = !pUseActiveFilter;
            cLabelFilterInfo.Enabled = !pUseActiveFilter;
        }

        private void cUseActiveFilterCheckEdit_CheckedChanged(object sender, EventArgs e) {
            UseActiveFilter( cUseActiveFilterCheckEdit.Checked );
        }
        #region HeaderFooter
        private void cSetReportHeaderAndFooter_Click(object sender, EventArgs e) {
            try {
                // The form receives the six lock flags of the current header/footer.
                HeaderFooterForm headerFooterForm = new HeaderFooterForm(ReportLayout.ReportHeaderFooter.HeaderLeftLock, ReportLayout.ReportHeaderFooter.HeaderMiddleLock, ReportLayout.ReportHeaderFooter.HeaderRightLock, ReportLayout.ReportHeaderFooter.FooterLeftLock, ReportLayout.ReportHeaderFooter.FooterMiddleLock, ReportLayout.ReportHeaderFooter.FooterRightLock);
                headerFooterForm.EditValue = ReportLayout.ReportHeaderFooter.ToDXHeaderFooter();
				headerFooterForm.Images = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();

				if(headerFooterForm.ShowDialog(this) == DialogResult.OK) {
                    // The layout's header/footer is replaced only on OK, converted back from the
                    // dialog's PageHeaderFooter. Errors are logged and shown.
                    ReportLayout.ReportHeaderFooter = ReportHeaderFooter.FromDXHeaderFooter((PageHeaderFooter)headerFooterForm.EditValue);
                }
            }
            catch(Exception ex) {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.Error, "Error showing Report Header Footer form:\r\n" + ex.ToString());
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        private void cTimeRangeType_EditValueChanged(object sender, EventArgs e) {
            cTabTimeRangeType.Visible = cTimeRangeType.EditValue.ToString() != "layout";
            cWizardControl.Refresh();
        }

		/// <summary>
		/// Converts hundredths of an inch to tenths of a millimeter when the current region uses the metric system; otherwise returns the value unchanged.
		/// </summary>
		/// <param name="pHundredthsOfAnInch"></param>
		/// <returns></returns>
		private int GetUnitsFromhundredthsOfAnInch( double pHundredthsOfAnInch ) {
			// In a metric region, 100 hundredths of an inch (1 inch) gives 254. The cast
			// truncates, so 33 gives 83.
			if( System.Globalization.RegionInfo.CurrentRegion.IsMetric )
				return (int)( (double)pHundredthsOfAnInch * 2.54 );//2.54 =  centimeters in one inch
			else
				return (int)pHundredthsOfAnInch;
		}

		private void cSetReportPageSetup_Click( object sender, EventArgs e ) {
			PageSetupDialog psd = new PageSetupDialog();
			psd.Document = new PrintDocument();
			var pgs = new System.Drawing.Printing.PageSettings( psd.PrinterSettings );
			psd.PageSettings = pgs;

			pgs.Landscape = ReportLayout.PrinterPageSettings.Landscape;
			// A margin of -1 counts as unset and keeps the dialog's default.
			if( ReportLayout.PrinterPageSettings.MarginBottom != -1)
				pgs.Margins.Bottom = GetUnitsFromhundredthsOfAnInch( ReportLayout.PrinterPageSettings.MarginBottom);
			if( ReportLayout.PrinterPageSettings.MarginTop != -1)
				pgs.Margins.Top = GetUnitsFromhundredthsOfAnInch( ReportLayout.PrinterPageSettings.MarginTop );
			if( ReportLayout.PrinterPageSettings.MarginLeft != -1)
				pgs.Margins.Left = GetUnitsFromhundredthsOfAnInch( ReportLayout.PrinterPageSettings.MarginLeft );
			if( ReportLayout.PrinterPageSettings.MarginRight != -1 )
				pgs.Margins.Right = GetUnitsFromhundredthsOfAnInch( ReportLayout.PrinterPageSettings.MarginRight );
			// The paper size is replaced only when a name is stored and differs from the printer's
			// current one, using the stored width and height.
			if( ReportLayout.PrinterPageSettings.PaperSizeName != null &&
				ReportLayout.PrinterPageSettings.PaperSizeName != pgs.PaperSize.PaperName )
				pgs.PaperSize = new PaperSize(
					ReportLayout.PrinterPageSettings.PaperSizeName, 
					ReportLayout.PrinterPageSettings.PaperSizeWidth, 
					ReportLayout.PrinterPageSettings.PaperSizeHeight );
			if( ReportLayout.PrinterPageSettings.PaperSource != null &&
				ReportLayout.PrinterPageSettings.PaperSource != pgs.PaperSource.SourceName )
				pgs.PaperSource.SourceName = ReportLayout.PrinterPageSettings.PaperSource;

			var dlgResult = psd.ShowDialog( this );
			// On OK the settings are copied back as PageSettings reports them. Cancel leaves the
			// layout unchanged.
			if( dlgResult == DialogResult.OK ) {
				ReportLayout.PrinterPageSettings.PaperSizeName = pgs.PaperSize.PaperName;
				ReportLayout.PrinterPageSettings.PaperSizeWidth = pgs.PaperSize.Width;
				ReportLayout.PrinterPageSettings.PaperSizeHeight = pgs.PaperSize.Height;
				ReportLayout.PrinterPageSettings.Landscape = pgs.Landscape;
				ReportLayout.PrinterPageSettings.MarginBottom = pgs.Margins.Bottom;
				ReportLayout.PrinterPageSettings.MarginTop = pgs.Margins.Top;
				ReportLayout.PrinterPageSettings.MarginLeft = pgs.Margins.Left;
				ReportLayout.PrinterPageSettings.MarginRight = pgs.Margins.Right;
				ReportLayout.PrinterPageSettings.PaperSource = pgs.PaperSource.SourceName;
			}
		}

		private void DoDisableReportHeaderFooter() {
			// The check box is the inverse of GenerateReportHeaderFooter, and the header/footer
			// button is enabled only when they are generated.
			cDisableReportHeaderFooterCheckEdit.Checked = !ReportLayout.GenerateReportHeaderFooter;
			cSetReportHeaderAndFooter.Enabled = ReportLayout.GenerateReportHeaderFooter;
		}

		private void cDisableReportHeaderFooterCheckEdit_CheckedChanged( object sender, EventArgs e ) {
			// Written straight to the layout because this check box has no "x" Tag and is not in
			// the XML.
			ReportLayout.GenerateReportHeaderFooter = !cDisableReportHeaderFooterCheckEdit.Checked;
			cSetReportHeaderAndFooter.Enabled = ReportLayout.GenerateReportHeaderFooter;
		}
	}
}
