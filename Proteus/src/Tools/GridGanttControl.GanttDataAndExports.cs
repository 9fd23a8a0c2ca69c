/*
 * Turns the rows of a grid view into Gantt data, chart series and export files.
 * GenerateGanttDataTable walks the view's rows in display order and fills a GanttDataTable with
 * data, group and detail entries. ExportToMPXFile writes such a table as an MPX text file, and
 * CreateSeries binds the chart's four series to a table and styles their labels from dataset
 * settings. The other exports use the view's GridDataTable, either to write an SPP layout or to
 * replay rows as SQL statements. GetLinkInfoPDSTable finds a table's link dataset so that
 * GetRelatedTasksFromTask can rerun network analysis and commit linked dates once the user
 * confirms, and FindSeriesPoint maps a chart point back to its row through gGanttDataTable.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using System.Data.SqlClient;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Data;

using Ionic.Zip;

using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraCharts;
using FillMode = DevExpress.XtraCharts.FillMode;

using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Windows;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Configuration.Layout;
using Proteus.Reporting;
using BRAVEBEX.Proteus.Data.Data;
using Garlevan.Reporting.Designer;


using Proteus.Data;



namespace Proteus.Tools
{
    public partial class GridGanttControl : ProteusToolControl
    {
        #region Public Functions

        /// <summary>
        /// Builds the printable Gantt report for one table. The report returned is the one
        /// ExportToGridGanttAllPages makes from the table's grid control, the settings, the title,
        /// the readable filter and pGanttPercent; it is then tagged with the active filter strings
        /// and given pTitle.
        /// </summary>
        public PSXtraReport ExportToGridGantt(bool pGenerateReportHeaderFooter, ReportHeaderFooter pReportHeaderFooter,
           ProteusReportSettings pProteusReportSettings, GridLayout pGridLayout, PrinterPageSettings pPrinterPageSettings, PDSTable pPDSTable,
           DateTime pProjectDay_First, DateTime pProjectDay_Last, DateTime pMinDate, DateTime pMaxDate, DateTime pCurrMinDate, DateTime pCurrMaxDate,
           DateTime pWorkScheduleDateLeft, DateTime pWorkScheduleDateRight, float pGanttPercent, bool pExpandDetails, bool pExpandGroups,
           ActiveFilterStringList pActiveFilterStringList, string pTitle, string pReadableFilter, double? pIndexLeft, double? pIndexRight)
        {
            
            PSXtraReport returnReport = new PSXtraReport(pGenerateReportHeaderFooter, pReportHeaderFooter, pPrinterPageSettings,"GridGantt",pReadableFilter,Repository.Current.Storage.GetReportImages().Select(v => v.GetImage()).ToArray());
            GridView gridView = GetTopMostGridView(pPDSTable.Index);

            // Detail expansion is forced off for this call only, and the change is logged as
            // information.
            if (pExpandDetails == true)
            {
                pExpandDetails = false;
                Log.AddLogMessage(GetLogSource(), LogInfoType.Info, "ExportToGridGantt Ajusted: ExpandDetails has to be turned off when creating GridGantt Report");
            }

            GanttDataTable pGanttDataTable = new GanttDataTable(Workspace.UniqueGanttFieldNames,GetLogSource());

            PDSGridControl pdsGridControl = GetPDSGridControl(pPDSTable.Index);
            returnReport = ExportToGridGanttAllPages(pGenerateReportHeaderFooter, pReportHeaderFooter, pProteusReportSettings, pdsGridControl.GridControl, pTitle,
                pReadableFilter, pGanttPercent);
            returnReport.Tag = ActiveFilterStrings;
            returnReport.Title = pTitle;
            return returnReport;
        }

        /// <summary>
        /// Replaces the target's rows with the view's rows: pDeleteSQL runs first, then
        /// pRowFormatString turns each row of the view's GridDataTable into one SQL statement,
        /// which runs in row order. Returns the number of statements run, or -1 after any failure,
        /// which is logged as fatal with the count reached.
        /// </summary>
        public int PublishGridToPlanningSystem(SqlDataConnectionBase pConnection, GridView pGridView, string pDeleteSQL, string pRowFormatString)
        {
            int ret = 0;
            try
            {
                // The delete runs before any row is read, so an empty view leaves the target
                // empty.
                pConnection.Execute(pDeleteSQL);


                GridDataTable gridDataTable = GridDataTable.GenerateGridDataTable(pGridView, GetLogSource());
                foreach (DataRow dataRow in gridDataTable.Rows)
                {
                    string strSQL = GridUtil.GetFormattedString(dataRow, pRowFormatString);
                    // The count rises before the statement runs, so if that statement throws, the
                    // logged number is the failing row's 1-based position.
                    ret++;
                    pConnection.Execute(strSQL);

                }
                return ret;
            }
            catch (Exception pEx)
            {
                Log.AddLogMessage(LogInfoType.Fatal, string.Format("Error in PublishGridToPlanningSystem() for row {0}", ret), pEx);
                return -1;
            }
        }

        public GridDataTable GetGridDataTable(GridView pGridView)
        {
            return GridDataTable.GenerateGridDataTable(pGridView, GetLogSource());
        }

        /// <summary>
        /// Builds an SPP layout named Proteus Layout from the view's GridDataTable, the control's
        /// table list and the workspace, then generates it; a null view does nothing.
        /// </summary>
        public void ExportToSPPFile(GridView pGridView, bool pLaunchFile)
        {
            if (pGridView == null) return;
            GridDataTable pGridDataTable = GridDataTable.GenerateGridDataTable(pGridView, GetLogSource());

            SPPObjects.SPPLayout sppLayout = new SPPObjects.SPPLayout(this.gPDSTableList, pGridView, pGridDataTable, "Proteus Layout",Workspace);
            sppLayout.GenerateSPP(true, GetLogSource());
        }

        /// <summary>
        /// Writes every row of the view, not only the rows scrolled into sight, to
        /// ProteusExport.mpx in the temp folder, and can open the file afterwards. A null view
        /// returns without writing.
        /// </summary>
        public void ExportToMPXFile(GridView pGridView, bool pLaunchFile)
        {
            GanttDataTable pGanttDataTable = new GanttDataTable(Workspace.UniqueGanttFieldNames,GetLogSource());
            if (pGridView != null)
            {
                int pFirstRowHandle = int.MinValue;
                int pLastRowHandle = int.MinValue;
                int pGanttHeight = 0;
                // The last argument asks for all rows, so every row counts as visible and the walk
                // never stops early.
                GenerateGanttDataTable(pGridView, ref pGanttDataTable, ref pFirstRowHandle, ref pLastRowHandle, ref pGanttHeight, true);
            }
            else return;
            // Placeholders: {0} is the project title, {1} and {2} are the Gantt chart's min and
            // max dates, and {3} holds the task lines; [GRIDFIELDS] is swapped in after
            // formatting.
            string strFileHeader = "MPX;Microsoft Project for Windows;4.0;ANSI\r\n"
              + "10;$;1;2;,;.\r\n"
              + "11;2;0;1;8;40;$0.00/h;$0.00/h;1;1\r\n"
              + "12;2;1;480;-;:;AM;PM;20\r\n"
              + "20;ProteusCal;1;1;1;1;1;1;1\r\n"
              + "26;{1};{2};1\r\n"
              + "30;{0};;;ProteusCal;{1};{2};0;;;;;;;;;;;;;;NA;NA;NA;NA;;;;;\r\n"
              + "60;ID;Unique ID;Name;Duration;Actual Start;Finish;% Complete;Outline Level;Milestone;[GRIDFIELDS]\r\n{3}\r\n";
            // Each Gantt row yields two lines. The first holds the task fields: ID and Unique ID
            // both set to the running count i, the name from RowID, the duration with a d suffix,
            // the dates, the rounded percent and the outline level from the row's Index. The
            // second carries the description.
            string strTask = "70;{0};{1};{2};{3}d;{4};{5};{6};{7};0;[GRIDVALUES]\r\n71;{8}\r\n";
            int i = 1;
            string gridFields = "Text1;";
            StringBuilder sb = new StringBuilder();
            foreach (GanttDataRow ganttDataRow in pGanttDataTable.Rows)
            {
                DateTime dtStart = Convert.ToDateTime(ganttDataRow.Start);
                DateTime dtFinish = Convert.ToDateTime(ganttDataRow.Finish);
                // Duration counts both end days: a start on the 3rd and a finish on the 5th give 2
                // + 1 = 3, and a finish on the start day gives 1.
                int duration = (dtFinish - dtStart).Days + 1;
                object oProgress = ganttDataRow.Progress;
                double progress = 0;
                if (oProgress != null && oProgress.ToString().Length > 0) progress = Math.Round(Convert.ToDouble(oProgress), 0);
                // Math.Round rounds halves to even, so 42.6 is written as 43% and 42.5 as 42%;
                // dates are written as yy-MM-dd.
                string task = string.Format(strTask, i, i, ganttDataRow.RowID, duration, string.Format("{0:yy-MM-dd}", dtStart), string.Format("{0:yy-MM-dd}", dtFinish), Math.Round(ganttDataRow.Progress, 0) + "%", ganttDataRow.Index, ganttDataRow.Description);
                string gridValues = ";";
                // Trimming the last separator from a lone ";" leaves an empty string, so each task
                // line ends right after the field that follows the outline level.
                task = task.Replace("[GRIDVALUES]", gridValues.Substring(0, gridValues.Length - 1));
                sb.Append(task);
                i++;
            }
            string mpxCode = string.Format(strFileHeader, "Proteus MSProject ExportPlan", string.Format("{0:yy-MM-dd}", gGanttChartControl.MinDate), string.Format("{0:yy-MM-dd}", gGanttChartControl.MaxDate), sb.ToString());
            // The same trim turns Text1; into Text1, the one extra field named in the header.
            mpxCode = mpxCode.Replace("[GRIDFIELDS]", gridFields.Substring(0, gridFields.Length - 1));
            // The file name is fixed, so each export overwrites the one before.
            string filePath = System.IO.Path.Combine(Path.GetTempPath(), "ProteusExport.mpx");
            System.IO.File.WriteAllText(filePath, mpxCode, Encoding.Default);
            if (pLaunchFile) Process.Start(filePath);
            BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Info, "Generated mpx file from Grid.  Filename: " + filePath);
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Fills pGanttDataTable from the view and returns how many entries were added, including
        /// those the group and detail helpers add. Rows are visited in display order through
        /// GetVisibleRowHandle: non-negative handles are data rows, negative ones are group or
        /// new-item rows. pGanttHeight is reset, then grows by RowHeight for each data row found
        /// and by whatever the helpers add.
        /// </summary>
        private int GenerateGanttDataTable(GridView pGridView, ref GanttDataTable pGanttDataTable, ref int pFirstRowHandle, ref int pLastRowHandle, ref int pGanttHeight, bool pDoAllRows)
        {
            int ret = 0;
            PDSTable pdsTable = ((PDSGridInfo)pGridView.Tag).PDSTable;
            // A view whose tag carries no table yields 0 and leaves the table and the ref
            // arguments untouched.
            if (pdsTable == null) return 0;
            pGanttHeight = 0;
            // Clearing and re-initialising makes each call start from an empty table bound to this
            // view's table.
            pGanttDataTable.Rows.Clear();
            pGanttDataTable.Init(pdsTable, gPDSTableList, true);
            GridColumn columnUniqueID = pGridView.Columns.ColumnByFieldName(pdsTable.Column_UniqueID);
            object uniqueID;
            int rowHandle = int.MinValue;
            int i = 0;
            bool isContinueProcessing = true;
            while (i < pGridView.RowCount & isContinueProcessing)
            {
                rowHandle = pGridView.GetVisibleRowHandle(i);
                if (rowHandle >= 0)//Normal Record
                {
                    RowVisibleState rowVisible = pGridView.IsRowVisible(rowHandle);
                    // With pDoAllRows the visibility check is bypassed, so rows outside the
                    // scrolled area are included too.
                    if (pDoAllRows) rowVisible = RowVisibleState.Visible;
                    if (rowVisible == RowVisibleState.Visible | pDoAllRows)
                    {
                        uniqueID = pGridView.GetRowCellValue(rowHandle, columnUniqueID);
                        // The row's unique ID is looked up by the table's key. A grid row with no
                        // matching table row adds no entry, but its handle is still recorded and
                        // its details are still processed.
                        PDSTableRow pdsTableRow = (PDSTableRow)pdsTable.Rows.Find((uniqueID));
                        if (pdsTableRow != null)
                        {
                            string grpDescr = "";
                            string descr = "";
                            // When the view is grouped, this row's group value becomes its group
                            // description, and its description starts with that value.
                            if (pGridView.GroupCount > 0)
                            {
                                grpDescr = pGridView.GetGroupRowValue(rowHandle).ToString();
                                descr = grpDescr + " descr later..";
                            }
                            pGanttDataTable.Add(pdsTable.Index, pdsTableRow, GanttDataType.Normal, grpDescr, descr);
                            pGanttHeight = pGanttHeight + pGridView.RowHeight;
                            ret++;
                        }
                        // pFirstRowHandle is taken only while it still equals short.MaxValue;
                        // pLastRowHandle always moves to the latest handle.
                        if (pFirstRowHandle == short.MaxValue) pFirstRowHandle = rowHandle;
                        pLastRowHandle = rowHandle;
                        ret = ret + CreateDetailGanttSeries(pGridView, rowHandle, ref pGanttDataTable, ref pGanttHeight, pDoAllRows);
                    }
                    else
                    {
                        // Once a first handle is recorded, the first invisible row ends the walk,
                        // so only one unbroken visible block is collected.
                        if (pFirstRowHandle != short.MaxValue) isContinueProcessing = false;
                    }
                }
                else //Group Record
                {
                    RowVisibleState rowVisible = pGridView.IsRowVisible(rowHandle);
                    if (pDoAllRows) rowVisible = RowVisibleState.Visible;
                    if (rowVisible == RowVisibleState.Visible)
                    {
                        // A group row adds its entries through CreateGroupGanttSeries; a new-item
                        // row adds no entry but still counts toward the result.
                        if (pGridView.IsGroupRow(rowHandle))
                        {
                            ret = ret + CreateGroupGanttSeries(pGridView, rowHandle, ref pGanttDataTable, ref pGanttHeight);
                            if (pFirstRowHandle == short.MaxValue) pFirstRowHandle = rowHandle;
                            pLastRowHandle = rowHandle;
                        }
                        else if (pGridView.IsNewItemRow(rowHandle))
                        {
                            ret++;
                            if (pFirstRowHandle == short.MaxValue) pFirstRowHandle = rowHandle;
                            pLastRowHandle = rowHandle;
                        }
                    }
                    else
                    {
                        if (pFirstRowHandle != short.MaxValue) isContinueProcessing = false;
                    }
                }
                i++;
            }
            pGanttDataTable.RemoveLastRowIfItIsAChildFooter();
            return ret;
        }

        /// <summary>
        /// Binds the chart's first four series, which must already exist, to pGanttDataTable,
        /// styles the planned and progress labels from the dataset's settings, then adds markers.
        /// Returns true only when the table has valid Gantt dates and no step throws. Any exception
        /// is logged as fatal and gives false, possibly after some series have already been set up.
        /// </summary>
        private bool CreateSeries(GanttChartControl pChartControl, GanttDataTable pGanttDataTable, int pIndex, ProteusDataSet pProteusDataSet)
        {
            bool didChart = false;
            if (pGanttDataTable.HasValidGanttDates)
            {
                try
                {
                    // The index order is fixed: 0 overlay, 1 planned, 2 progress, 3 group level.
                    // Each series takes its argument from the unique ID column, and its tag
                    // records its role.
                    Series overLayGanttSeries = pChartControl.Series[0];
                    overLayGanttSeries.Name = "Overlay";
                    overLayGanttSeries.Tag = new GanttSeriesInfo(GanttSeriesType.Ganttseriestype_Overlay);
                    overLayGanttSeries.ArgumentDataMember = pGanttDataTable.Column_UniqueID;
                    // Overlay and group-level bars span _MinDate to _MaxDate, planned bars span
                    // Start to Finish, and progress bars span Start to _ProgressDate.
                    overLayGanttSeries.ValueDataMembers.AddRange(new string[] { "_MinDate", "_MaxDate" });
                    overLayGanttSeries.DataSource = pGanttDataTable;


                    OverlappedGanttSeriesView overLayView = (OverlappedGanttSeriesView)overLayGanttSeries.View;



                    Series plannedGanttSeries = pChartControl.Series[1];
                    plannedGanttSeries.Name = "Planned";
                    plannedGanttSeries.Tag = new GanttSeriesInfo(GanttSeriesType.Ganttseriestype_Planned);
                    plannedGanttSeries.ArgumentDataMember = pGanttDataTable.Column_UniqueID;
                    plannedGanttSeries.ValueDataMembers.AddRange(new string[] { pGanttDataTable.Column_Start, pGanttDataTable.Column_Finish });
                    plannedGanttSeries.DataSource = pGanttDataTable;
                    OverlappedGanttSeriesView plannedView = (OverlappedGanttSeriesView)plannedGanttSeries.View;

                    // Widths are stored as percentages, so 65 becomes 0.65; 65 is also the
                    // fallback passed for a setting that cannot be converted.
                    plannedView.BarWidth = GeneralUtil.SafeConvertToInt(pProteusDataSet.BarWidth, 65)/100d;
                    plannedView.MaxValueMarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
                    plannedView.MinValueMarkerVisibility = DevExpress.Utils.DefaultBoolean.False;
                    
                    Series progressGanttSeries = pChartControl.Series[2];
                    OverlappedGanttSeriesView progressView = (OverlappedGanttSeriesView)progressGanttSeries.View;
                   
                    double progWidth = GeneralUtil.SafeConvertToInt(pProteusDataSet.ProgBarWidth, 20) /100d;
                   
                    // A zero width is replaced by 0.1, so the progress bar always has some width;
                    // the conversion fallback of 20 gives 0.2.
                    if (progWidth == 0) progWidth = 0.1;
                    progressView.BarWidth = progWidth;


                    progressGanttSeries.Name = "Progress";
                    progressGanttSeries.Tag = new GanttSeriesInfo(GanttSeriesType.Ganttseriestype_Progress);
                    progressGanttSeries.ArgumentDataMember = pGanttDataTable.Column_UniqueID;
                    progressGanttSeries.ValueDataMembers.AddRange(new string[] { pGanttDataTable.Column_Start, "_ProgressDate" });
                    progressGanttSeries.DataSource = pGanttDataTable;

                    Series groupGanttSeries = pChartControl.Series[3];
                    groupGanttSeries.Name = "Group Level";
                    groupGanttSeries.Tag = new GanttSeriesInfo(GanttSeriesType.Ganttseriestype_Grouping);
                    groupGanttSeries.ArgumentDataMember = pGanttDataTable.Column_UniqueID;
                    groupGanttSeries.ValueDataMembers.AddRange(new string[] { "_MinDate", "_MaxDate" });
                    groupGanttSeries.DataSource = pGanttDataTable;



                    // Planned labels are switched on only when right-of-bar text is configured;
                    // otherwise the series keeps its current setting.
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelTextRightOfBar))
                    {
                        plannedGanttSeries.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    }
                    plannedGanttSeries.Label.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;

                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelBorderWidth))
                    {
                        // Negative widths clamp to 0, and a width of 0 leaves the border hidden.
                        int BorderWidth = Math.Max(GeneralUtil.SafeConvertToInt(pProteusDataSet.BarLabelBorderWidth, 0), 0);
                        if (BorderWidth > 0)
                        {
                            plannedGanttSeries.Label.Border.Thickness = BorderWidth;
                            plannedGanttSeries.Label.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
                        }
                    }
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelFillMode))
                        plannedGanttSeries.Label.FillStyle.FillMode = (FillMode)Enum.Parse(typeof(FillMode), pProteusDataSet.BarLabelFillMode, true);
                    // With no colours configured, labels get gray text on a transparent
                    // background; the fill and style names are parsed ignoring case.
                    string myColor = "gray";
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelTextColor)) myColor = pProteusDataSet.BarLabelTextColor;
                    plannedGanttSeries.Label.TextColor = ColorHelper.ColorFromString(myColor);
                    string bkgdFillColor = "Transparent";
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelColor)) bkgdFillColor = pProteusDataSet.BarLabelColor;
                    plannedGanttSeries.Label.BackColor = ColorHelper.ColorFromString(bkgdFillColor);
                    // The second colour applies only to the gradient or hatch fill modes. An
                    // unparsable gradient or hatch style is ignored, which leaves the style the
                    // options already had.
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelColor2) && pProteusDataSet.BarLabelFillMode.ToLower() == "gradient") 
                    {
                        (plannedGanttSeries.Label.FillStyle.Options as FillOptionsColor2Base).Color2 = ColorHelper.ColorFromString(pProteusDataSet.BarLabelColor2);
                        try
                        {
                            (plannedGanttSeries.Label.FillStyle.Options as RectangleGradientFillOptions).GradientMode = (RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), pProteusDataSet.BarLabelGradientMode, true);
                        }
                        catch
                        {
                        }

                    }
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelColor2) && pProteusDataSet.BarLabelFillMode.ToLower() == "hatch")
                    {
                        (plannedGanttSeries.Label.FillStyle.Options as HatchFillOptions).Color2 = ColorHelper.ColorFromString(pProteusDataSet.BarLabelColor2);
                        try
                        {
                            (plannedGanttSeries.Label.FillStyle.Options as HatchFillOptions).HatchStyle = (System.Drawing.Drawing2D.HatchStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), pProteusDataSet.BarLabelGradientMode, true);
                        }
                        catch
                        {
                        }

                    }
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelBorderColor)) plannedGanttSeries.Label.Border.Color = ColorHelper.ColorFromString(pProteusDataSet.BarLabelBorderColor);
                    string fontName = "Arial";
                    float fontSize = 7;
                    string fontStyle = "Regular";
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelFontName)) fontName = pProteusDataSet.BarLabelFontName;
                    // The font defaults are Arial, 7 points, Regular. A size or style that does
                    // not parse throws, and the catch below then ends the whole method.
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelFontSize)) fontSize = float.Parse(pProteusDataSet.BarLabelFontSize);
                    if (!String.IsNullOrEmpty(pProteusDataSet.BarLabelFontStyle)) fontStyle = pProteusDataSet.BarLabelFontStyle;
                    plannedGanttSeries.Label.Font = new Font(fontName, fontSize, (FontStyle)Enum.Parse(typeof(FontStyle), fontStyle, true), GraphicsUnit.Point);

                    // Progress labels follow the same rules using their ProgBar settings, except
                    // that a border colour also makes the border visible, whatever the width.
                    progressGanttSeries.Label.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelBorderWidth))
                    {
                        int BorderWidth = Math.Max(GeneralUtil.SafeConvertToInt(pProteusDataSet.ProgBarLabelBorderWidth, 0), 0);
                        if (BorderWidth > 0)
                        {
                            progressGanttSeries.Label.Border.Thickness = BorderWidth;
                            progressGanttSeries.Label.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
                        }
                    }
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelFillMode))
                        progressGanttSeries.Label.FillStyle.FillMode = (FillMode)Enum.Parse(typeof(FillMode), pProteusDataSet.ProgBarLabelFillMode, true);
                    myColor = "gray";
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelTextColor)) myColor = pProteusDataSet.ProgBarLabelTextColor;
                    progressGanttSeries.Label.TextColor = ColorHelper.ColorFromString(myColor);
                    bkgdFillColor = "Transparent";
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelColor)) bkgdFillColor = pProteusDataSet.ProgBarLabelColor;
                    progressGanttSeries.Label.BackColor = ColorHelper.ColorFromString(bkgdFillColor);
                    
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelColor2) && pProteusDataSet.ProgBarLabelFillMode.ToLower() == "gradient")
                    {
                        (progressGanttSeries.Label.FillStyle.Options as FillOptionsColor2Base).Color2 = ColorHelper.ColorFromString(pProteusDataSet.ProgBarLabelColor2);
                        try
                        {
                            (progressGanttSeries.Label.FillStyle.Options as RectangleGradientFillOptions).GradientMode = (RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), pProteusDataSet.ProgBarLabelGradientMode, true);
                        }
                        catch
                        {
                        }

                    }
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelColor2) && pProteusDataSet.ProgBarLabelFillMode.ToLower() == "hatch")
                    {
                        (progressGanttSeries.Label.FillStyle.Options as HatchFillOptions).Color2 = ColorHelper.ColorFromString(pProteusDataSet.ProgBarLabelColor2);
                        try
                        {
                            (progressGanttSeries.Label.FillStyle.Options as HatchFillOptions).HatchStyle = (System.Drawing.Drawing2D.HatchStyle)Enum.Parse(typeof(System.Drawing.Drawing2D.HatchStyle), pProteusDataSet.ProgBarLabelGradientMode, true);
                        }
                        catch
                        {
                        }

                    }

                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelBorderColor))
                    {
                        progressGanttSeries.Label.Border.Color = ColorHelper.ColorFromString(pProteusDataSet.ProgBarLabelBorderColor);
                        progressGanttSeries.Label.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
                    }
                    fontName = "Arial";
                    fontSize = 7;
                    fontStyle = "Regular";
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelFontName)) fontName = pProteusDataSet.ProgBarLabelFontName;
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelFontSize)) fontSize = float.Parse(pProteusDataSet.ProgBarLabelFontSize);
                    if (!String.IsNullOrEmpty(pProteusDataSet.ProgBarLabelFontStyle)) fontStyle = pProteusDataSet.ProgBarLabelFontStyle;
                    progressGanttSeries.Label.Font = new Font(fontName, fontSize, (FontStyle)Enum.Parse(typeof(FontStyle), fontStyle, true), GraphicsUnit.Point);



                    CreateMarkers(pChartControl, pGanttDataTable, pIndex, pProteusDataSet);
                    didChart = true;
                }
                catch (Exception e)
                {
                    string ee = e.StackTrace;
                    BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.Fatal, "Runtime Error: " + BRAVEBEX.Proteus.Util.GeneralUtil.GetCustomExceptionMessage(e));
                }
            }
            return didChart;
        }

        /// <summary>
        /// Returns null when the view's tag is not a PDSGridInfo; otherwise defers to the table
        /// overload.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.PDSTable GetLinkInfoPDSTable(GridView pGridView)
        {
            if (pGridView.Tag != null && pGridView.Tag is PDSGridInfo)
            {
                PDSTable pPDSTable = ((PDSGridInfo)pGridView.Tag).PDSTable;
                return GetLinkInfoPDSTable(pPDSTable);
            }
            else return null;
        }
        /// <summary>
        /// Finds the table's dataset by ProteusDataSetIndex, then checks every workspace dataset
        /// whose parent is that dataset and which is flagged as link data. If several match, the
        /// last in workspace order wins; if none match, the result is null.
        /// </summary>
        private BRAVEBEX.Proteus.Data.Data.PDSTable GetLinkInfoPDSTable(BRAVEBEX.Proteus.Data.Data.PDSTable pPDSTable)
        {
            PDSTable pdsLinkTable = null;
            int parentPDSTableIndex = pPDSTable.Index;
            ProteusDataSet pParentProteusDataSet = Workspace.DataSets.Find(pPDSTable.ProteusDataSetIndex);
            foreach (ProteusDataSet pProteusDataSet in Workspace.DataSets)
            {
                ProteusDataSet pProteusParentDataSet = pProteusDataSet.ParentDataSet;
                if (pProteusParentDataSet != null && (pProteusParentDataSet).Equals(pParentProteusDataSet))
                    if (pProteusDataSet.IsLinkData)
                    {
                        // The link dataset's index is used directly as the table index in
                        // gPDSTableList.
                        pdsLinkTable = gPDSTableList.GetPDSTableByIndex(pProteusDataSet.Index);
                    }
            }
            return pdsLinkTable;
        }

        /// <summary>
        /// Carries date changes from the tasks in pFromObjectIDList through the linked network.
        /// Nothing happens when there is no link table, when the node and link structure cannot be
        /// rebuilt, when the analysis fails, or when it reports no changed dates.
        /// </summary>
        private void GetRelatedTasksFromTask(PDSTable pPDSTable, List<object> pFromObjectIDList, CalendarList pCalendars)
        {
            PDSTable pdsLinkTable = GetLinkInfoPDSTable(pPDSTable);

            if (pdsLinkTable != null)
            {
                Proteus.Network.NetworkAnalysis pNetworkAnalysis = new Proteus.Network.NetworkAnalysis();
                bool ok = pNetworkAnalysis.ReBuildNodeAndLinkStructure(pPDSTable, pdsLinkTable, pFromObjectIDList, pCalendars);
                if (ok)
                {
                    if (pNetworkAnalysis.AnalyzeNetwork(pFromObjectIDList, DateTime.MinValue, DateTime.MinValue, false))
                    {
                        string message = pNetworkAnalysis.GetAnalyzedDatesText(false, pFromObjectIDList, 10);
                        if (message.Length > 0)
                        {
                            // The user sees the analysed date changes, and only OK lets
                            // CommittChanges write them; Cancel leaves them uncommitted.
                            DialogResult dialogResult = MessageBox.Show(message, string.Format("Do you wish to update linked {0} as well?:", pPDSTable.Name),
                                System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                            if (dialogResult == System.Windows.Forms.DialogResult.OK)
                                pNetworkAnalysis.CommittChanges();
                        }

                    }

                }
            }
        }
        /// <summary>
        /// Scans pSeries in order for the first point whose Gantt row belongs to table pDataIndex
        /// and whose primary key, as text, equals pID as text; returns null when nothing matches.
        /// </summary>
        private SeriesPoint FindSeriesPoint(Series pSeries, object pID, int pDataIndex)
        {
            SeriesPoint ret = null;
            for (int i = 0; i < pSeries.Points.Count; i++)
            {
                SeriesPoint pSeriesPoint = pSeries.Points[i];
                // SeriesPointID is used as a row position in gGanttDataTable, so the points must
                // come from that table, with IDs that follow its row order.
                GanttDataRow ganttDataRow = (GanttDataRow)gGanttDataTable.Rows[pSeriesPoint.SeriesPointID];
                if (ganttDataRow.PDSTableRow != null && ganttDataRow.PDSTableRow.Index == pDataIndex)
                {
                    if (ganttDataRow.PDSTableRow.PrimKey.ToString().CompareTo(pID.ToString()) == 0)
                    {
                        ret = pSeriesPoint;
                        break;
                    }
                }
            }
            return ret;
        }
        #endregion
    }
}
