/*
 * Static helpers for DevExpress grids built on Proteus tables: they capture and reapply pivot
 * field placement, restore saved grid layouts from compressed XML, export grid cells as an array
 * for ProteusExcel charts, and apply number formats, sorting and column order.
 * RestoreGridViewLayout is the hub. The file-based restore methods read layout dumps from the temp
 * folder and feed them to it, and it in turn calls SetSortOn_Original_Start and several GridUtil
 * helpers. Several methods read the view's Tag, which is expected to hold a GridInfo or
 * PDSGridInfo carrying the config level, config index and table. Layout restores therefore need
 * the Tag to be set before they are called.
 */
using BRAVEBEX;
using BRAVEBEX.Evaluator;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraPivotGrid;
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using BRAVEBEX.QA;
using Proteus.Data;

namespace Proteus.Util
{
    public class PDSGridUtil : GridUtil
    {
        /// <summary>
        /// Records each visible pivot field's name and area in the control's field order. Hidden
        /// fields are left out, so SetPivotGridInfo can later make exactly this set visible again.
        /// </summary>
        public static QSPivotGridInfo GetPivotGridInfo(PivotGridControl pPivCtl)
        {
            QSPivotGridInfo result = new QSPivotGridInfo();
            foreach (PivotGridField F in pPivCtl.Fields)
            {
                if (F.Visible)
                {
                    QSPivotFieldInfo PivotField = new QSPivotFieldInfo(F.FieldName, F.Area);
                    result.PivotKeyFields.Add(PivotField);
                }
            }

            return result;
        }

        public static void SetPivotGridInfo(QSPivotGridInfo pPivInfo, PivotGridControl pPivCtl)
        {
            // A null field list means there is nothing to apply, so the control is left untouched.
            if (pPivInfo.PivotKeyFields == null) return; 
            try
            {
                // set fields at the end to beef up performance
                foreach (QSPivotFieldInfo PivotField in pPivInfo.PivotKeyFields)
                {
                    // Only listed fields are touched: each gets its stored area and is made
                    // visible, while unlisted fields keep their current visibility. Any exception
                    // is logged, and the fields after the failing one are not applied.
                    pPivCtl.Fields[PivotField.FieldName].Area = PivotField.AreaName;
                    pPivCtl.Fields[PivotField.FieldName].Visible = true;
                }
            }
            catch (System.Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, String.Format("SetPivotGridInfo failed: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
        }

        /// <summary>
        /// Makes individual columns read/write/ro dependent on underlying data source
        /// To be used after restoring layouts
        /// </summary>
        /// <param name="pGridView"></param>
        /// <returns>Number of columns whose ReadOnly setting was changed</returns>
        protected static int PDSSyncColumnReadWriteWithDataSource(GridView pGridView)
        {
            int Result = 0;
            DataTable BaseTable = null;

            // The base table comes from a DataView data source first, otherwise from a GridInfo in
            // the Tag. With neither, no column is changed and 0 is returned.
            if (pGridView.DataSource != null && pGridView.DataSource is DataView)
            {
                DataView DView = (DataView)pGridView.DataSource;
                BaseTable = DView.Table;
            }
            else
            {
                if (pGridView.Tag != null)
                {
                    // Proteus Datatable
                    if (pGridView.Tag is GridInfo)
                    {
                        BaseTable = ((GridInfo)pGridView.Tag).DataTable;
                    }
                }
            }

            if (BaseTable != null)
            {
                for (int Idx = 0; Idx < pGridView.Columns.Count; Idx++)
                {
                    GridColumn GCol = pGridView.Columns[Idx];
                    DataColumn BaseCol = null;

                    // <ColumnFilters...> are stored altogether even though they may not exist in the view if the user
                    //                    chose a saved report layout.  We must check whether the columns exist
                    //                    before trying to use one.

                    if (BaseTable.Columns.Contains(GCol.FieldName)) BaseCol = BaseTable.Columns[GCol.FieldName];

                    if (BaseCol != null)
                    {
                        // Editing is enabled first so that the data column's ReadOnly flag alone
                        // decides editability. The count rises only when ReadOnly actually
                        // differs.
                        GCol.OptionsColumn.AllowEdit = true;

                        if (GCol.OptionsColumn.ReadOnly != BaseCol.ReadOnly)
                        {
                            GCol.OptionsColumn.ReadOnly = BaseCol.ReadOnly;
                            Result++;
                        }

                        if (BaseCol is QSDataColumn)
                        {
                            // A QSDataColumn with read-only access overrides the step above:
                            // editing is switched off and ReadOnly is cleared. This adds to the
                            // count every time, so one column can be counted twice.
                            if (((QSDataColumn)BaseCol).ValueAccessType == ValueAccessType.ReadOnly)
                            {
                                GCol.OptionsColumn.AllowEdit = false;
                                GCol.OptionsColumn.ReadOnly = false;
                                Result++;
                            }
                        }
                    }
                }
            }

            return Result;
        }

        public static bool RestoreGridViewLayout(BaseView pBaseView, string pCompressedLayoutXML)
        {
            bool blnDebug = false;
            bool blnGridView = pBaseView is GridView;
            bool Result = false;

            // A null view returns false before BeginUpdate, so the finally block below only ever
            // runs on a non-null view.
            if (pBaseView == null) return Result;

            try
            {
                // Update and selection batching are opened here and closed in the finally block,
                // so an exception does not leave the view inside BeginUpdate.
                pBaseView.BeginUpdate();
                pBaseView.BeginSelection();

                bool blnIsFilterGrid = false;
                PDSGridInfo Ginfo = null;

                if (pBaseView.Tag != null)
                {
                    // The Tag is cast directly. A Tag of another type throws, which the outer
                    // catch logs while Result stays false.
                    Ginfo = (PDSGridInfo)pBaseView.Tag;
                    blnIsFilterGrid = pBaseView.Tag is FilterGridInfo;
                }

                string originalFilterString = "";

                if (!string.IsNullOrEmpty(pCompressedLayoutXML))
                {
                    if (blnGridView)
                    {
                        // The current filter string is saved before the layout load and put back
                        // after it, so the restored layout does not replace the filter that was
                        // active.
                        GridUtil.ClearUnboundExpressions((GridView)pBaseView);
                        originalFilterString = ((GridView)pBaseView).ActiveFilterString;
                    }

                    // The stored layout is base64-compressed text. It is decompressed, written as
                    // UTF-8 into one stream, parsed, and re-serialized into a second stream, so
                    // only XML that parsed reaches the grid.
                    string xmlFilterString = Base64Compressor.Decompress(pCompressedLayoutXML);
                    MemoryStream mstrmXml = new MemoryStream();
                    MemoryStream mstrmCleanedXml = new MemoryStream();

                    StreamWriter sw = new StreamWriter(mstrmXml, System.Text.Encoding.UTF8);
                    sw.Write(xmlFilterString);
                    sw.Flush();
                    mstrmXml.Position = 0;

                    try
                    {
                        System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                        // With no resolver set, external resources referenced by the layout XML
                        // are not fetched during parsing.
                        xd.XmlResolver = null;
                        xd.Load(mstrmXml);

                        XmlTextWriter xw = new XmlTextWriter(mstrmCleanedXml, System.Text.Encoding.UTF8);
                        xd.WriteTo(xw);

                        xw.Flush();

                        // The stream is rewound so that RestoreLayoutFromStream reads the
                        // re-serialized XML from its start.
                        mstrmCleanedXml.Position = 0;
                        if (blnDebug)
                        {
                            try
                            {
                                string fn = @"c:\DefaultLayoutPreLoad_" + (blnIsFilterGrid ? "Filter" : "Grid") + "_" + (blnGridView ? "GridView" : "LayoutView") + Ginfo.ConfigLevel + "_" + Ginfo.ConfigIndex + ".txt";
                                System.Diagnostics.Debug.WriteLine("RestoreGridLayout.  Layoutfile written for trace: " + fn);
                                xd.Save(fn);
                            }
                            catch (Exception ex)
                            {
                                Log.AddLogMessage(LogInfoType.Error, "Restore Filter Debug Failed: " + GeneralUtil.GetCustomExceptionMessage(ex));
                            }
                        }

                        try
                        {
                            // Columns stored in the layout but absent from the view are discarded,
                            // and view columns missing from the layout are not kept, so the
                            // restore only affects columns both sides share.
                            if (pBaseView is ColumnView)
                            {
                                ((ColumnView)pBaseView).OptionsLayout.Columns.RemoveOldColumns = true;
                                ((ColumnView)pBaseView).OptionsLayout.Columns.AddNewColumns = false;
                            }

                            // The Tag is captured before a full restore and written back
                            // afterwards, because the full layout may replace it. LayoutViews are
                            // never restored from the stream.
                            PDSGridInfo Ginfo2 = pBaseView.Tag as PDSGridInfo;

                            if (!(pBaseView is LayoutView))
                            {
                                pBaseView.RestoreLayoutFromStream(mstrmCleanedXml, OptionsLayoutBase.FullLayout);
                                pBaseView.Tag = Ginfo2;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed stream restore is only logged. The steps below still run,
                            // and Result still becomes true.
                            Log.AddLogMessage(LogInfoType.Error, "RestoreGridViewLayout Failed: " + GeneralUtil.GetCustomExceptionMessage(ex));
                        }


                        // After the load, the saved filter is reapplied and column editability is
                        // resynced with the data. A default _Original_Start sort is added when no
                        // sort exists, and zooming into detail views is turned off.
                        if (pBaseView is GridView)
                        {
                            ((GridView)pBaseView).ActiveFilterString = originalFilterString;

                            GridUtil.SyncColumnReadWriteWithDataSource((GridView)pBaseView);

                            if (Ginfo != null) SetSortOn_Original_Start((GridView)pBaseView, Ginfo.PDSTable);


                            ((GridView)pBaseView).OptionsDetail.AllowZoomDetail = false;
                        }

                        if (pBaseView is ColumnView) GridUtil.SyncLayoutColumnsWithViewSource((ColumnView)pBaseView, true);

                        // Filter grids skip the settings that are applied to ordinary grids.
                        if (!blnIsFilterGrid) GridUtil.SetNeededGridSettings(pBaseView);

                        Result = true;
                    }
                    catch (Exception Ex)
                    {
                        // Reached when, for example, the decompressed text is not well-formed XML.
                        // The view keeps its previous layout and false is returned.
                        Log.AddLogMessage(LogInfoType.Error, "RestoreGridViewLayout Failed: " + GeneralUtil.GetCustomExceptionMessage(Ex));
                        Result = false;
                    }
                    finally
                    {
                        // Both memory streams are closed whether parsing succeeded or not.
                        mstrmXml.Close();
                        mstrmCleanedXml.Close();
                    }
                }
                else
                {
                    // With no stored layout, columns are regenerated from the data source and the
                    // column menu is enabled. Columns matching the pattern ^_, which matches names
                    // starting with an underscore, are hidden. Result stays false on this path.
                    if (blnGridView)
                    {
                        ((GridView)pBaseView).PopulateColumns();
                        ((GridView)pBaseView).OptionsMenu.EnableColumnMenu = true;
                        GridUtil.HideColumnsMatchingPattern((GridView)pBaseView, "^_");
                    }
                }

                // Both paths end here. Grid views are guaranteed a visible column and get
                // auto-filter conditions by data type. Other views get a card caption instead, for
                // example "{0} of {1} Orders: {2}" for a table named Orders.
                if (blnGridView)
                {
                    //Show a Column
                    GridUtil.EnsureAtLeastOneColumnVisible((GridView)pBaseView, true);

                    GridUtil.SetAutoFilterConditionAccToDataType((GridView)pBaseView, blnIsFilterGrid);
                }
                else
                {
                    string TblName = "";
                    if (Ginfo.PDSTable != null) TblName = Ginfo.PDSTable.Name;
                    ((LayoutView)pBaseView).CardCaptionFormat = "{0} of {1} " + TblName + ": {2}";
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and Result keeps whatever value it had reached.
                Log.AddLogMessage(LogInfoType.Error, String.Format("SetPivotGridInfo failed: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
            finally
            {
                // Selection and update batching are closed in the reverse order of opening.
                pBaseView.EndSelection();
                pBaseView.EndUpdate();
            }

            return Result;
        }

        /// <summary>
        /// To load layouts that will override all the user's saved layouts, 
        /// use RestoreAllLayoutsForGridViewFromFile to load files named:
        ///     Proteus_LayoutDump_config-level_config-index.txt
        ///             
        /// In some cases, it may be useful to call RestoreSingleLayoutForGridViewFromFile to override individual layouts.
        /// </summary>
        /// <param name="pGridView"></param>
        /// <param name="pFileNamePattern"></param>
        /// <param name="pDecompressed"></param>
        /// <param name="pAddLogMessage"></param>
        /// <param name="pUseTopGridsForCurrentSubGrids"></param>
        public static void RestoreAllLayoutsForGridViewFromFile_Testing(GridView pGridView, string pFileNamePattern, bool pDecompressed, bool pAddLogMessage, bool pUseTopGridsForCurrentSubGrids)
        {
            GridView GV = pGridView;
            // The top view is restored first. After it, only the direct child level nodes are
            // visited whose template is a GridView with a Tag holding a PDSTable; deeper levels
            // are not visited. Every call passes an empty pattern, so the default file name is
            // used.
            RestoreSingleLayoutForGridViewFromFile(GV, "", pDecompressed, pAddLogMessage, pUseTopGridsForCurrentSubGrids);

            if (pGridView.GridControl.LevelTree != null && pGridView.GridControl.LevelTree.Nodes != null && pGridView.GridControl.LevelTree.Nodes.Count > 0)
            {
                GridLevelNodeCollection Nodes = ((GridView)GV).GridControl.LevelTree.Nodes;

                if ((Nodes != null) && (Nodes.Count > 0))
                {
                    foreach (GridLevelNode Node in Nodes)
                    {
                        if (Node.LevelTemplate is GridView)
                        {
                            GridView NestedGridView = (GridView)Node.LevelTemplate;

                            if (NestedGridView.Tag != null)
                            {
                                PDSGridInfo GridInfo = (PDSGridInfo)NestedGridView.Tag;
                                if (GridInfo != null)
                                {
                                    if (GridInfo.PDSTable != null)
                                    {
                                        RestoreSingleLayoutForGridViewFromFile(NestedGridView, "", pDecompressed, pAddLogMessage, pUseTopGridsForCurrentSubGrids);
                                    }
                                }
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Builds the cell array for a ProteusExcel chart: an optional header row, then one row per
        /// data row in visible order (group rows are skipped, so their rows stay null at the end).
        /// Columns before pFirstNumericColumn stay text; the rest become doubles, with 0 where
        /// conversion fails.
        /// </summary>
        public static object[,] GetGridValuesForProteusExcelGraph(GridView pGridView, int pFirstNumericColumn, int pStartCol, bool pIncludeColumnHeaders, bool pIncludeHiddenColumns)
        {
            // The array has one row per visible row plus an optional header row. Skipped rows
            // leave nulls at the bottom: for example, 10 rows including 2 group rows, with
            // headers, give 11 array rows, of which the last 2 stay null.
            int Rows = pGridView.RowCount;
            // The column count must match the selection rule used by both loops below: columns at
            // or after pStartCol, with hidden ones included only when requested.
            int GridCols = pIncludeHiddenColumns ? pGridView.Columns.Cast<GridColumn>().Count(col => col.AbsoluteIndex >= pStartCol) : GridUtil.GetVisibleColumnsCount(pGridView, pStartCol);
            object[,] RealData = new object[Rows + (pIncludeColumnHeaders ? 1 : 0), GridCols];

            // ProteusExcel workbooks show graph info in a header if the first data row starts with "<"

            bool bCreateBarChart = true;
            int r = 0;
            int c = 0;
            if (pIncludeColumnHeaders)
            {
                foreach (GridColumn col in pGridView.Columns)
                {
                    // The | operator binds tighter than &&, so this reads AbsoluteIndex >=
                    // pStartCol && (Visible | pIncludeHiddenColumns). Header text gets a leading
                    // apostrophe because bCreateBarChart is true.
                    if (col.AbsoluteIndex >= pStartCol && col.Visible | pIncludeHiddenColumns)
                    {
                        string x = col.ToString();
                        if (bCreateBarChart) x = "'" + x;
                        RealData[r, c] = x;
                        c++;
                    }
                }
                r++;
            }

            for (int rgrid = 0; rgrid < pGridView.RowCount; rgrid++)
            {
                // rgrid is a visible position and is converted to a row handle, so the exported
                // rows follow the grid's current sort and grouping.
                int rowHandle = pGridView.GetVisibleRowHandle(rgrid);
                if (pGridView.IsGroupRow(rowHandle)) continue;
                string strHexcolor = "";
                string ChartHeaders = "";
                int LC = 0;

                DataRow row = pGridView.GetDataRow(rowHandle);

                // Histogram rows choose the chart code: M for split histograms with no colour, B
                // otherwise, and none for Unknown. Cumulated rows switch to L with LC 2 when the
                // line type is Line, or to C otherwise. A line weight above 1 adds 32, so a
                // cumulated line of weight 3 gives LC 34.
                if (row is HistDataRow)
                {
                    HistDataRow histRow = (HistDataRow)row;
                    strHexcolor = (histRow.ChartType == ChartType.SplitHistogram ? "" : ColorHelper.GetHexColor(ColorHelper.ColorFromString(histRow.ColorString), true));
                    LC = 0;
                    ChartHeaders = (histRow.ChartType == ChartType.SplitHistogram ? "M" : "B");

                    if (histRow.ChartType == ChartType.Unknown) ChartHeaders = "";

                    if (histRow.IsCumulated)
                    {
                        if (histRow.SeriesData.PFP.LineType == PFPLineType.Line)
                        {
                            ChartHeaders = "L";
                            LC += 2;
                        }
                        else
                        {
                            ChartHeaders = "C";
                        }

                    }

                    if (histRow.SeriesData != null)
                    {
                        if (histRow.SeriesData.PFP != null)
                        {
                            // If it's a line series, it can have a thickness associated with it
                            if (GeneralUtil.SafeConvertToInt(histRow.SeriesData.PFP.LineWeight, 1) > 1)
                            {
                                LC += 32;
                            }
                        }
                    }
                }
                else if (row is CompletionDataRow)
                {
                    CompletionDataRow cdr = (CompletionDataRow)row;

                    // Completion rows are exported only when their Tag holds a formatting group
                    // that wants a summary. Otherwise continue skips them without advancing r.
                    if (cdr.Tag != null)
                    {
                        CompletionReportFormattingGroup crg = (CompletionReportFormattingGroup)cdr.Tag;
                        if (crg.NoSummary) continue;
                        strHexcolor = ColorHelper.GetHexColor(ColorHelper.ColorFromString(crg.BackColor), true);
                    }
                    else
                    {
                        continue;
                    }


                    LC = 0;
                    ChartHeaders = "M";
                }

                // LC appears in the prefix only when it is positive: 0 gives an empty string and
                // 34 gives "34".
                string CH = (LC) > 0 ? LC.ToString() : "";

                c = 0;
                foreach (GridColumn col in pGridView.Columns)
                {
                    if (col.AbsoluteIndex >= pStartCol && col.Visible | pIncludeHiddenColumns)
                    {
                        // Every cell value is turned into a string first. Numeric columns then
                        // parse it back with SafeConvertToDouble, using 0 when parsing fails.
                        object o = pGridView.GetRowCellValue(rowHandle, col).ToString();
                        // c counts exported columns, not grid indices. With pFirstNumericColumn 1,
                        // only the first exported column stays text and carries the chart prefix;
                        // a row with no chart code and no colour becomes "<>North". With
                        // pFirstNumericColumn 0, no column gets the prefix.
                        if (c < pFirstNumericColumn)
                        {
                            if (c == 0)
                            {
                                o = "<" + ChartHeaders + CH + (strHexcolor.Length > 0 ? "&H" + strHexcolor + "&" : "") + ">" + o;
                            }
                        }
                        else
                        {
                            o = GeneralUtil.SafeConvertToDouble(o, 0d);
                        }

                        RealData[r, c] = o;
                        c++;
                    }
                }

                r++;

            }


            return RealData;

        }

        public static void SetGridColumnProperties(GridView pGridView, DateTime pFromDateTime, DateTime pToDateTime, HorzAlignment pHeaderHorizAlignment, HorzAlignment pCellHorizAlignment, string pFormatString, bool pAutoFitColumns)
        {
            // An empty format string defaults to a number with thousands separators and no
            // decimals.
            if (pFormatString == "") pFormatString = "{0:#,##0}";
            if (pGridView == null) return;

            HistTable HT = null;
            if (pGridView.GridControl.DataSource is HistTable)
            {
                HT = (HistTable)pGridView.GridControl.DataSource;
            }

            pGridView.BeginUpdate();

            int Cnt = 0;
            foreach (GridColumn Col in pGridView.Columns)
            {
                string Type = Col.ColumnType.Name;

                // Numeric columns are picked by type name. The case-insensitive pattern matches
                // any name containing Decimal, Int32 or Double, so Int64 or Single columns keep
                // their current format.
                if (System.Text.RegularExpressions.Regex.Match(Type, "Decimal|Int32|Double", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success)
                {
                    Col.DisplayFormat.FormatString = pFormatString;
                    Col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                    Col.SummaryItem.DisplayFormat = pFormatString;
                    Col.AppearanceCell.TextOptions.HAlignment = pCellHorizAlignment;
                    Col.AppearanceHeader.TextOptions.HAlignment = pHeaderHorizAlignment;
                }

                // The first column in collection order is pinned to the left edge, and it need not
                // be the first visible one.
                if (Cnt == 0)
                {
                    Col.Fixed = FixedStyle.Left;
                }

                if (pAutoFitColumns) Col.BestFit();

                Cnt++;
            }

            pGridView.EndUpdate();
        }

        public static void RestoreSingleLayoutForGridViewFromFile(GridView pGridView, string pFileNamePattern, bool pDecompressed, bool pAddLogMessage, bool pUseTopGridsForCurrentSubGrids)
        {
            if (pGridView.Tag != null)
            {
                GridInfo Ginfo = (GridInfo)pGridView.Tag;

                string fnpattern = pFileNamePattern;
                // The default name places the config level at {0} and the config index at {1}.
                if (string.IsNullOrEmpty(fnpattern)) fnpattern = "Proteus_LayoutDump_{0}_{1}.txt";

                int ConfigLevel = Ginfo.ConfigLevel;
                int ConfigIndex = Ginfo.ConfigIndex;

                // Sub-grid mode maps a view to a top-level dump: the larger of level and index
                // becomes the level, and the index becomes 0. So level 1 index 3 reads _3_0, and
                // level 2 index 1 reads _2_0.
                if (pUseTopGridsForCurrentSubGrids)
                {
                    if (ConfigIndex > ConfigLevel) ConfigLevel = ConfigIndex;
                    ConfigIndex = 0;
                }

                // Dumps are looked up in the user's temp folder, and a missing file leaves the
                // view unchanged.
                string LayoutFile = Path.Combine(Path.GetTempPath(), string.Format(fnpattern, ConfigLevel, ConfigIndex));

                if (File.Exists(LayoutFile))
                {
                    string XMLorig = File.ReadAllText(LayoutFile);
                    // RestoreGridViewLayout expects compressed text, so a plain XML dump is
                    // compressed first when pDecompressed is true.
                    if (pDecompressed) XMLorig = Base64Compressor.Compress(XMLorig);
                    RestoreGridViewLayout(pGridView, XMLorig);
                    if (pAddLogMessage) Log.AddLogMessage(LogInfoType.Information, string.Format("Layout restored from file: {0}", LayoutFile));
                }
            }
        }

        public static void RestoreAllLayoutsForGridViewFromFile(GridView pGridView, string pFileNamePattern, bool pDecompressed, bool pAddLogMessage, bool pUseTopGridsForCurrentSubGrids)
        {
            GridView GV = pGridView;
            // The top view is restored first. Then, for each top-level node, the chain of first
            // children is followed downward, so sibling nodes below the top level are not visited.
            // Each level template is cast to GridView.
            RestoreSingleLayoutForGridViewFromFile(GV, "", pDecompressed, pAddLogMessage, pUseTopGridsForCurrentSubGrids);

            if (pGridView.GridControl.LevelTree != null && pGridView.GridControl.LevelTree.Nodes != null && pGridView.GridControl.LevelTree.Nodes.Count > 0)
            {
                for (int idx1 = 0; idx1 < ((GridView)GV).GridControl.LevelTree.Nodes.Count; idx1++)
                {
                    GridLevelNode Node = ((GridView)GV).GridControl.LevelTree.Nodes[idx1];
                    bool blnKeepGoing1 = Node != null;

                    while (blnKeepGoing1)
                    {
                        GV = (GridView)Node.LevelTemplate;
                        RestoreSingleLayoutForGridViewFromFile(GV, "", pDecompressed, pAddLogMessage, pUseTopGridsForCurrentSubGrids);

                        if (Node.Nodes != null && Node.Nodes.Count > 0)
                        {
                            Node = Node.Nodes[0];
                        }
                        else blnKeepGoing1 = false;
                    }
                }
            }
        }

        public static int SetDefaultNumericSummaryAndNumberformat(GridView pGridView)
        {
            int Result = 0;

            foreach (GridColumn Col in pGridView.Columns)
            {
                string Type = Col.ColumnType.Name;

                if (System.Text.RegularExpressions.Regex.Match(Type, "Decimal|Int32|Double", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success)
                {
                    // The format {0:n0} shows group separators and no decimals, for example 1234.6
                    // as 1,235 under an English culture. Each matched column also gets a Sum
                    // footer summary and adds one to the returned count.
                    Col.DisplayFormat.FormatString = "{0:n0}";
                    Col.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                    Col.SummaryItem.DisplayFormat = "{0:n0}";
                    Col.SummaryItem.SetSummary(SummaryItemType.Sum, "{0:n0}");
                    Result++;
                }
            }

            return Result;
        }

        public static bool SetSortOn_Original_Start(GridView pGridView, PDSTable pPDSTable)
        {

            bool madechange = false;
            // Only tables with Gantt_AllowUpdate get the default sort, and a grid that already has
            // any sort keeps it. The return value says whether the ascending _Original_Start sort
            // was added.
            if(pPDSTable.Gantt_AllowUpdate == true)
            {
                GridColumn OSC = pGridView.Columns.ColumnByFieldName("_Original_Start");
                if (OSC != null && pGridView.SortInfo.Count == 0)
                {
                    pGridView.ClearSorting();
                    pGridView.SortInfo.Add(new GridColumnSortInfo(OSC, ColumnSortOrder.Ascending));
                    madechange = true;    
                }
            }

            return madechange;

        }

        /// <summary>
        /// In  the .ddm file, there is no way to update a table's GridView column order, so this method
        /// syncs what the user sees with the column order for that table.
        /// </summary>
        /// <param name="pGridView"></param>
        /// <returns></returns>
        public static int SetTableColumnsOrderFromGridView(GridView pGridView)
        {
            try
            {
                if (pGridView.Tag != null)
                {
                    // The table is taken from the PDSGridInfo held in the Tag. A Tag of another
                    // type throws, and the catch below turns that into -1.
                    PDSTable T = ((PDSGridInfo)pGridView.Tag).PDSTable;
                    int visibleIndex = 0;

                    for (int idx1 = 0; idx1 < pGridView.Columns.Count; idx1++)
                    {
                        GridColumn c = pGridView.Columns[idx1];
                        visibleIndex = c.VisibleIndex;
                        // Hidden columns have VisibleIndex -1 and are moved to the last ordinal.
                        // Each SetOrdinal shifts the other columns, so ordinals set earlier in the
                        // loop can move again, and the final order depends on the collection
                        // order.
                        if (visibleIndex < 0) visibleIndex = pGridView.Columns.Count - 1;
                        T.Columns[c.FieldName].SetOrdinal(visibleIndex);
                    }

                    // Returns the visible column count on success, 0 when there is no Tag, and -1
                    // on any exception. One such case is a field name the table lacks, because the
                    // column lookup then yields null.
                    return pGridView.VisibleColumns.Count;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return -1;
            }
        }
    }
}
