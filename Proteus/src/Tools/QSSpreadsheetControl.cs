/*
 * A DevExpress spreadsheet user control that is set up from an XML document of control values, can
 * load a workbook file, and is then driven by script expressions. Init reads and evaluates the
 * settings, applies them to the top panel and the spreadsheet view, and opens the load file if one
 * is named. RunInitializeExpression then evaluates the initialize expression once, while
 * ForceRefresh clears the MPP and grid initialization flags and evaluates it again. The hidden
 * path text box holds the workbook path that SetTemplateFile, GetTemplateFile and OpenCurrentFile
 * share. Other helpers clear, search, scroll, add in-place editors, hide comments, autofit columns
 * and copy a grid view's table and column layout into the active worksheet, and several of them
 * log failures as warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using DevExpress.XtraEditors;
using DevExpress.XtraSpreadsheet;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace Proteus.Tools
{
    public partial class QSSpreadsheetControl : DevExpress.XtraEditors.XtraUserControl
    {

        #region Variables and Properties

        private BRAVEBEX.Proteus.Configuration.Data.CompletionReport gCompletionReport = null;
        private BRAVEBEX.Proteus.Data.Data.PDSTable gPDSTable;
        private BRAVEBEX.Proteus.Data.Data.PDSTableList gPDSTableList;

        // general
        private string gEntityID;
        private string gInitializeExpression;
        private string gActionExpression;
        private string gInfoToolTip;
        private string gFileNameLoad;
        private string gFileNameSave;
        private bool gAllowEdit;
        private bool gShowHeaders;
        private bool gShowGrid;
        private bool gShowLoadMenu;
        private bool gShowSaveMenu;
        private bool gShowSaveButton;
        private bool gShowReloadButton;
        private bool gShowFormulaBar;
        private bool gDebugMode;

        /// <summary>
        /// Created with an empty string argument, so the field is never null, even before any table
        /// is chosen.
        /// </summary>
        private Proteus.Data.CompletionTable gCompletionTable = new Proteus.Data.CompletionTable("");
        private int gColumnIndexLeft = 0;
        private int gColumnIndexRight = 0;
        /// <summary>
        /// Fractional zoom step, so 0.1f means ten percent per step.
        /// </summary>
        private float gZoomIncrement = 0.1f;

        /// <summary>
        /// Set by RunInitializeExpression only after the initialize expression has been evaluated
        /// without an exception, which keeps that method from running it a second time.
        /// </summary>
        private bool gHasBeenInitialized = false;
        private bool gCompletionMatrixHasBeenGenerated = false;

        // MPP variables
        private bool gMPPHasBeenInitialized = false;
        private System.Data.DataView gMPPCellsDataView;
        private System.Data.DataView gMPPRowValuesDataView;
        private DevExpress.Spreadsheet.Cell gMPPDataULCell;
        /// <summary>
        /// Column and row lookups that map key objects to sheet indices, with reverse maps from
        /// index back to key or column field information; the MPP and LoadedRows/LoadedColumns
        /// properties share this state.
        /// </summary>
        private Dictionary<object, int> gMPPColumnLookup = new Dictionary<object, int>();
        private Dictionary<object, int> gMPPRowLookup = new Dictionary<object, int>();
        private Dictionary<int, object> gMPPRowIndexLookup = new Dictionary<int, object>();
        private Dictionary<int, ColumnFieldInfo> gMPPColumnIndexLookup = new Dictionary<int, ColumnFieldInfo>();
        private int gMPPColumnKeyOffset = 0;
        private string gMPPField_RowIDFieldName;
        private string gMPPField_ColumnFieldName;
        private string gMPPField_ValueFieldName;
        private string[] gMPPValueFieldNames;
        private string[] gMPPValueFieldDataTypes;
        private string gMPPValueFieldDataType;
        private bool gShowMPPOutOfRangeErrorsInLog = false;
        /// <summary>
        /// Bounds of the loaded MPP block in sheet indices, each starting at -1 until set.
        /// </summary>
        private int gMPPLeftMostColIndex = -1;
        private int gMPPRightMostColIndex = -1;
        private int gMPPTopMostRowIndex = -1;
        private int gMPPBottomMostRowIndex = -1;
        private int gMPPRowSectionColumns = -1;
        public int LeftMostColIndex { get { return gMPPLeftMostColIndex; } }
        public int RightMostColIndex { get { return gMPPRightMostColIndex; } }
        public int TopMostRowIndex { get { return gMPPTopMostRowIndex; } }
        public int BottomMostRowIndex { get { return gMPPBottomMostRowIndex; } }
        /// <summary>
        /// Inclusive count, so a top row of 5 and a bottom row of 14 give 14 - 5 + 1 = 10 loaded
        /// rows.
        /// </summary>
        public int LoadedRows { get { return gMPPBottomMostRowIndex - gMPPTopMostRowIndex + 1; } }
        /// <summary>
        /// Inclusive count in the same way, so columns 2 to 4 give 4 - 2 + 1 = 3.
        /// </summary>
        public int LoadedColumns { get { return gMPPRightMostColIndex - gMPPLeftMostColIndex + 1; } }
        public Dictionary<object, int> MPPColumnLookup { get { return gMPPColumnLookup; } }
        public Dictionary<object, int> MPPRowLookup { get { return gMPPRowLookup; } }


        // CurrentMatrix variables
        private DevExpress.Spreadsheet.Cell gCMDataULCell;

        // Grid variables
        private DevExpress.XtraGrid.Views.Grid.GridView gGridView;
        /// <summary>
        /// Reset to false by ForceRefresh along with the MPP flag so both can be set up again on
        /// the next evaluation.
        /// </summary>
        private bool gGridHasBeenInitialized = false;
        private Dictionary<int, DevExpress.XtraGrid.Columns.GridColumn> gGridColumnLookup = new Dictionary<int, DevExpress.XtraGrid.Columns.GridColumn>();
        private Dictionary<int, int> gGridRowIndexLookup = new Dictionary<int, int>();

        // current single cells stuff
        private int gCurrentRowIndex = -1;
        private int gCurrentColumnIndex = -1;
        private string gCurrentCellSetValueExpression = "";
        private string gCurrentCellSaveValueExpression = "";
        private string gOnSelectionChangeExpression = "";

        // controls
        private System.ComponentModel.IContainer components = null;
        private DevExpress.Utils.ToolTipController cToolTipController;
        private DevExpress.XtraEditors.PanelControl cPanelControl;
        private DevExpress.XtraEditors.SimpleButton cBtnLoad;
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
        private DevExpress.XtraBars.BarToggleSwitchItem cBarItemShowMap;
        private DevExpress.XtraBars.BarButtonItem cBarItemOpenInGoogleMaps;
        private DevExpress.XtraBars.BarSubItem cBarItemGoogleMaps;
        private DevExpress.XtraBars.BarButtonItem cBarItemGoogleMapsMAP;
        private DevExpress.XtraBars.BarButtonItem cBarItemGoogleMapsSATELLITE;
        private DevExpress.XtraBars.BarButtonItem cBarItemGoogleMapsSTREETVIEW;
        private DevExpress.XtraSpreadsheet.SpreadsheetControl cSpreadsheetControl;
        private DevExpress.XtraEditors.TextEdit cXlsPath;
        private DevExpress.XtraEditors.SimpleButton cBtnRefresh;
        private DevExpress.XtraEditors.MemoExEdit cInitializeExpression;
        private DevExpress.XtraEditors.SimpleButton cBtnSave;
        private DevExpress.XtraSpreadsheet.SpreadsheetFormulaBarControl cSpreadsheetFormulaBarControl;
        private DevExpress.XtraEditors.SplitContainerControl cSplitContainerControlTop;
        private DevExpress.XtraSpreadsheet.SpreadsheetNameBoxControl spreadsheetNameBoxControl1;
        private DevExpress.XtraEditors.LabelControl cInfoLabel;

        /// <summary>
        /// Builds the child controls; Init must run afterwards before the configured settings take
        /// effect.
        /// </summary>
        public QSSpreadsheetControl()
        {
            InitializeComponent();
        }

        public DevExpress.XtraSpreadsheet.SpreadsheetControl SpreadsheetControl
        {
            get { return cSpreadsheetControl; }
        }

        /// <summary>
        /// Index 0 of the selection range is its first cell, so for a multi-cell selection this is
        /// the top-left cell of the active worksheet's selection.
        /// </summary>
        public DevExpress.Spreadsheet.Cell CurrentSelectedCell
        {
            get
            {
                return Worksheet.SelectedCell[0];
            }
        }

        public object CurrentSelectedCellValue
        {
            get
            {
                // Reads the value as a plain .NET object through ToObject; the setter writes only
                // the first selected cell, not the whole selection.
                return Worksheet.SelectedCell[0].Value.ToObject();
            }
            set
            {
                Worksheet.SelectedCell[0].SetValue(value);
            }
        }

        public string CurrentSelectedCellNote
        {
            get
            {
                // Gets the text of the first comment on the selected cell, or an empty string when
                // the cell has none; the null-conditional gives null if that first entry is null.
                if (Worksheet.Comments.GetComments(CurrentSelectedCell).Count > 0)
                    return Worksheet.Comments.GetComments(CurrentSelectedCell).ToArray()[0]?.Text;
                else
                    return "";
            }
        }


        #endregion Variables and Properties

        #region Events

        /// <summary>
        /// Expression text that OnSelectionChangeEvent evaluates; an empty or null value turns the
        /// event off.
        /// </summary>
        public string OnSelectionChangeExpression
        {
            get { return gOnSelectionChangeExpression; }
            set { gOnSelectionChangeExpression = value; }
        }
        /// <summary>
        /// Raised from SelectCellFromValue after it moves the selection, so any script in the
        /// expression sees the newly selected cell.
        /// </summary>
        public void OnSelectionChangeEvent()
        {
            if (!String.IsNullOrEmpty(gOnSelectionChangeExpression))
                BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(gOnSelectionChangeExpression);
        }

        #endregion Events

        #region Public Methods

        public void ShowHideInitializeExpression(bool pVisible)
        {
            cInitializeExpression.Visible = pVisible;
        }

        /// <summary>
        /// Makes the sheet holding pCell active first, then scrolls so the column pOffsetColumn
        /// places left of the cell is at the left edge, and, when pTopRow is zero or more, that row
        /// at the top. The sheet switch happens even when the method returns early without
        /// scrolling.
        /// </summary>
        public void ScrollToCell(DevExpress.Spreadsheet.Cell pCell, int pOffsetColumn, int pTopRow)
        {
            SetActiveWorksheetFromCell(pCell);

            // A negative offset means the sheet is activated but no scroll happens.
            if (pOffsetColumn < 0) return;

            int lOffsetCols = pOffsetColumn;
            // Stops when the offset would move left of the first column; a cell in column index 1
            // with offset 2 would need column index -1, so nothing scrolls.
            if (pCell.LeftColumnIndex - lOffsetCols < 0) return;

            // Example: a cell in column index 5 with offset 2 gives a range in column index 3.
            DevExpress.Spreadsheet.Range lRange = pCell.Offset(0, -lOffsetCols);
            if (pTopRow >= 0)
            {
                // Worksheet is the active sheet, so this range comes from whichever sheet is
                // active after the call above; with pTopRow 10 and column index 3 it is the cell
                // at row index 10, column index 3.
                lRange = Worksheet[pTopRow, lRange.LeftColumnIndex];
            }
            Worksheet.ScrollTo(lRange);
        }

        /// <summary>
        /// Clears comments on every worksheet inside one update batch so the control repaints once
        /// at the end.
        /// </summary>
        public void ClearComments()
        {
            try
            {
                SpreadsheetControl.BeginUpdate();

                // Each sheet's own call catches and logs its failure, so an error on one sheet
                // does not stop the loop over the remaining sheets.
                foreach (DevExpress.Spreadsheet.Worksheet lWorksheet in Workbook.Worksheets)
                    ClearComments(lWorksheet);
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in ClearComments()", ex);
            }
            finally
            {
                // EndUpdate in finally keeps the update count balanced even when an exception
                // leaves the loop.
                SpreadsheetControl.EndUpdate();
            }
        }
        public void ClearComments(DevExpress.Spreadsheet.Worksheet pWorksheet)
        {
            try
            {
                pWorksheet.Comments.Clear();
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in ClearComments(Sheet)", ex);
            }
        }

        public void ClearSheet(DevExpress.Spreadsheet.Worksheet pSheet)
        {
            // Clears a fixed block of columns 0 to 10000 and rows 0 to 10000; cells beyond that
            // block are left as they are.
            pSheet.Clear(pSheet.Range.FromLTRB(0, 0, 10000, 10000));
        }
        /// <summary>
        /// Looks the sheet up by zero-based index; any failure, such as an index past the last
        /// sheet, is caught with no log entry.
        /// </summary>
        public void ClearSheet(int pSheetIndex)
        {
            try
            {
                ClearSheet(Workbook.Worksheets[pSheetIndex]);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Leaves the workbook with exactly one worksheet, which is newly added rather than the old
        /// first sheet.
        /// </summary>
        public void Clear()
        {
            try
            {
                // remove all except the start worksheet
                for (int i = Workbook.Worksheets.Count - 1; i > 0; i--)
                    Workbook.Worksheets.RemoveAt(i);
                // The new sheet is added before sheet 0 is removed because a workbook cannot be
                // left with no worksheets.
                Workbook.Worksheets.Add();
                Workbook.Worksheets.RemoveAt(0);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Turns the comment show/hide feature on or off for the whole control, not for one sheet.
        /// </summary>
        public void SetCommentsCapability_ShowHide(bool pEnabled)
        {
            SpreadsheetControl.Options.Behavior.Comment.ShowHide = pEnabled ?
                DevExpress.XtraSpreadsheet.DocumentCapability.Enabled : DevExpress.XtraSpreadsheet.DocumentCapability.Disabled;
        }

        /// <summary>
        /// Searches the sheets in workbook order and stops at the first sheet that has any match,
        /// selecting that sheet's first matching cell; returns null when no sheet has a match.
        /// </summary>
        public DevExpress.Spreadsheet.Cell SelectCellFromValue(string pValue, bool pScrollToCell, int pOffsetColumn, int pTopRow)
        {
            foreach (DevExpress.Spreadsheet.Worksheet lWorksheet in Workbook.Worksheets)
            {
                var lCells = lWorksheet.Search(pValue);

                if (lCells.Count() > 0)
                {
                    // The selection is set on the sheet that matched, before that sheet is made
                    // active, so CurrentSelectedCell below reads from that sheet.
                    lWorksheet.SelectedCell = lCells.First();
                    SetActiveWorksheetFromCell(lCells.First());
                    // Scrolling uses the same offset and top-row rules as ScrollToCell, so a
                    // negative offset activates the sheet but does not scroll.
                    if (pScrollToCell) ScrollToCell(lCells.First(), pOffsetColumn, pTopRow);

                    OnSelectionChangeEvent();

                    // Returns the first cell of the active sheet's selection, which is the match
                    // just selected.
                    return CurrentSelectedCell;
                }
            }
            return null;
        }

        /// <summary>
        /// Attaches a combo box editor to pCellRange on the active worksheet, with its list built
        /// from the values in pFillRange; errors are logged and not rethrown.
        /// </summary>
        public void AddComboBoxToRange(DevExpress.Spreadsheet.Range pCellRange, DevExpress.Spreadsheet.Range pFillRange)
        {
            try
            {
                Worksheet.CustomCellInplaceEditors.Add(pCellRange, DevExpress.Spreadsheet.CustomCellInplaceEditorType.ComboBox,
                    DevExpress.Spreadsheet.ValueObject.FromRange(pFillRange));
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in AddComboboxToRange", ex);
            }
        }
        /// <summary>
        /// Attaches a date editor to the range on the active worksheet, so a different sheet must
        /// be made active first to target it.
        /// </summary>
        public void AddDateEditToRange(DevExpress.Spreadsheet.Range pCellRange)
        {
            try
            {
                Worksheet.CustomCellInplaceEditors.Add(pCellRange, DevExpress.Spreadsheet.CustomCellInplaceEditorType.DateEdit);
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in AddDateEditToRange", ex);
            }
        }
        /// <summary>
        /// Same pattern as the date editor but with a check box, applied only to the active
        /// worksheet.
        /// </summary>
        public void AddCheckBoxToRange(DevExpress.Spreadsheet.Range pCellRange)
        {
            try
            {
                Worksheet.CustomCellInplaceEditors.Add(pCellRange, DevExpress.Spreadsheet.CustomCellInplaceEditorType.CheckBox);
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in AddCheckBoxToRange", ex);
            }
        }

        /// <summary>
        /// Only stores the flag in gShowMPPOutOfRangeErrorsInLog.
        /// </summary>
        public void ShowMPPOutOfRangeErrorsInLog(bool pShowState)
        {
            gShowMPPOutOfRangeErrorsInLog = pShowState;
        }

        /// <summary>
        /// Only stores the expression; nothing is evaluated at this point.
        /// </summary>
        public void SetCurrentCellSetValueExpression(string pExpression)
        {
            gCurrentCellSetValueExpression = pExpression;
        }
        public void SetCurrentCellSaveValueExpression(string pExpression)
        {
            gCurrentCellSaveValueExpression = pExpression;
        }

        #endregion Public Methods

        #region Core

        /// <summary>
        /// Set only from inside this assembly.
        /// </summary>
        public BRAVEBEX.Proteus.Configuration.Workspace Workspace { get; internal set; }
        /// <summary>
        /// The control's document, so loading a file or clearing sheets through this property
        /// changes what the control shows.
        /// </summary>
        public DevExpress.Spreadsheet.IWorkbook Workbook { get { return cSpreadsheetControl.Document; } }
        /// <summary>
        /// Always the active worksheet, so methods that use it act on whichever sheet is active at
        /// the moment of the call.
        /// </summary>
        public DevExpress.Spreadsheet.Worksheet Worksheet { get { return SpreadsheetControl.ActiveWorksheet; } }

        /// <summary>
        /// Reads each setting from the XML control values, evaluates the expression ones, applies
        /// them to the panel and view, and opens the load file if one is named. It does not
        /// evaluate the initialize expression; RunInitializeExpression does that later.
        /// </summary>
        public void Init(string pEntityID, XmlDocument pXmlDocument, BRAVEBEX.Proteus.Data.Data.PDSTableList pPDSTableList)
        {
            gEntityID = pEntityID;
            gPDSTableList = pPDSTableList;

            #region Get properties
            gInitializeExpression = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cInitializeExpression");
            // A value starting with FILE: names a file; the text after the five-character prefix,
            // with fields replaced, is the path, and the file's contents become the expression. If
            // the file does not exist, the FILE: text is kept as the expression.
            if (gInitializeExpression.StartsWith("FILE:"))
            {
                string lFileLocation = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(gInitializeExpression.Substring(5));
                if (System.IO.File.Exists(lFileLocation))
                    gInitializeExpression = System.IO.File.ReadAllText(lFileLocation, System.Text.Encoding.Default);
            }
            // Field replacement runs again on the final text, so fields inside loaded file
            // contents are replaced too.
            gInitializeExpression = BRAVEBEX.Proteus.Configuration.Repository.Current.ReplaceFields(gInitializeExpression);

            // The action expression, tooltip source and save file name are stored without
            // evaluation; only the load file name is evaluated here.
            gActionExpression = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cActionExpression");
            gInfoToolTip = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cInfoToolTip");
            gFileNameLoad = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cFileLoadExpression")) as string;
            gFileNameSave = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cFileSaveExpression");

            // Each flag comes from evaluating its expression and converting the result to a
            // boolean, falling back to the second argument when conversion fails; the first five
            // settings default to true, the four below to false.
            gAllowEdit = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cAllowEditExpression")), true);
            gShowHeaders = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowHeadersExpression")), true);
            gShowGrid = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowGridExpression")), true);
            gShowLoadMenu = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowLoadMenuExpression")), true);
            gShowSaveMenu = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowSaveMenuExpression")), true);
            gShowSaveButton = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowSaveButtonExpression")), false);
            gShowReloadButton = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowReloadButtonExpression")), false);
            gShowFormulaBar = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cShowFormulaBarExpression")), false);
            gDebugMode = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(
                BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(
                BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(pXmlDocument, "cDebugModeExpression")), false);

            // Handle shortcut expressions
            if (!string.IsNullOrEmpty(gInitializeExpression) && !(gInitializeExpression.Contains("<NEWEXPR>")))
                if (!gInitializeExpression.StartsWith(pEntityID + "."))
                    gInitializeExpression = pEntityID + "." + gInitializeExpression;
            #endregion Get properties

            #region Apply properties
            // The memo holds the expression that RunInitializeExpression and ForceRefresh later
            // evaluate, so edits made in it in debug mode change what runs.
            cInitializeExpression.Text = gInitializeExpression;
            cBtnRefresh.Visible = gShowReloadButton;
            cInfoLabel.Visible = gInfoToolTip.Length > 0;
            cInfoLabel.ToolTip = BRAVEBEX.Proteus.Configuration.Repository.Current.Evaluate(gInfoToolTip) as string;
            // When the reload button is hidden, the save button takes its horizontal position so
            // no gap is left.
            if (!cBtnRefresh.Visible)
                cBtnSave.Left = cBtnRefresh.Left;
            cBtnSave.Visible = gShowSaveButton;
            // With no save button, no reload button and no tooltip there is nothing to show, so
            // the whole top panel is hidden.
            if (!gShowSaveButton && !gShowReloadButton && string.IsNullOrEmpty(gInfoToolTip))
                cPanelControl.Visible = false;

            cInitializeExpression.Visible = gDebugMode;
            // The path box and load button are always hidden; the path box still holds the current
            // file path for OpenCurrentFile.
            cXlsPath.Visible = false;
            cBtnLoad.Visible = false;
            cSplitContainerControlTop.Visible = gShowFormulaBar;
            SpreadsheetControl.Options.View.ShowColumnHeaders = gShowHeaders;
            SpreadsheetControl.Options.View.ShowRowHeaders = gShowHeaders;
            // Gridlines apply to the active worksheet only, so sheets activated later keep their
            // own setting.
            Worksheet.ActiveView.ShowGridlines = gShowGrid;
            SpreadsheetControl.ReadOnly = !gAllowEdit;

            // The file opens with pDoRefresh false, so opening it does not evaluate any
            // expression.
            if (!string.IsNullOrEmpty(gFileNameLoad))
            {
                cXlsPath.Text = gFileNameLoad;
                OpenCurrentFile(false);
            }
            #endregion Apply properties
        }

        /// <summary>
        /// Evaluates the initialize expression at most once over the control's life; ForceRefresh
        /// is the way to run it again.
        /// </summary>
        public void RunInitializeExpression()
        {
            try
            {
                if (!gHasBeenInitialized)
                {
                    // evaluate expression
                    if (!string.IsNullOrEmpty(cInitializeExpression.Text))
                        BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(cInitializeExpression.Text);

                    // The flag is set only after evaluation finishes, so if evaluation throws it
                    // stays false and the next call tries again.
                    gHasBeenInitialized = true;
                }
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.WARNING, "Error in RunInitializeExpression: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Clears the MPP and grid initialization flags so that code watching them sets up again,
        /// then evaluates the initialize expression directly. It does not check or change
        /// gHasBeenInitialized, and exceptions from evaluation reach the caller.
        /// </summary>
        public void ForceRefresh()
        {
            if (gMPPHasBeenInitialized) gMPPHasBeenInitialized = false;
            if (gGridHasBeenInitialized) gGridHasBeenInitialized = false;

            if (!string.IsNullOrEmpty(cInitializeExpression.Text))
            {
                BRAVEBEX.Proteus.Util.GeneralUtil.EvaluateAllExpressions(cInitializeExpression.Text);
            }
        }

        /// <summary>
        /// Runs the single-sheet overload on every worksheet and returns the sum of their counts,
        /// or -1 if the loop throws.
        /// </summary>
        public int AutoFitColumns(int pFromColumn, int pToColumn)
        {
            try
            {
                SpreadsheetControl.BeginUpdate();

                int lColumnsFit = 0;
                foreach (DevExpress.Spreadsheet.Worksheet lWorksheet in Workbook.Worksheets)
                    lColumnsFit += AutoFitColumns(lWorksheet, pFromColumn, pToColumn);
                return lColumnsFit;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in AutoFitColumns()", ex);
                return -1;
            }
            finally
            {
                SpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// A negative pFromColumn starts at the column of gCMDataULCell and a negative pToColumn
        /// uses the sheet's last used column; the loop is capped by the smaller of that last used
        /// column and the end column. Returns the number of columns fitted, or -1 on error.
        /// </summary>
        public int AutoFitColumns(DevExpress.Spreadsheet.Worksheet pWorksheet, int pFromColumn, int pToColumn)
        {
            try
            {
                int lLastCol = pToColumn;
                int lFirstCol = pFromColumn;
                if (lFirstCol < 0) lFirstCol = gCMDataULCell.ColumnIndex;
                if (lLastCol < 0) lLastCol = pWorksheet.Columns.LastUsedIndex;

                // This nests inside the caller's BeginUpdate when called from the all-sheets
                // overload; the finally block pairs it with its own EndUpdate.
                SpreadsheetControl.BeginUpdate();

                int lColumnsFit = 0;
                for (int i = lFirstCol; i < Math.Min(pWorksheet.Columns.LastUsedIndex, lLastCol); i++)
                {
                    pWorksheet.Columns[i].AutoFit();
                    lColumnsFit++;
                }
                return lColumnsFit;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in AutoFitColumns(Sheet)", ex);
                return -1;
            }
            finally
            {
                SpreadsheetControl.EndUpdate();
            }
        }

        /// <summary>
        /// Hides comments on every worksheet and returns the total hidden, or -1 if something
        /// throws.
        /// </summary>
        public int HideComments()
        {
            try
            {
                SpreadsheetControl.BeginUpdate();

                int lCommentsHidden = 0;
                foreach (DevExpress.Spreadsheet.Worksheet lWorksheet in Workbook.Worksheets)
                    lCommentsHidden += HideComments(lWorksheet);
                return lCommentsHidden;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in HideComments()", ex);
                return -1;
            }
            finally
            {
                SpreadsheetControl.EndUpdate();
            }
        }
        /// <summary>
        /// Makes every comment on the sheet invisible without deleting it, and returns how many
        /// were hidden, or -1 on error.
        /// </summary>
        public int HideComments(DevExpress.Spreadsheet.Worksheet pWorksheet)
        {
            try
            {
                SpreadsheetControl.BeginUpdate();

                int lCommentsHidden = 0;
                foreach (DevExpress.Spreadsheet.Comment lComment in pWorksheet.Comments)
                {
                    lComment.Visible = false;
                    lCommentsHidden++;
                }
                return lCommentsHidden;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in HideComments(Sheet)", ex);
                return -1;
            }
            finally
            {
                SpreadsheetControl.EndUpdate();
            }
        }

        #endregion Core

        #region File Loading

        /// <summary>
        /// Stores the path in the hidden path box, then opens it; with pDoRefresh true the
        /// initialize expression is evaluated again after loading.
        /// </summary>
        public void SetTemplateFile(string pTemplatePath, bool pDoRefresh)
        {
            cXlsPath.Text = pTemplatePath;
            OpenCurrentFile(pDoRefresh);
        }

        /// <summary>
        /// Returns the path box text, which is the last path set here or by Init, whether or not
        /// the file was found.
        /// </summary>
        public string GetTemplateFile()
        {
            return cXlsPath.Text;
        }

        /// <summary>
        /// A blank path does nothing, a path to a missing file logs a warning, and an existing file
        /// replaces the workbook contents. When pDoRefresh is true, ForceRefresh runs after the
        /// load inside the same update batch.
        /// </summary>
        public void OpenCurrentFile(bool pDoRefresh)
        {
            try
            {
                if (cXlsPath.Text.Trim().Length > 0)
                {
                    if (System.IO.File.Exists(cXlsPath.Text))
                    {
                        SpreadsheetControl.BeginUpdate();

                        Workbook.LoadDocument(cXlsPath.Text);

                        if (pDoRefresh) ForceRefresh();
                    }
                    else
                        BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "File was not found: " + cXlsPath.Text);
                }
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in OpenCurrentFile", ex);
            }
            finally
            {
                SpreadsheetControl.EndUpdate();
            }
        }

        #endregion File Loading

        #region Bound Fields

        /// <summary>
        /// Binds the table to pRange on the active worksheet with the given hidden row and column
        /// options, and returns the row count of the new binding, or -1 on error.
        /// </summary>
        public int SetBindingRange(BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable, DevExpress.Spreadsheet.Range pRange, bool pSkipHiddenRows, bool pSkipHiddenColumns)
        {
            try
            {
                DevExpress.Spreadsheet.ExternalDataSourceOptions lOptions = new DevExpress.Spreadsheet.ExternalDataSourceOptions();
                lOptions.SkipHiddenColumns = pSkipHiddenColumns;
                lOptions.SkipHiddenRows = pSkipHiddenRows;

                DevExpress.Spreadsheet.WorksheetDataBinding lBinding =
                    Worksheet.DataBindings.BindToDataSource(pPDSTable, pRange, lOptions);
                return lBinding.RowCount;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in SetBindingRange()", ex);
                return -1;
            }
        }

        #endregion Bound Fields

        #region Bound Grid

        /// <summary>
        /// Same as the full overload with pSyncColumnProperties true, so column headers, widths and
        /// formats are copied from the grid.
        /// </summary>
        public int SetupBoundGrid(DevExpress.XtraGrid.Views.Grid.GridView pGridView,
            string pWorkSheetName, string pULCellName, string pHeaderAppearanceString, bool pClearCellsFirst)
        {
            return SetupBoundGrid(pGridView, pWorkSheetName, pULCellName, pHeaderAppearanceString, pClearCellsFirst, true);
        }

        /// <summary>
        /// Copies a grid view's bound table into the active or named worksheet: data starts one row
        /// below pULCellName and headers are written in that cell's row. Returns the bound row
        /// count, 0 when the grid view has no Tag, or -1 on error.
        /// </summary>
        public int SetupBoundGrid(DevExpress.XtraGrid.Views.Grid.GridView pGridView, string pWorkSheetName, string pULCellName, string pHeaderAppearanceString, bool pClearCellsFirst, bool pSyncColumnProperties)
        {
            try
            {
                // Switches the active sheet first because everything below uses the Worksheet
                // property, which is the active sheet.
                if (!String.IsNullOrEmpty(pWorkSheetName))
                    Workbook.Worksheets.ActiveWorksheet = Workbook.Worksheets[pWorkSheetName];

                string lULCellRef = pULCellName;
                if (String.IsNullOrEmpty(lULCellRef)) lULCellRef = "A1";
                string lHeaderAppearance = pHeaderAppearanceString;
                if (String.IsNullOrEmpty(lHeaderAppearance)) lHeaderAppearance = "Bold§black§silver§§8";

                // The Tag must hold the grid's info object with its table; a grid view without a
                // Tag gets no data and 0 is returned.
                if (pGridView.Tag != null)
                {
                    SpreadsheetControl.BeginUpdate();

                    // clear all previous data
                    if (pClearCellsFirst)
                        Worksheet.Cells.Clear();

                    int lVisCol = 0;
                    int lCol = 0;

                    // Data begins one row below the anchor; with anchor B3 the binding starts at
                    // B4 and the captions go in row 3.
                    DevExpress.Spreadsheet.Range lRange = Worksheet[lULCellRef].Offset(1, 0);

                    Proteus.Data.PDSGridInfo lPDSGridInfo = (Proteus.Data.PDSGridInfo)pGridView.Tag;
                    BRAVEBEX.Proteus.Data.Data.PDSTable lPDSTable = lPDSGridInfo.PDSTable;

                    // Called before binding so that whatever it does to the table from the grid
                    // view is in place when the binding is made.
                    Proteus.Util.PDSGridUtil.SetTableColumnsOrderFromGridView(pGridView);

                    // set binding range
                    int lDSRows = SetBindingRange(lPDSTable, lRange, false, false);

                    // set column headers and formatting
                    DevExpress.Spreadsheet.Range lColRange = null;
                    if (pSyncColumnProperties)
                    {
                        // Walks the table's columns in order; a column with a matching grid column
                        // takes the next sheet column, and a hidden grid column still takes its
                        // place but that sheet column is hidden.
                        foreach (System.Data.DataColumn lCol1 in lPDSTable.Columns)
                        {
                            string lColName = lCol1.ColumnName;
                            DevExpress.XtraGrid.Columns.GridColumn lGridCol = pGridView.Columns.ColumnByFieldName(lColName);
                            if (lGridCol != null)
                            {
                                lCol = lRange.LeftColumnIndex + lVisCol;
                                Worksheet.Columns[lCol].Visible = lGridCol.Visible;
                                if (lGridCol.Visible)
                                {
                                    // set data cell column properties
                                    lColRange = Worksheet.Range.FromLTRB(lCol, lRange.TopRowIndex, lCol, lRange.TopRowIndex + lPDSTable.Rows.Count);  // column under header row
                                    lColRange.FillColor = lGridCol.AppearanceCell.BackColor;
                                    lColRange.Font.Bold = lGridCol.AppearanceCell.Font.Bold;
                                    lColRange.Font.Italic = lGridCol.AppearanceCell.Font.Italic;
                                    lColRange.Font.Size = lGridCol.AppearanceCell.Font.Size;
                                    lColRange.Font.Name = lGridCol.AppearanceCell.Font.Name;
                                    Worksheet.Columns[lCol].NumberFormat = GetNumberFormatFromColumnDataType(lGridCol);  // sets for all
                                    // The grid's width is scaled by 1.7, so a grid column 100
                                    // pixels wide becomes a sheet column 170 pixels wide.
                                    Worksheet.Columns[lCol].WidthInPixels = (int)(lGridCol.VisibleWidth * 1.7);   // sets for entire column
                                    // The caption goes in the row above the data, the anchor row,
                                    // with the header appearance string given or its default.
                                    SetCellValue(lRange.TopRowIndex - 1, lCol, lGridCol.GetCaption(), lHeaderAppearance);
                                }
                                lVisCol += 1;
                            }
                        }
                    }

                    // The row count comes from the binding, whether or not column properties were
                    // copied.
                    return lDSRows;
                }
                return 0;
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.WARNING, "Error in SetupBoundGrid()", ex);
                return -1;
            }
            finally
            {
                SpreadsheetControl.EndUpdate();
            }
        }

        #endregion Bound Grid
    }
}
