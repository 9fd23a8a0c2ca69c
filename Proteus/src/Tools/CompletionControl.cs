/*
 * Shows a completion matrix: a grid whose columns are time buckets between two dates and whose
 * rows are filled from outside through BuildColumns, AddObject, AddSummaryObject and
 * BuildSummaryRows. Init fills the dataset, report, time unit and blank-column combos. Their
 * change handlers copy each choice into fields, and RefreshReport hands those fields, the date
 * range and the parent filter to QSCompletionReportList.BuildReport, which fills this control.
 * Every cell's look, tooltip and double-click action comes from the CompletionCellData kept on
 * each CompletionDataRow, or from the formatting group tagged on a summary row. The Excel export,
 * the tooltips, the drill-down and the printed report all read that same data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Menu;
using DevExpress.XtraPrinting;

using Ionic.Zip;

using BRAVEBEX;
using BRAVEBEX.QA;
using BRAVEBEX.Windows;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using Proteus.Data;
using Proteus.Reporting;
using Garlevan.Reporting.Designer;
using Proteus.Util;

namespace Proteus.Tools
{
    public partial class CompletionControl : ProteusToolControl
    {
        #region member vars

        /// <summary>
        /// The value is a dataset Index taken from the level combo's ItemData, not a position in
        /// the combo, and stays -1 until a level is chosen.
        /// </summary>
        public int SelectedIndex { get { return gSelectedIndex; } }
        /// <summary>
        /// Exposed so that CreateReport can place the live grid into a printable report.
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControl { get { return gCompletionGridControl; } }

        /// <summary>
        /// RefreshReport uses this index to look up the PDS table and to find the report by title.
        /// Clone, SetLayout and the level combo handler are what set it.
        /// </summary>
        private int gSelectedIndex = -1;
        /// <summary>
        /// Filled from the level combo's caption and passed as the third argument to
        /// gReportTitleFormatString.
        /// </summary>
        private string gSelectedReportPDSName = "";
        private string gSelectedReportTitle = "";
        private string gSelectedReportDescription = "";
        /// <summary>
        /// With this format String.Format uses only the first two arguments, so a title "Weekly"
        /// and a description "All sites" give "Weekly - All sites". The PDS name is passed but not
        /// shown.
        /// </summary>
        private string gReportTitleFormatString = "{0} - {1}"; //{title} - {description} - {pds name}
        /// <summary>
        /// Replaced by the blank-column combo handler or by SetLayout, and passed to BuildReport on
        /// every refresh.
        /// </summary>
        private BlankColumnsAction gBlankColumnsAction = BlankColumnsAction.TrimBothEnds;

        /// <summary>
        /// The one table used as the grid's DataSource. It is created in Init, so Clear,
        /// BuildColumns and the Add methods fail with a null reference until Init has run.
        /// </summary>
        public CompletionTable gCompletionTable;
        /// <summary>
        /// Set by Init. RefreshReport uses it to resolve gSelectedIndex to a table and to build the
        /// parent filter.
        /// </summary>
        public PDSTableList gPDSTableList;
        
        /// <summary>
        /// Set by each RefreshReport and read by the double-click drill-down for its unique ID
        /// column and child relations. It is null until a refresh has found a table.
        /// </summary>
        private PDSTable gPDSTable;
        /// <summary>
        /// Holds the cursor from before a wait cursor was shown during export. It is nulled after
        /// being restored, so the next export captures the cursor current at that time.
        /// </summary>
        private Cursor gDefaultCursor;
        #endregion member vars

        #region Constructor, Clone, Set wait cursor methodsw
        /// <summary>
        /// Used for on-screen display. It adds custom cell painting on top of the RowCellStyle
        /// handler that InitializeComponent already attaches.
        /// </summary>
        public CompletionControl()
        {
            this.InitializeComponent();
            this.gCompletionGridView.CustomDrawCell += new RowCellCustomDrawEventHandler(gCompletionGridView_CustomDrawCell);
        }
        /// <summary>
        /// Use this on for the Report!
        /// </summary>
        public CompletionControl(bool pReportMode)
        {
            this.InitializeComponent();
            // Report mode styles cells through appearances alone. Otherwise CustomDrawCell paints
            // gradients, diagonals and text itself.
            if (pReportMode)
                this.gCompletionGridView.RowCellStyle += new RowCellStyleEventHandler(gCompletionGridView_RowCellStyle);
            else
                this.gCompletionGridView.CustomDrawCell += new RowCellCustomDrawEventHandler(gCompletionGridView_CustomDrawCell);

        }
        /// <summary>
        /// Use this for Display in Explorer!
        /// </summary>
        public CompletionControl Clone(bool pReportMode)
        {
            //
            // Construct new control & Configure it
            //
            CompletionControl newControl = new CompletionControl(pReportMode);
            // These selection fields are copied before Init. In report mode Init leaves the combos
            // empty, so these copied values alone decide which report RefreshReport builds.
            newControl.ActiveFilterStrings.Set(this.ActiveFilterStrings);
            newControl.gBlankColumnsAction = this.gBlankColumnsAction;
            newControl.gReportTitleFormatString = this.gReportTitleFormatString;
            newControl.gSelectedIndex = this.gSelectedIndex;
            newControl.gSelectedReportDescription = this.gSelectedReportDescription;
            newControl.gSelectedReportPDSName = this.gSelectedReportPDSName;
            newControl.gSelectedReportTitle = this.gSelectedReportTitle;

            // The hidden text box holds the time unit date format that RefreshReport passes on, so
            // copying it keeps the same column granularity.
            newControl.cCompletionReportTimeUnitFormatString.Text = this.cCompletionReportTimeUnitFormatString.Text;

            //
            // Init & configure it for desired action
            //
            newControl.Init(Workspace, this.gPDSTableList, cTimeRangeStart.DateTime, cTimeRangeEnd.DateTime, pReportMode);
            // Runs after Init because it needs the table list and the fresh CompletionTable that
            // Init creates.
            newControl.RefreshReport();

            return newControl;
        }
        /// <summary>
        /// Shows the main form's small wait screen instead of changing the cursor. Every caller
        /// pairs it with RestoreWaitCursor.
        /// </summary>
        protected void SetWaitCursor(){
            frmMain.Current.ShowSmallWaitScreen("Creating Completion Matrix");

        }
        protected void RestoreWaitCursor(){
            frmMain.Current.HideSmallWaitScreen();
        }

        #endregion
        
        #region Initialization
        /// <summary>
        /// Must be called before any refresh or build, since it creates gCompletionTable and stores
        /// the table list and workspace. In report mode it only sets these and the date range.
        /// Otherwise it also fills the combos and adds the export context menu.
        /// </summary>
        public void Init(Workspace pWorkspace, PDSTableList pPDSTableList, DateTime pMinDate, DateTime pMaxDate, bool pReportMode)
        {
            this.gPDSTableList = pPDSTableList;
            this.Workspace = pWorkspace;


            // A fresh table is made on each call, so calling Init again drops whatever was built
            // before.
            this.gCompletionTable = new CompletionTable(this.GetLogSource());
            if (!pReportMode)
            {
                // Holds the Index of the first dataset that has completion reports. It stays -1
                // when no dataset has any, and then the report combo is not filled here.
                int firstIndex = -1;
                cCompletionReportLevel.Properties.Items.Clear();

                gCompletionGridView.OptionsFind.AllowFindPanel = true;

                // Only datasets with at least one completion report become items. ItemData carries
                // the dataset Index that the level handler and SetLayout read back, and Tag
                // carries the dataset itself.
                foreach (var dataSet in pWorkspace.DataSets)
                {
                    if (dataSet.CompletionReports.Count > 0)
                    {
                        QSComboItem qsComboItem = new QSComboItem();
                        qsComboItem.Text = dataSet.Caption;
                        qsComboItem.ItemData = dataSet.Index;
                        qsComboItem.Tag = dataSet;
                        if (firstIndex == -1)
                            firstIndex = dataSet.Index;

                        cCompletionReportLevel.Properties.Items.Add(qsComboItem);
                    }
                }
                if (firstIndex > -1)
                    Proteus.Util.GeneralUtil.FillComboWithReportsForLevelN(firstIndex, Workspace, cCompletionReportTitle);

                // The time unit items carry their date format string as ItemData. The time unit
                // handler copies it into the hidden text box.
                Proteus.Util.GeneralUtil.FillComboWithTimeUnitsInfo(Workspace, cCompletionReportTimeUnit);

                Proteus.Util.GeneralUtil.FillComboBlankColumns(cCompletionReportBlankColumns, gBlankColumnsAction);
                // Selecting the first level raises SelectedIndexChanged, which sets gSelectedIndex
                // and refills the title combo. The title is picked only after that, so it comes
                // from that level's reports.
                if (cCompletionReportLevel.Properties.Items.Count > 0)
                    cCompletionReportLevel.SelectedIndex = 0;
                // Selecting a title raises its handler, which stores the title, the description
                // and the group panel caption.
                if (cCompletionReportTitle.Properties.Items.Count > 0)
                    cCompletionReportTitle.SelectedIndex = 0;




                // The Excel export menu items are only offered in display mode.
                this.gCompletionGridView.PopupMenuShowing += new PopupMenuShowingEventHandler(gCompletionGridView_PopupMenuShowing);
            }
            // Set in both modes. Clone passes its own editors' dates here.
            this.cTimeRangeStart.DateTime = pMinDate;
            this.cTimeRangeEnd.DateTime = pMaxDate;


        }
        #endregion

        #region Context Menu

        /// <summary>
        /// Adds both export items each time the grid's popup menu opens. Any exception is swallowed
        /// so that the menu still shows.
        /// </summary>
        void gCompletionGridView_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            try
            {
                // Add Standard GridItems
                // 
                DXMenuItem vExportToXLSMenuItemMenuItem = new DXMenuItem("Export to Excel");
                vExportToXLSMenuItemMenuItem.Click += new EventHandler(vExportToXLSMenuItemMenuItem_Click);
                e.Menu.Items.Add(vExportToXLSMenuItemMenuItem);
                DXMenuItem vExportToXLSMenuItemMenuItemGraph = new DXMenuItem("Export Summary Graph to Excel");
                vExportToXLSMenuItemMenuItemGraph.Click += new EventHandler(vExportSummaryGraphToXLSMenuItem_Click);
                e.Menu.Items.Add(vExportToXLSMenuItemMenuItemGraph);

            }
            catch
            {
            }
        }
        void vExportToXLSMenuItemMenuItem_Click(object sender, EventArgs e)
        {
            ExportToExcel();
        }

        void vExportSummaryGraphToXLSMenuItem_Click(object sender, EventArgs e)
        {
            ExportToExcelSummaryGraph();
        }

        /// <summary>
        /// Copies the grid values into a two-dimensional array and builds a chart from the
        /// spreadsheet template file with the workspace header and footer. The user is asked for a
        /// chart title first.
        /// </summary>
        public void ExportToExcelSummaryGraph()
        {
            // The cursor is saved only when none is held already, so a saved cursor is not
            // overwritten by a wait cursor.
            if (gDefaultCursor == null)
                gDefaultCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            ExcelHelper ex1 = new ExcelHelper();
            //
            // Grab Data from Grid
            //
            object[,] rowColumnValueArray = PDSGridUtil.GetGridValuesForProteusExcelGraph(gCompletionGridView, 1, 0, true, false);
            //
            // Grab header/footer to be used on chart
            //
            string sTemplatePath = frmMain.ProteusTemplatePath + "\\ProteusExcelTemplate.xls";
            PageHeaderFooter pHeaderFooter = Workspace.ReportHeaderFooter.ToDXHeaderFooter();
            //
            // Prompt & store the chart title
            //

            DialogResult dResult;
            // The last title is kept in the registry under a key per workspace, with '/' in the
            // workspace title replaced by '_'. The first time, the prompt shows "title here...".
            string sActiveTitle = RegistrySettings.GetStringValue("ExcelCRSummaryChartTitle_" + Workspace.Title.Replace("/", "_"), "title here...");
            dResult = Input.InputBox("Please enter Title of Summary Excel Chart", "Report Title", ref sActiveTitle);
            // Anything but OK leaves without creating the chart and without saving the title.
            if (dResult != DialogResult.OK)
                return;
            RegistrySettings.SetValue("ExcelCRSummaryChartTitle_" + Workspace.Title.Replace("/", "_"), sActiveTitle);
            //
            // Create the proteusllneGraph
            //
            ex1.CreateProteusGraph(rowColumnValueArray, sTemplatePath, sActiveTitle, "", pHeaderFooter, "", Workspace);

            // Puts back the saved cursor and clears the field so that later exports save a new
            // one.
            if (gDefaultCursor != null)
            {
                Cursor.Current = this.gDefaultCursor;
                this.gDefaultCursor = null;
            }
        }
        /// <summary>
        /// Yes writes a temporary xlsx file straight from the grid and opens it. No builds the
        /// sheet cell by cell through ExcelHelper, with cell notes, diagonals and colors. Cancel
        /// does nothing.
        /// </summary>
        public void ExportToExcel()
        {
            DialogResult mode = MessageBox.Show("Do you with to make a plain dump to Excel (fast with no CellNotes or diagonals), or with CellNotes (slow)?" + "\r\n" + "Yes = Fast" + "\r\n" +
                "No = Slow (with CellNotes)", "Export Mode?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (mode == DialogResult.Cancel)
                return;
            
            if (mode == System.Windows.Forms.DialogResult.Yes)
            {
                // The temporary file name comes from this pattern with a timestamp filled in, so
                // repeated exports do not overwrite each other.
                string sTempFile = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_CRExport_{0}.xlsx");

                // With print styles off, the export takes the grid's view appearances rather than
                // its print appearances.
                gCompletionGridView.OptionsPrint.UsePrintStyles = false;

                // This is a process-wide default, so it also applies to any later grid export
                // elsewhere.
                DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
                BRAVEBEX.Proteus.Util.GridUtil.ExportToExcel(this.gCompletionGridView.GridControl, sTempFile);
                BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(sTempFile);
            }
            else
            {
                #region create excel
                ExcelHelper ex1 = new ExcelHelper();
                try
                {
                    //
                    // Determine current dataset being shown in grid
                    //
                    CompletionReport cReport = null;
                    // The view's Tag holds the CompletionReport being shown. Without one nothing
                    // is written, but the finally block below still runs.
                    if (gCompletionGridView != null)
                        cReport = (CompletionReport)gCompletionGridView.Tag;
                    if (cReport == null)
                        return;
                    if (gDefaultCursor == null)
                        gDefaultCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;

                    //
                    // Grab the Diag width & color
                    //
                    int iDiagWidth = cReport.DiagonalWidth;
                    // A width of 0 is treated as 1 so that diagonals stay visible.
                    if (iDiagWidth == 0)
                        iDiagWidth = 1;
                    string sDiagonalColor = cReport.DiagonalColor;
                    // When the report's color string is empty, each cell instead gets the
                    // complementary color of its own back color inside the loop.
                    Color diagonalColor = ColorHelper.ColorFromString(cReport.DiagonalColor);

                    // Ends up as the deepest row count reached by any column in the first pass.
                    // The second pass writes summary rows from there on.
                    int iNumDataRows = 0;
                    ex1.CreateWorkBook();

                    object wsheet = ex1.GetWorkSheet(1);

                    //
                    // These make Excel slow down, but are reset later
                    //
                    ex1.SetScreenUpdating(false);

                    //
                    // Create Default Appearance Objects
                    //
                    DevExpress.Utils.AppearanceObject appearanceObject = new DevExpress.Utils.AppearanceObject();
                    // Default header look, with orange bold for the column that holds the cutoff
                    // date.
                    appearanceObject.BackColor = Color.LightYellow;

                    DevExpress.Utils.AppearanceObject appearanceObjectToday = new DevExpress.Utils.AppearanceObject();
                    appearanceObjectToday.BackColor = Color.Orange;
                    appearanceObjectToday.Font= new Font("Tahoma", 8f, FontStyle.Bold, GraphicsUnit.Point);

                    //
                    // Start at 2nd column due to extra column at left
                    //
                    int colIndex = 2;
                    // Writing starts at sheet column 2. The loop variable walks grid columns from
                    // 1, so grid column 0, the label column, is left out of this pass.
                    int rowIndex = 1;
                    for (; rowIndex < gCompletionGridView.Columns.Count; rowIndex++)
                    {
                        // Hidden columns are skipped without moving colIndex, so columns hidden by
                        // the blank-column action leave no gaps in the sheet.
                        if (this.gCompletionGridView.Columns[rowIndex].Visible == false)
                            continue;
                        int r = 0;

                        // Reads the table column at the same index as the grid column. This relies
                        // on grid columns keeping the table's column order.
                        System.DateTime dtColMin = ((CompletionDataColumn)((DataTable)this.gCompletionGridControl.DataSource).Columns[rowIndex]).MinDateTime;
                        System.DateTime dtColMax = ((CompletionDataColumn)((DataTable)this.gCompletionGridControl.DataSource).Columns[rowIndex]).MaxDateTime;
                        // Uses strict comparisons, so the cutoff time must fall inside the
                        // column's range and not on either bound.
                        bool bTodayDateInCell = (dtColMin < Workspace.TimeNowDateEvaluated && dtColMax > Workspace.TimeNowDateEvaluated);
                        // The caption is wrapped as a ="text" formula so that Excel keeps it as
                        // text instead of turning a date-like caption into a number or date.
                        string sCellText = "=\"" + this.gCompletionGridView.Columns[rowIndex].GetCaption() + "\"";
                        string sCellHint = GetColumnHintText(gCompletionGridView.Columns[rowIndex]) + (bTodayDateInCell ? "\r\nThis is the column indicating the configured cutoff date" : "");
                        // Headers go to sheet row 1, so grid row r goes to sheet row r + 2.
                        ex1.SetCellValueAndAppearance(wsheet, r + 1, colIndex, "", bTodayDateInCell ? appearanceObjectToday : appearanceObject, "", sCellText, sCellHint, false, false, Color.Transparent, 0, DevExpress.Utils.HorzAlignment.Center);
                        sCellText = gCompletionGridView.GetRowCellDisplayText(r, gCompletionGridView.Columns[rowIndex]);
                        // Walks down this column until the first empty display text. Rows below a
                        // gap in a column are not written in this pass.
                        while (!string.IsNullOrEmpty(sCellText))
                        {
                            CompletionDataRow cdr = (CompletionDataRow)gCompletionGridView.GetDataRow(r);
                            // CompletionCellDataList is indexed by column position, the same index
                            // as the grid column.
                            CompletionCellData ccd = cdr.CompletionCellDataList[rowIndex];
                            // Up and Down are separate flag bits, so one cell can carry both
                            // diagonals.
                            bool bDiagonal1 = (((int)ccd.CellDiagonals & (int)CellDiagonals.Up) != 0);
                            bool bDiagonal2 = (((int)ccd.CellDiagonals & (int)CellDiagonals.Down) != 0);
                            if (String.IsNullOrEmpty(sDiagonalColor))
                            {
                                diagonalColor = ColorHelper.ComplementaryColor(ccd.AppearanceObject.BackColor);
                            }
                            else
                                diagonalColor = ColorHelper.ColorFromString(cReport.DiagonalColor);
                            sCellHint = GetCellHintText(r, gCompletionGridView.Columns[rowIndex]);
                            if (ccd != null)
                                ex1.SetCellValueAndAppearance(wsheet, r + 2, colIndex, "", ccd.AppearanceObject, "", sCellText, sCellHint, bDiagonal1, bDiagonal2, diagonalColor, iDiagWidth, DevExpress.Utils.HorzAlignment.Center);
                            // Moves to the next row before the loop test. After the last filled
                            // row, r equals that column's count of filled rows.
                            sCellText = gCompletionGridView.GetRowCellDisplayText(++r, gCompletionGridView.Columns[rowIndex]);
                            //
                            // This is used later to indicate the height of the grid + 2 for it's row index in the xl chart source
                            //
                            if(r>iNumDataRows)
                                iNumDataRows = r;
                        }
                        colIndex++;
                    }
                    // Second pass, over rows the first pass did not reach. For example, if the
                    // columns filled rows 0 to 4 and the grid has 8 rows, rows 5 to 7 are written
                    // to sheet rows 7 to 9. Only rows tagged with a formatting group are written.
                    for (int r = iNumDataRows; r < this.gCompletionGridView.RowCount; r++)
                    {
                        // Converts the loop position to a row handle through the visible row
                        // order.
                        int iIndex = gCompletionGridView.GetVisibleRowHandle(r);
                        DataRow gridDataRow = gCompletionGridView.GetDataRow(iIndex);
                        if (gridDataRow is CompletionDataRow)
                        {
                            CompletionDataRow completionDataRow = (CompletionDataRow)gridDataRow;
                            if (completionDataRow.Tag != null)
                            {
                                CompletionReportFormattingGroup cfgd = (CompletionReportFormattingGroup)completionDataRow.Tag;

                                DevExpress.Utils.AppearanceObject appearObj = new DevExpress.Utils.AppearanceObject();
                                // Works on a copy, so the colors changed below do not alter the
                                // formatting group's own appearance.
                                appearObj.AssignInternal(cfgd.AppearanceObject);
                                // A group with a Diagonal value is written as black on white
                                // instead of in its own colors.
                                if (!String.IsNullOrEmpty(cfgd.Diagonal))
                                {
                                    appearObj.BackColor = Color.White;
                                    appearObj.ForeColor = Color.Black;
                                }
                                // This pass includes grid column 0 at sheet column 1, so grid
                                // column 1 lands at sheet column 2 in both passes.
                                int colIndex2 = 1;
                                foreach (GridColumn column in gCompletionGridView.Columns)
                                {
                                    if (column.Visible == false)
                                        continue;
                                    DevExpress.Utils.HorzAlignment iHA = DevExpress.Utils.HorzAlignment.Center;
                                    string sValue = gCompletionGridView.GetRowCellValue(iIndex, column).ToString();
                                    if (colIndex2 == 1)
                                    {
                                        iHA = DevExpress.Utils.HorzAlignment.Far; //right justify first, label column
                                        // The label is right aligned and kept as text with the
                                        // same ="..." wrapping used for headers.
                                        sValue = "=\"" + sValue + "\"";
                                    }
                                    ex1.SetCellValueAndAppearance(wsheet, r + 2, colIndex2, "", appearObj, "", sValue, "", false, false, Color.Transparent, 0, iHA);
                                    colIndex2++;
                                }
                            }
                        }
                    }
                    // Puts back the saved cursor once both passes have finished.
                    if (gDefaultCursor != null)
                    {
                        Cursor.Current = this.gDefaultCursor;
                        this.gDefaultCursor = null;
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and not rethrown. The finally block still turns screen
                    // updating back on and shows Excel.
                    Log.AddLogMessage(LogInfoType.ERROR, "Error in ExportToExcel()", e);
                }
                finally
                {
                    //
                    // Turn these properties effecting excel performance back on..
                    //
                    ex1.SetScreenUpdating(true);
                    ex1.ShowExcel("Proteus Completion Matrix");
                }
                #endregion create excel
            }
        }
        
        #endregion Context Menu

        #region Layout
        /// <summary>
        /// Applies a saved layout to the combos in order and then refreshes. The level is matched
        /// by ItemData against DataSetIndex. The title, time unit and blank action are matched as
        /// text, case-insensitively. A combo with no match keeps its current selection.
        /// </summary>
        public void SetLayout(CompletionReportLayout pCompletionReportLayout)
        {
            int i = 0;
            bool bIsSet = false;
            foreach (QSComboItem item in this.cCompletionReportLevel.Properties.Items)
            {
                if ((int)item.ItemData == pCompletionReportLayout.DataSetIndex)
                {
                    // This raises the level handler, which refills the title combo. That must
                    // happen before the title is matched below.
                    this.cCompletionReportLevel.SelectedIndex = i;
                    bIsSet = true;
                    break;
                }
                i++; 
            }
            // The title is only searched when the level was found, because otherwise the title
            // combo holds another level's reports.
            if(bIsSet)
            {
                foreach (QSComboItem item in this.cCompletionReportTitle.Properties.Items)
                {
                    if (item.Text.ToLower().CompareTo(pCompletionReportLayout.CompletionReportCaption.ToLower()) == 0)
                    {
                        // Raises the title handler, which updates the title, the description, the
                        // tooltip and the group panel text.
                        this.cCompletionReportTitle.SelectedItem = item;
                        break;
                    }
                }
            }
            foreach (QSComboItem item in this.cCompletionReportTimeUnit.Properties.Items)
            {
                if (item.Text.ToLower().CompareTo(pCompletionReportLayout.TimeUnitCaption.ToLower()) == 0)
                {
                    this.cCompletionReportTimeUnit.SelectedItem = item;
                    break;
                }
            }
            foreach (QSComboItem item in this.cCompletionReportBlankColumns.Properties.Items)
            {
                // Compares the item's enum value by name. For example, "TrimBothEnds" matches
                // regardless of case.
                if (item.ItemData.ToString().ToLower().CompareTo(pCompletionReportLayout.BlankColumnsAction.ToLower()) == 0)
                {
                    this.cCompletionReportBlankColumns.SelectedItem = item;
                    // Also set here directly, besides the combo handler.
                    this.gBlankColumnsAction = (BlankColumnsAction)item.ItemData;
                    break;
                }
            }
            this.cTimeRangeStart.DateTime = pCompletionReportLayout.TimeRangeStart;
            this.cTimeRangeEnd.DateTime = pCompletionReportLayout.TimeRangeEnd;


            // Rebuilds the grid with the restored settings.
            RefreshReport();
        }
        /// <summary>
        /// Writes into the passed layout object and returns that same instance. Fields whose combo
        /// has no selection keep the values they had.
        /// </summary>
        public CompletionReportLayout GetLayout(CompletionReportLayout pCompletionReportLayout)
        {
            CompletionReportLayout completionReportLayout = pCompletionReportLayout;
            if (this.cCompletionReportTitle.SelectedItem != null)
            {
                QSComboItem item = (QSComboItem)this.cCompletionReportTitle.SelectedItem;
                completionReportLayout.CompletionReportCaption = item.Text;
                CompletionReport CompletionReport = item.Tag as CompletionReport;
                // DataSetIndex is taken from the Index of the selected report in the title item's
                // Tag, and only when that Tag is a CompletionReport.
                if (CompletionReport != null)
                    completionReportLayout.DataSetIndex = CompletionReport.Index;
            }
            if (this.cCompletionReportTimeUnit.SelectedItem != null)
            {
                QSComboItem item = (QSComboItem)this.cCompletionReportTimeUnit.SelectedItem;
                completionReportLayout.TimeUnitCaption = item.Text;
                // The time unit item's ItemData is cast to string, as it holds the date format.
                completionReportLayout.TimeUnitFormat = (string)item.ItemData;
            }
            if (this.cCompletionReportBlankColumns.SelectedItem != null)
            {
                QSComboItem item = (QSComboItem)this.cCompletionReportBlankColumns.SelectedItem;
                // Stored as the enum name, which SetLayout matches case-insensitively.
                completionReportLayout.BlankColumnsAction = item.ItemData.ToString();
            }
            completionReportLayout.TimeRangeStart = this.cTimeRangeStart.DateTime;
            completionReportLayout.TimeRangeEnd = this.cTimeRangeEnd.DateTime;
            return completionReportLayout;
        }



        
        /// <summary>
        /// Hides every column except column 0 whose value in row 0 is DBNull or empty. Only the
        /// first row decides.
        /// </summary>
        private void HideAllBlankColumns(){
            for (int iCol = 0; iCol < this.gCompletionGridView.Columns.Count; iCol++)
            {
                GridColumn gridColumn = this.gCompletionGridView.Columns[iCol];
                object cellValue = gCompletionGridView.GetRowCellValue(0, gridColumn);
                if ((cellValue == System.DBNull.Value || cellValue.ToString() == "" ) && iCol>0)
                    gridColumn.Visible = false;

            }
        }
        /// <summary>
        /// Hides columns that are blank.
        /// First and Last column never hidden unless stated above
        /// </summary>
        public void HideBlankColumns(BlankColumnsAction pBlankColumnAction)
        {
            // HideAll hides every blank column and TrimBothEnds hides only the leading and
            // trailing runs. Any other action leaves all columns as they are. Columns are only
            // hidden here, never shown again.
            if (pBlankColumnAction == BlankColumnsAction.HideAll)
                HideAllBlankColumns();
            else if (pBlankColumnAction == BlankColumnsAction.TrimBothEnds)
            {
                bool bSearchInLeadingSection = false;
                bool bSearchInLastSection = false;

                int iCol;
                // Scans left to right from column 1 and hides blanks until the first non-blank row
                // 0 value. The loop ends after that column, so iCol ends one past it. If every
                // column is blank, all but column 0 are hidden and the second loop does not run.
                for (iCol = 0; iCol < this.gCompletionGridView.Columns.Count && !bSearchInLeadingSection; iCol++)
                {
                    GridColumn gridColumn = this.gCompletionGridView.Columns[iCol];
                    object cellValue = gCompletionGridView.GetRowCellValue(0, gridColumn);
                    if (iCol > 0 && !bSearchInLeadingSection)
                        bSearchInLeadingSection = (cellValue != System.DBNull.Value && cellValue.ToString() != "");
                    if ((cellValue == System.DBNull.Value || cellValue.ToString() == "") && iCol > 0)
                        gridColumn.Visible = bSearchInLeadingSection;

                }
                // Scans right to left, stopping above iCol. Take row 0 values [label, "", "", 3,
                // "", 5, "", ""]: the first loop hides 1 and 2 and ends with iCol 4, this loop
                // hides 7 and 6 and stops at 5, and column 4 stays visible.
                for (int iCol2 = this.gCompletionGridView.Columns.Count - 1; iCol2 > iCol && !bSearchInLastSection; iCol2--)
                {
                    GridColumn gridColumn = this.gCompletionGridView.Columns[iCol2];
                    object cellValue = gCompletionGridView.GetRowCellValue(0, gridColumn);
                    if (iCol > 0 && !bSearchInLastSection)
                        bSearchInLastSection = (cellValue != System.DBNull.Value && cellValue.ToString() != "");
                    if ((cellValue == System.DBNull.Value || cellValue.ToString() == "") && iCol2 > 0)
                        gridColumn.Visible = bSearchInLastSection;
                }

            }
            
        }
        /// <summary>
        /// Next two methods are used in a rather ineffecient manner.
        /// Columns & data are built/added to the control, then the grid control's datasource is set at the end.
        /// There is no init...so do not add unnecessary items to control instance..
        /// </summary>
        public void BuildColumns(DateTime pStartDateTime, DateTime pEndStartTime, string pTimeUnit_DateFormats)
        {
            // Clears the data and the grid's columns first, so the grid takes its columns from the
            // rebuilt table once it is bound again below.
            this.Clear();
            // The table adds one column per time unit between the two dates, using the format
            // string, the workspace culture and the workspace's first day of week.
            gCompletionTable.AddColumns(pStartDateTime, pEndStartTime, pTimeUnit_DateFormats, Workspace.CultureName, Workspace.GetFirstDayOfWeek());
            //
            // use same datasource in all controls for consistency
            //

            this.gCompletionGridControl.DataSource = this.gCompletionTable;


        }
        /// <summary>
        /// Detaches the DataSource before clearing the table, then removes the grid view's columns.
        /// </summary>
        public void Clear()
        {
            this.gCompletionGridControl.DataSource = null;
            gCompletionTable.Clear();

            // Views[0] is the grid's main view.
            GridView gridView = this.GridControl.Views[0] as DevExpress.XtraGrid.Views.Grid.GridView;
            gridView.Columns.Clear();
        }
        /// <summary>
        /// Passes one cell's value, text, tooltip, double-click expression, appearance, diagonals,
        /// matched formatting groups and unique value to the table. The tooltip, double-click and
        /// export code read the same kinds of values back from CompletionCellData.
        /// </summary>
        public void AddObject(DateTime pDateTime, int pValue, string pText, string pTooltip, string pDblClickExpression, DevExpress.Utils.AppearanceObject pAppearanceObject, CellDiagonals pDiagonals, List<CompletionReportFormattingGroup> pCriteriaHitList, object pUniqueValue)
        {
            gCompletionTable.AddObject(pDateTime, pValue, pText, pTooltip, pDblClickExpression, pAppearanceObject, pDiagonals, pCriteriaHitList, pUniqueValue);
        }
        public void AddSummaryObject(string pCaption)
        {
            gCompletionTable.AddSummaryObject(pCaption);
        }
        /// <summary>
        /// Returns the table's result unchanged.
        /// </summary>
        public int BuildSummaryRows(List<CompletionReportFormattingGroup> pFormattingGroupList)
        {
            return gCompletionTable.BuildSummaryRows(pFormattingGroupList);
        }
        #endregion procs

        #region Formatting

        /// <summary>
        /// Copies the cell's stored appearance when there is one. Summary rows, tagged with a
        /// formatting group, then take the group's appearance instead, with the label column right
        /// aligned and the other columns centered.
        /// </summary>
        private void gCompletionGridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            CompletionDataRow cdr = (CompletionDataRow)gCompletionGridView.GetDataRow(e.RowHandle);
            // The column's absolute index selects the matching entry in the row's cell list.
            CompletionCellData ccd = cdr.CompletionCellDataList[e.Column.AbsoluteIndex];
            if (ccd != null)
            {
                e.Appearance.AssignInternal(ccd.AppearanceObject);
            }

            //
            //Summary rows have CompletionReportFormattingGroup object tagged to the CompletionDataRow
            //
            if (cdr.Tag != null)
            {
                CompletionReportFormattingGroup cfgd = (CompletionReportFormattingGroup)cdr.Tag;
                // Sets the group's second color to its first before reading its appearance, so
                // both colors are the same. This change stays on the shared group object.
                cfgd.BackColor2 = cfgd.BackColor;
                e.Appearance.AssignInternal(cfgd.AppearanceObject);
                if (e.Column.AbsoluteIndex == 0)
                    e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                else
                    e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            }
        }
        /// <summary>
        /// Paints only when the view's Tag holds a CompletionReport and the cell has data or its
        /// row has a formatting group. In all other cases e.Handled stays false and the grid draws
        /// the cell normally.
        /// </summary>
        private void gCompletionGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            CompletionDataRow cdr = (CompletionDataRow)gCompletionGridView.GetDataRow(e.RowHandle);
            CompletionCellData ccd = cdr.CompletionCellDataList[e.Column.AbsoluteIndex];


            GridView view = (GridView)sender;
            CompletionReport CompletionReport = null;
            if (view != null)
                CompletionReport = (CompletionReport)view.Tag;
            if (CompletionReport == null)
                return;

            Rectangle rect = e.Bounds;
            // The rectangle is grown past the cell bounds. For example, bounds (10, 20, 50, 16)
            // become (9, 19, 50, 16) after the offset and (7, 17, 54, 20) after the inflate, so
            // the fill reaches over the cell's edges.
            rect.Offset(-1, -1);
            rect.Inflate(2, 2);
            
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            if (ccd != null)
            {
                // The font and text color come from the cell data. The back colors feed the
                // gradient brush below.
                e.Appearance.Font = ccd.AppearanceObject.Font;
                e.Appearance.ForeColor = ccd.AppearanceObject.ForeColor;
                e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
                int iDiagWidth = CompletionReport.DiagonalWidth;
                if (iDiagWidth == 0)
                    iDiagWidth = 1;
                string sDiagonalColor = CompletionReport.DiagonalColor;
                Color diagonalColor = ColorHelper.ColorFromString(CompletionReport.DiagonalColor);
                // Uses the report's diagonal color when one is set, otherwise the complement of
                // the cell's back color so that the line stands out.
                if (String.IsNullOrEmpty(sDiagonalColor))
                {
                    diagonalColor = ColorHelper.ComplementaryColor(ccd.AppearanceObject.BackColor);
                }
                else
                    diagonalColor = ColorHelper.ColorFromString(CompletionReport.DiagonalColor);
                Pen pen = new Pen(diagonalColor, iDiagWidth);

                // A horizontal gradient from BackColor to BackColor2. Equal colors give a flat
                // fill.
                System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, ccd.AppearanceObject.BackColor, ccd.AppearanceObject.BackColor2,
                    System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                e.Graphics.FillRectangle(brush, rect);

                // Up draws from bottom-left to top-right.
                if ((((int)ccd.CellDiagonals) & (int)CellDiagonals.Up) != 0) //vertical"/"
                    e.Graphics.DrawLine(pen, rect.X, rect.Y + rect.Height, rect.X + rect.Width, rect.Y);

                // Down draws from top-left to bottom-right.
                if ((((int)ccd.CellDiagonals) & (int)CellDiagonals.Down) != 0) //vertical"\"
                    e.Graphics.DrawLine(pen, rect.X, rect.Y, rect.X + rect.Width, rect.Y + rect.Height);


                // The text is drawn after the fill and the lines so that it sits on top. Handled
                // stops the grid's own drawing of this cell.
                e.Graphics.DrawString(e.DisplayText, e.Appearance.Font, new SolidBrush(e.Appearance.ForeColor), rect, format);
                e.Handled = true;
            }
            else
            {
                //Summary rows have CompletionReportFormattingGroup object tagged to the CompletionDataRow
                if (cdr.Tag != null)
                {
                    // Summary rows build their brush and font from the group's string settings,
                    // with defaults when a setting is missing.
                    CompletionReportFormattingGroup cfgd = (CompletionReportFormattingGroup)cdr.Tag;

                    string sBackColor = "white";
                    if (cfgd.BackColor != null)
                        sBackColor = cfgd.BackColor;
                    // An empty second color falls back to the first, giving a flat fill.
                    string sBackColor2 = cfgd.BackColor2;
                    if (String.IsNullOrEmpty(sBackColor2))
                        sBackColor2 = sBackColor;


                    System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, ColorHelper.ColorFromString(sBackColor), ColorHelper.ColorFromString(sBackColor2), 
                        System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    e.Graphics.FillRectangle(brush, rect);


                    string sFontFamily = "Arial";
                    if (!String.IsNullOrEmpty(cfgd.FontFamily))
                        sFontFamily = cfgd.FontFamily;
                    float fFontSize = 8;
                    // A size that cannot be converted falls back to 8.
                    if (!String.IsNullOrEmpty(cfgd.FontSize))
                        fFontSize = (float)BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(cfgd.FontSize, 8);

                    FontStyle fs = FontStyle.Regular;
                    if (!String.IsNullOrEmpty(cfgd.FontStyle))
                    {
                        // Enum.Parse takes names such as "Bold" or "Bold, Italic" and throws on an
                        // unknown name.
                        fs = (FontStyle)Enum.Parse(typeof(FontStyle), cfgd.FontStyle);
                    }
                    FontFamily fontF = new FontFamily(sFontFamily);
                    e.Appearance.Font = new Font(fontF, fFontSize, fs);

                    // A null color string falls back to black.
                    string sForeColor = "black";
                    if (cfgd.ForeColor != null)
                        sForeColor = cfgd.ForeColor;
                    e.Appearance.ForeColor = ColorHelper.ColorFromString(sForeColor);
                    
                    if (e.Column.AbsoluteIndex == 0)
                        e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
                    else
                        e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;

                    e.Graphics.DrawString(e.DisplayText, e.Appearance.Font, new SolidBrush(e.Appearance.ForeColor), rect, format);
                    e.Handled = true;

                }
            }
        }
        /// <summary>
        /// Highlights a header in yellow with red bold italic text when the evaluated date, taken
        /// as a date only, falls within the column's range, both ends included. For example, a
        /// weekly column is highlighted on any of its seven days. Any other header gets a regular
        /// font.
        /// </summary>
        private void gCompletionGridView_CustomDrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
                return;

            // The table column is found by the grid column's field name.
            CompletionDataColumn dtCol = (CompletionDataColumn)((DataTable)e.Column.View.GridControl.DataSource).Columns[e.Column.FieldName];
            if (dtCol.MinDateTime <= Workspace.TimeNowDateEvaluated.Date && dtCol.MaxDateTime >= Workspace.TimeNowDateEvaluated.Date)
            {
                // The style is also stored on the column's own header appearance, not only on this
                // draw.
                e.Column.AppearanceHeader.BackColor = System.Drawing.Color.Yellow;
                e.Appearance.BackColor = System.Drawing.Color.Yellow;
                e.Appearance.ForeColor = System.Drawing.Color.Red;
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, FontStyle.Bold | FontStyle.Italic);
                e.Column.AppearanceHeader.Font = e.Appearance.Font;

            }
            else
            {
                // Resets the font to regular so a column that is no longer the cutoff loses its
                // earlier highlight.
                e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, FontStyle.Regular);
                e.Column.AppearanceHeader.Font = e.Appearance.Font;
            }

        }
        /// <summary>
        /// Returns the stored Hint(Tooltip) for the specific cell
        /// </summary>
        private string GetCellHintText(int pRowHandle, GridColumn pColumn)
        {
            // Returns the tooltip stored for the cell, or an empty string when the cell has no
            // data.
            CompletionDataRow cdr = (CompletionDataRow)gCompletionGridView.GetDataRow(pRowHandle);
            CompletionCellData ccd = cdr.CompletionCellDataList[pColumn.AbsoluteIndex];
            if (ccd != null)
                return ccd.Tooltip;
            else
                return "";
        }
        /// <summary>
        /// Returns "Timerange for [field]: start - end" when the column's first and last dates
        /// differ as short date strings, and the plain caption when the column covers a single day.
        /// </summary>
        private string GetColumnHintText(GridColumn pColumn)
        {
            System.DateTime date1 = ((CompletionDataColumn)((DataTable)pColumn.View.GridControl.DataSource).Columns[pColumn.ColumnHandle]).MinDateTime;
            System.DateTime date2 = ((CompletionDataColumn)((DataTable)pColumn.View.GridControl.DataSource).Columns[pColumn.ColumnHandle]).MaxDateTime;
            if (date1.ToString("d") != date2.ToString("d"))
                return string.Format("Timerange for [{0}]: {1} - {2}", pColumn.FieldName, date1.ToString("d"), date2.ToString("d"));
            else
                return pColumn.Caption;

        }
        /// <summary>
        /// Chooses a tooltip by hit area: a cell shows its stored hint, a column header shows its
        /// date range, and the row indicator shows the row number counted from 1, so handle 0 gives
        /// "Row: 1".
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Other controls sharing this tooltip controller are left alone.
            if (e.SelectedControl != this.gCompletionGridControl)
                return;
            DevExpress.Utils.ToolTipControlInfo tipInfo = null;
            try
            {
                GridView gridView = this.gCompletionGridControl.GetViewAt(e.ControlMousePosition) as GridView;
                if (gridView == null)
                    return;

                // Retrieve the hit information for the current view.
                GridHitInfo hi = gridView.CalcHitInfo(e.ControlMousePosition);
                if (hi.InRowCell)
                {
                    // The tooltip object is keyed by row handle and column, so moving to another
                    // cell counts as a new tooltip.
                    tipInfo =
                        new DevExpress.Utils.ToolTipControlInfo(
                            new CellToolTipInfo(
                                hi.RowHandle, hi.Column, "cell"),
                                           GetCellHintText(hi.RowHandle, hi.Column));
                }
                else
                    //
                    // Hint for Column header?
                    //
                    if (hi.Column != null)
                    {
                        tipInfo =
                            new DevExpress.Utils.ToolTipControlInfo(
                                hi.Column,
                                               GetColumnHintText(hi.Column));
                    }
                    else
                        //
                        // Hint for Row indicator?
                        //
                        if (hi.HitTest == GridHitTest.RowIndicator)
                        {
                            tipInfo =
                                new DevExpress.Utils.ToolTipControlInfo(
                                    GridHitTest.RowIndicator.ToString() + hi.RowHandle.ToString(),
                                                   "Row: " + (hi.RowHandle + 1).ToString());
                        }
            }
            finally
            {
                // Assigned in finally, so an early return or an exception leaves e.Info null and
                // no tooltip shows.
                e.Info = tipInfo;
            }
        }
        
        #endregion Formatting

        /// <summary>
        /// Shows the wait screen, resolves the selected dataset to its table, builds the parent
        /// filter, and lets the report list rebuild this control's grid. When no table matches
        /// gSelectedIndex, nothing is rebuilt.
        /// </summary>
        public void RefreshReport()
        {
            this.SetWaitCursor();
            gPDSTable = this.gPDSTableList.GetPDSTableByIndex(this.gSelectedIndex);
            if (gPDSTable != null) 
            {
                Proteus.Reporting.QSCompletionReportList reports = new QSCompletionReportList(Workspace, gPDSTableList, gSelectedIndex);
                string sParentFilter = "";
                if (ActiveFilterStrings != null)
                {
                    try
                    {
                        // A failure here is logged, and the report is still built with an empty
                        // parent filter.
                        sParentFilter = ActiveFilterStrings.GetParentFilter(gPDSTableList, gPDSTable);
                    }
                    catch(Exception ex)
                    {
                        Log.AddLogMessage(this.GetLogSource(),LogInfoType.ERROR, "Completion Filter filters failed : "+BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(ex));
                    }
                }
                // The report is found by dataset index and title. The time unit format comes from
                // the hidden text box the time unit handler fills.
                reports.BuildReport(this, 
                    reports.Find(gSelectedIndex, this.gSelectedReportTitle),
                    this.cTimeRangeStart.DateTime,
                    this.cTimeRangeEnd.DateTime,
                     this.cCompletionReportTimeUnitFormatString.Text,
                    sParentFilter,
                    this.gBlankColumnsAction);

            }
            this.RestoreWaitCursor();

        }

        #region Events

        private void cBtnRefreshReport_Click(object sender, EventArgs e)
        {
            RefreshReport();
        }

        private void cCompletionReportTimeUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            QSComboItem item = (QSComboItem)this.cCompletionReportTimeUnit.SelectedItem;
            // Copies the selected unit's date format into the hidden text box, which RefreshReport
            // and Clone read.
            this.cCompletionReportTimeUnitFormatString.Text = item.ItemData.ToString();
        }

        private void cCompletionReportBlankColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            QSComboItem item = (QSComboItem)this.cCompletionReportBlankColumns.SelectedItem;
            // Takes the action from the item's ItemData. It applies on the next refresh.
            this.gBlankColumnsAction = (BlankColumnsAction)item.ItemData;
        }

        private void cCompletionReportLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            QSComboItem item = (QSComboItem)this.cCompletionReportLevel.SelectedItem;
            int iLevel = (int)item.ItemData;
            this.gSelectedIndex = iLevel;
            this.gSelectedReportPDSName = item.Text;
            // Refills the report titles with this level's reports. Selecting a title later sets
            // the title fields.
            Proteus.Util.GeneralUtil.FillComboWithReportsForLevelN(iLevel, Workspace, cCompletionReportTitle);
            
        }
        private void cBtnPreview_Click(object sender, EventArgs e)
        {
            SetWaitCursor();

            string sTitle = String.Format(gReportTitleFormatString, gSelectedReportTitle, gSelectedReportDescription, gSelectedReportPDSName);
            // Square brackets are stripped from the filter text, so "[Status] = 'Open'" becomes
            // "Status = 'Open'".
            string sFilter = ActiveFilterStrings.GetFilterText(this.gPDSTableList).Replace("[", "").Replace("]", "");
            CompletionXtraReportHelper.ShowPreview(this, true, this.Workspace.ReportHeaderFooter, this.ActiveFilterStrings, "", sFilter);



            RestoreWaitCursor();
        }
        /// <summary>
        /// Wraps a title and a body into a super tooltip for the report title combo.
        /// </summary>
        private DevExpress.Utils.SuperToolTip GetSuperToolTip(string pTitleText, string pContent)
        {
            DevExpress.Utils.SuperToolTip superToolTip;
            DevExpress.Utils.SuperToolTipSetupArgs sArgs = new DevExpress.Utils.SuperToolTipSetupArgs();
            sArgs.Title.Text = pTitleText;
            sArgs.Contents.Text = pContent;
            superToolTip = new DevExpress.Utils.SuperToolTip();
            superToolTip.Setup(sArgs);
            return superToolTip;
        }


        private void cCompletionReportTitle_SelectedIndexChanged(object sender, EventArgs e)
        {
            QSComboItem item = (QSComboItem)this.cCompletionReportTitle.SelectedItem;
            CompletionReport CompletionReport = (CompletionReport)item.Tag;
            gSelectedReportTitle = item.Text;
            // Without ItemData, only the title is updated. The description, tooltip and group
            // panel caption keep their earlier values.
            if (item.ItemData == null)
                return;
            gSelectedReportDescription = item.ItemData.ToString();
            toolTipController1.SetSuperTip(cCompletionReportTitle, GetSuperToolTip("Info for Completion Report: " + gSelectedReportTitle, CompletionReport.ToString()));
            // The group panel caption shows, for example, "Weekly - All sites".
            gCompletionGridView.GroupPanelText = String.Format(gReportTitleFormatString, gSelectedReportTitle, gSelectedReportDescription, gSelectedReportPDSName);
        }


        #endregion Events

        /// <summary>
        /// Only stores the filters and always returns 1. The grid changes on the next
        /// RefreshReport.
        /// </summary>
        public override int ApplyFilter(ActiveFilterStringList pActiveFilterStrings)
        {
            this.ActiveFilterStrings.Set(pActiveFilterStrings);
            return 1;
        }


        /// <summary>
        /// Builds a printable report from a live control's grid. It uses the workspace printer
        /// settings and stored report images. The title comes from GetReportTitle with a
        /// per-workspace key, '/' replaced by '_', and null is returned when that call returns
        /// false.
        /// </summary>
        public static CompletionXtraReport CreateReport(
            CompletionControl pCompletionControl,
            bool pGenerateReportHeaderFooter,
            ReportHeaderFooter pReportHeaderFooter, 
            string pTitle, //from the pReportHeaderFooter file!...this can beoverridden here
            string pFilter, 
            string pLogSource)
        {
            Workspace workspace = pCompletionControl.Workspace;
            ProteusReportSettings proteusReportSettings = new ProteusReportSettings(workspace.PrinterPageSettings);

            string sTitleText;
            if (!BaseXtraReport.GetReportTitle(pReportHeaderFooter, pTitle, out sTitleText, "CompletionReportTitle_" + workspace.Title.Replace("/", "_")))
                return null;

            Image[] images = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();

            CompletionXtraReport gridViewXtraReport = new CompletionXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, proteusReportSettings, sTitleText, pFilter, images, pLogSource);

            gridViewXtraReport.AddGridControl(pCompletionControl.GridControl);
            // The active filters travel with the report in its Tag.
            gridViewXtraReport.Tag = pCompletionControl.ActiveFilterStrings;
            gridViewXtraReport.Title = sTitleText;

            gridViewXtraReport.CreateDocuments(false);
            return gridViewXtraReport;

        }

        /// <summary>
        /// Builds the report around a new report-mode control, using default report settings. It
        /// takes pTitle as given, without asking for a title.
        /// </summary>
        public static CompletionXtraReport CreateReport(
            CompletionReportLayout pCompletionReportLayout,
            bool pGenerateReportHeaderFooter,
            ReportHeaderFooter pReportHeaderFooter,
            ActiveFilterStringList pActiveFilterStringList,
            string pTitle, 
            string pFilter,
            string pLogSource)
        {
            
            ProteusReportSettings proteusReportSettings = new ProteusReportSettings();
            Image[] images = Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray();


            CompletionControl completionControl = new CompletionControl(true);

            CompletionXtraReport gridViewXtraReport = new CompletionXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, proteusReportSettings, pTitle, pFilter, images, pLogSource);

            gridViewXtraReport.AddGridControl(completionControl.GridControl);
            gridViewXtraReport.Tag = pActiveFilterStringList;
            gridViewXtraReport.Title = pTitle;

            gridViewXtraReport.CreateDocuments(false);
            return gridViewXtraReport;

        }
        #region events
        /// <summary>
        /// Double-clicking a cell with data runs its expression. An empty expression means
        /// "ShowDetails:", which opens the child rows behind the cell. Any other expression goes to
        /// Repository.Current.Evaluate.
        /// </summary>
        private void gCompletionGridControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            GridView view = this.gCompletionGridView;
            if (view == null)
                return;
            GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            if (hitInfo.InRowCell)
            {
                CompletionDataRow cdr = (CompletionDataRow)gCompletionGridView.GetDataRow(hitInfo.RowHandle);
                CompletionCellData ccd = cdr.CompletionCellDataList[hitInfo.Column.AbsoluteIndex];
                if (ccd != null)
                {
                    string sExpression = ccd.DblClickExpression;
                    if (string.IsNullOrEmpty(sExpression))
                        sExpression = "ShowDetails:";
                    if (sExpression.StartsWith("ShowDetails:"))
                    {
                        //Default expression...build it 

                        string sUID = this.gPDSTable.Column_UniqueID;
                        string sValue = ccd.UniqueValue.ToString();

                        // Parses "ShowDetails:[relation;]columns". For example, "ShowDetails: 1;
                        // Name,Status" selects child relation 1 and the columns "Name,Status". A
                        // relation part that is not a number falls back to 0.
                        string sColExpr = sExpression.Substring("ShowDetails:".Length).Trim();
                        int iRelationIndex = 0;
                        int iPipePos = sColExpr.IndexOf(";");
                        if (iPipePos > -1)
                        {
                            iRelationIndex = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(sColExpr.Substring(0, iPipePos).Trim(), 0);
                            sColExpr = sColExpr.Substring(iPipePos + 1).Trim();
                        }

                        // A table without child relations has no details to show, so nothing
                        // opens.
                        if (gPDSTable.ChildRelations.Count > 0)
                        {
                            PDSTable secondaryPDSTable = (PDSTable)gPDSTable.ChildRelations[iRelationIndex].ChildTable;
                            if (secondaryPDSTable != null)
                            {
                                // When no columns are named, the child table's unique ID column is
                                // shown.
                                if (string.IsNullOrEmpty(sColExpr))
                                    sColExpr = secondaryPDSTable.Column_UniqueID;
                                // Matches child rows whose parent ID equals the cell's unique
                                // value, with single quotes doubled, so a value a'b becomes
                                // 'a''b'.
                                string sExpression1 = secondaryPDSTable.Column_ParentID + "='" + sValue.Replace("'", "''") + "'";
                                // The viewer's layout is saved per table in the repository folder
                                // as "Completion_<table name>.proteusgridlayout".
                                DataLayoutHelper.GridViewer(secondaryPDSTable.GetFilteredAndSortedDataView(sExpression1, secondaryPDSTable.Column_UniqueID), "Details behind cell: "+ ccd.CellText, sColExpr, 700, 600, 
                                Path.Combine(Repository.Current.RepositoryPath, "Completion_" + this.gPDSTable.Name + ".proteusgridlayout"));
                            }
                        }
                    }
                    else
                        Repository.Current.Evaluate(sExpression);

                }

            }
        }
        void toolTipController1_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // The tooltips allow HTML text, and the link clicked inside one is passed to the
            // helper as it stands.
            BRAVEBEX.Proteus.Util.GeneralUtil.ProcessStartOrEvaluateExpression(e.Link);
        }
        #endregion
    }
}
