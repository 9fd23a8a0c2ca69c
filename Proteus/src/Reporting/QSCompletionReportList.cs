/*
 * Collects the completion report definitions of every data set in a workspace and renders one of
 * them into a CompletionControl grid. The constructor loads the definitions and tags each with its
 * data set's index. BuildReport then looks up that data set's table, filters and sorts its rows,
 * and adds a cell for each row whose date falls in the range. Each cell carries text, tooltip,
 * double-click expression, appearance, diagonals and the formatting groups it matched. The same
 * formatting groups also drive the summary rows. Exceptions raised while building are logged under
 * the workspace title and are not rethrown.
 */
using System;
using System.Collections.Generic;

using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Services;

using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Configuration.Filter;
using BRAVEBEX.Proteus.Configuration.Layout;

using Proteus.Tools;


namespace Proteus.Reporting
{
    public class QSCompletionReportList : CompletionReportList
    {
        PDSTableList gPDSTableList;
        /// <summary>
        /// This is reassigned on every BuildReport call, to the table of the report being built.
        /// </summary>
        PDSTable gPDSTable;
        public Workspace Workspace { get; set; }
        public int Level
        {
            get
            {
                return gIndex;
            }
        }

        /// <summary>
        /// This list is kept apart from the definitions that LoadDefinitions adds to this object
        /// itself.
        /// </summary>
        CompletionReportList gReports = new CompletionReportList();
        public CompletionReportList Reports
        {
            get
            {
                return gReports;
            }
            set
            {
                gReports = value;
            }
        }

        int gIndex = -1;

        public QSCompletionReportList(Workspace pWorkspace, PDSTableList pPDSTableList, int pIndex)
        {
            Workspace = pWorkspace;
            gPDSTableList = pPDSTableList;
            gIndex = pIndex;
            // This runs last because LoadDefinitions reads Workspace, which must already be set.
            LoadDefinitions();
        }

        public void BuildReport(CompletionControl pCompletionControl, int pPDSIndex, string pReportTitle, 
            DateTime pRangeStart, DateTime pRangeEnd, string pDateFormatString, 
            String pFilterString, BlankColumnsAction pBlandColumnsAction)
        {
            // The report is looked up by data set index and title among the definitions loaded
            // into this list.
            CompletionReport lReport = this.Find(pPDSIndex, pReportTitle);
            BuildReport(pCompletionControl, lReport, pRangeStart, pRangeEnd, pDateFormatString, pFilterString, pBlandColumnsAction);
        }

        public void BuildReport(CompletionControl pCompletionControl, CompletionReport pCompletionReport, 
            DateTime pRangeStart, DateTime pRangeEnd, string pDateFormatString,
            String pFilterString, BlankColumnsAction pBlandColumnsAction)
        {
            try
            {
                // The report is stored on the grid's first view Tag before anything else is built.
                pCompletionControl.GridControl.Views[0].Tag = pCompletionReport;
                gPDSTable = gPDSTableList.GetPDSTableByIndex(pCompletionReport.Index);
                System.Data.DataView lView = gPDSTable.GetFilteredAndSortedDataView(pFilterString, pCompletionReport.OrderBy);

                // The control is initialized only the first time. Later builds on the same control
                // reuse that initialization and only rebuild the columns for the new range.
                if (pCompletionControl.Workspace == null)
                    pCompletionControl.Init(Workspace, gPDSTableList, pRangeStart, pRangeEnd, true);

                pCompletionControl.BuildColumns(pRangeStart, pRangeEnd, pDateFormatString);

                CompletionReportFormattingGroup lDefaultFormatGroup = null;

                // Groups are sorted first, so summary objects are added and per-cell matching runs
                // in the group order.
                pCompletionReport.FormattingGroupList.Sort();

                foreach (CompletionReportFormattingGroup lFormatGroup in pCompletionReport.FormattingGroupList)
                {
                    pCompletionControl.AddSummaryObject(lFormatGroup.Caption);
                    // If several groups are marked NoMatch, the last one in sorted order becomes
                    // the fallback.
                    if (lFormatGroup.NoMatch)
                        lDefaultFormatGroup = lFormatGroup;
                }

                // When no fallback group exists, a silver "Other" group is made. Its OrderIndex is
                // the group count, for example 3 when there are three groups. It is never added to
                // the report's list, so it gets no summary object and no summary row.
                if (lDefaultFormatGroup == null)
                {
                    lDefaultFormatGroup = new CompletionReportFormattingGroup();

                    lDefaultFormatGroup.Caption = "Other";
                    lDefaultFormatGroup.BackColor = System.Drawing.Color.Silver.ToString();
                    lDefaultFormatGroup.NoMatch = true;

                    lDefaultFormatGroup.OrderIndex = pCompletionReport.FormattingGroupList.Count;
                }
                

                // The fallback appearance is built once with no row, so any "{" placeholders in
                // its settings are formatted against a null row.
                DevExpress.Utils.AppearanceObject lDefaultAppearance = this.CreateAppearance(lDefaultFormatGroup);

                foreach (System.Data.DataRowView lRowView in lView)
                {
                    PDSTableRow lDataRow = (PDSTableRow)lRowView.Row;

                    Object lDate = lDataRow[pCompletionReport.DateField];
                    Object lObjectID = lDataRow[gPDSTable.Column_UniqueID];

                    // Rows whose date field is null, DBNull or not a DateTime are skipped without
                    // a cell.
                    if (lDate != null && !lDate.Equals(DBNull.Value) && lDate is System.DateTime)
                    {
                        System.DateTime lDateTime = Convert.ToDateTime(lDate);

                        // The range check includes both ends, so a row dated exactly pRangeEnd is
                        // still shown.
                        if (lDateTime >= pRangeStart && lDateTime <= pRangeEnd)
                        {
                            CellDiagonals lCellDiag = CellDiagonals.None;

                            string lCellText = lDataRow.GetFormattedString(pCompletionReport.CellTextFormatString);
                            string lToolTip = lDataRow.GetFormattedString(pCompletionReport.ToolTipFormatString);
                            string lDblClickExpression = "";

                            if (pCompletionReport.DblClickExpression != null)
                                lDblClickExpression = lDataRow.GetFormattedString(pCompletionReport.DblClickExpression);

                            DevExpress.Utils.AppearanceObject lCombinedAppearance = new DevExpress.Utils.AppearanceObject();
                   
                            List<CompletionReportFormattingGroup> lAppearanceList = new List<CompletionReportFormattingGroup>();

                            bool lDefaultAppearanceApplied = false;
                         
                            foreach (CompletionReportFormattingGroup lFormatGroup in pCompletionReport.FormattingGroupList)
                            {
                                // Formula groups are skipped entirely here. NoMatch groups are
                                // skipped too, because they only serve as the fallback below.
                                if (lFormatGroup.Operator != "<FORMULA>")
                                {
                                    if (!lFormatGroup.NoMatch)
                                    {
                                        // A group counts as matched when its operator test passes.
                                        // Any non-empty colour expression also counts as a match,
                                        // whatever the operator gives.
                                        bool lColorCriteriaMet = false;

                                        if (!string.IsNullOrEmpty(lFormatGroup.Operator))
                                            lColorCriteriaMet = BRAVEBEX.Proteus.Util.GeneralUtil.Return_Boolean_From_Operator_Action(lDataRow[lFormatGroup.CompareField], lFormatGroup.Value, 
                                                                    lFormatGroup.Value2, lFormatGroup.Operator);

                                        if (!string.IsNullOrEmpty(lFormatGroup.BackColorExpression))
                                        {
                                            lColorCriteriaMet = true;
                                            // The resolved colour is written back into the shared
                                            // group object, so it stays on the group for later
                                            // rows and for CreateAppearance. "{Field}" is replaced
                                            // with the row's compare field as an integer string,
                                            // with 0 as the fallback.
                                            lFormatGroup.BackColor = lFormatGroup.BackColorExpression.Replace("{Field}", Proteus.Util.GeneralUtil.SafeConvertToIntString(lDataRow[lFormatGroup.CompareField], 0));

                                            // Without a second back colour expression, BackColor2
                                            // copies BackColor, so the cell gets a single flat
                                            // colour.
                                            if (string.IsNullOrEmpty(lFormatGroup.BackColor2Expression))
                                                lFormatGroup.BackColor2 = lFormatGroup.BackColor;
                                        }

                                        if (!string.IsNullOrEmpty(lFormatGroup.BackColor2Expression))
                                        {
                                            lColorCriteriaMet = true;
                                            lFormatGroup.BackColor2 = lFormatGroup.BackColor2Expression.Replace("{Field}", Proteus.Util.GeneralUtil.SafeConvertToIntString(lDataRow[lFormatGroup.CompareField], 0));
                                        }

                                        if (!string.IsNullOrEmpty(lFormatGroup.ForeColorExpression))
                                        {
                                            lColorCriteriaMet = true;
                                            lFormatGroup.ForeColor = lFormatGroup.ForeColorExpression.Replace("{Field}", Proteus.Util.GeneralUtil.SafeConvertToIntString(lDataRow[lFormatGroup.CompareField], 0));
                                        }

                                        // The appearance is built from the group as just updated,
                                        // with the row passed in to resolve brace placeholders.
                                        DevExpress.Utils.AppearanceObject lGroupAppearance = this.CreateAppearance(lFormatGroup, lDataRow);

                                        if (lColorCriteriaMet)
                                        {
                                            // Groups without a diagonal supply colours: the first
                                            // match replaces the combined appearance, and each
                                            // later match is merged into it. Groups with a
                                            // diagonal add only a line: a single backslash gives
                                            // Down, and any other value gives Up. The flags
                                            // combine, so both lines can appear.
                                            if (string.IsNullOrEmpty(lFormatGroup.Diagonal))
                                            {
                                                if (!lDefaultAppearanceApplied)
                                                    lCombinedAppearance.AssignInternal(lGroupAppearance);
                                                else 
                                                    lCombinedAppearance.Assign(BRAVEBEX.Proteus.Util.ColorHelper.MergeAppearanceObjects(lCombinedAppearance, lGroupAppearance));

                                                lDefaultAppearanceApplied = true;
                                            }
                                            else
                                                lCellDiag |= (lFormatGroup.Diagonal == "\\") ? CellDiagonals.Down : CellDiagonals.Up;

                                            // Every matched group is recorded, whether it supplied
                                            // colour or only a diagonal, and the list is passed to
                                            // the control with the cell.
                                            lAppearanceList.Add(lFormatGroup);
                                        }
                                    }
                                }
                            }

                            // If no colour group matched, the fallback look and group are used,
                            // even when diagonal groups matched.
                            if (!lDefaultAppearanceApplied)
                            {
                                lCombinedAppearance.AssignInternal(lDefaultAppearance);
                                lAppearanceList.Add(lDefaultFormatGroup);
                            }

                            // Text is centred last, so no group's alignment setting survives.
                            lCombinedAppearance.TextOptions.HAlignment = HorzAlignment.Center;
                            
                            pCompletionControl.AddObject(lDateTime, 0, lCellText, lToolTip, lDblClickExpression, lCombinedAppearance, lCellDiag, lAppearanceList, lObjectID);
                        }
                    }
                }

                // Summary rows come from the report's own group list, so a synthesized "Other"
                // group is not included.
                pCompletionControl.BuildSummaryRows(pCompletionReport.FormattingGroupList);

                GridView lGridView = (GridView) pCompletionControl.GridControl.Views[0];
                // Automatic column width is turned off before GridUtil sizes the columns itself.
                lGridView.OptionsView.ColumnAutoWidth = false;
                BRAVEBEX.Proteus.Util.GridUtil.SetColumnAutoWidth(lGridView, 10);

                pCompletionControl.HideBlankColumns(pBlandColumnsAction);
            }
            catch (Exception lException)
            {
                // Nothing is rethrown, so the control may be left partly filled when a step fails.
                BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), LogInfoType.Error, "Error in CompletionReport.BuildReport. Message: " + GeneralUtil.GetCustomExceptionMessage(lException));
            }
        }

        private DevExpress.Utils.AppearanceObject CreateAppearance(CompletionReportFormattingGroup pFormatGroup)
        {
            return CreateAppearance(pFormatGroup, null);
        }

        /// <summary>
        /// For each colour and font size string, a value containing "|" keeps only the part after
        /// the first "|", so "a|Red" becomes "Red" and "a|b|c" becomes "b". A value containing "{"
        /// is then formatted against the row. An empty BackColor2 falls back to BackColor. The font
        /// defaults to Arial, 8 point, Regular, and a size that cannot be converted also becomes 8.
        /// </summary>
        private DevExpress.Utils.AppearanceObject CreateAppearance(CompletionReportFormattingGroup pFormatGroup, PDSTableRow pPDSTableRow)
        {
            DevExpress.Utils.AppearanceObject lAppearance = new DevExpress.Utils.AppearanceObject();

            string lBackColor = pFormatGroup.BackColor;
            string lBackColor2 = pFormatGroup.BackColor2;

            if (!string.IsNullOrEmpty(lBackColor))
            {
                if (lBackColor.Contains("|"))
                    lBackColor = lBackColor.Split("|".ToCharArray())[1];

                if (lBackColor.Contains("{")) 
                    lBackColor = GridUtil.GetFormattedString(pPDSTableRow, lBackColor);
            }

            if (string.IsNullOrEmpty(lBackColor2))
                lBackColor2 = lBackColor;
            else
            {
                if (lBackColor2.Contains("|"))
                    lBackColor2 = lBackColor2.Split("|".ToCharArray())[1];

                if (lBackColor2.Contains("{"))
                    lBackColor2 = GridUtil.GetFormattedString(pPDSTableRow, lBackColor2);
            }

            lAppearance.BackColor = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(lBackColor);
            lAppearance.BackColor2 = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(lBackColor2);

            string lFontFamily = "Arial";

            if (!string.IsNullOrEmpty(pFormatGroup.FontFamily))
                lFontFamily = pFormatGroup.FontFamily;

            float lFontSize = 8f;

            if (!string.IsNullOrEmpty(pFormatGroup.FontSize))
            {
                string lFontSizeString = pFormatGroup.FontSize;

                if (lFontSizeString.Contains("|"))
                    lFontSizeString = lFontSizeString.Split("|".ToCharArray())[1];

                if (lFontSizeString.Contains("{")) 
                    lFontSizeString = GridUtil.GetFormattedString(pPDSTableRow, lFontSizeString);

                lFontSize = (float) GeneralUtil.SafeConvertToDouble(lFontSizeString, 8.0);
            }

            System.Drawing.FontStyle lFontStyle = System.Drawing.FontStyle.Regular;

            // Enum.Parse accepts names such as "Bold" or "Bold, Italic" and throws on unknown
            // names. The exception ends the whole BuildReport call, where it is logged.
            if (!string.IsNullOrEmpty(pFormatGroup.FontStyle))
                lFontStyle = (System.Drawing.FontStyle)System.Enum.Parse(typeof(System.Drawing.FontStyle), pFormatGroup.FontStyle);
            
            System.Drawing.FontFamily lFontObjectFamily = new System.Drawing.FontFamily(lFontFamily);
            lAppearance.Font = new System.Drawing.Font(lFontObjectFamily, lFontSize, lFontStyle);

            string lForeColor = "Black";

            // Black is used only when ForeColor is null; an empty string is still passed on to
            // ColorFromString.
            if (pFormatGroup.ForeColor != null)
            {
                lForeColor = pFormatGroup.ForeColor;

                if (lForeColor.Contains("|"))
                    lForeColor = lForeColor.Split("|".ToCharArray())[1];

                if (lForeColor.Contains("{")) 
                    lForeColor = GridUtil.GetFormattedString(pPDSTableRow, lForeColor);
            }

            lAppearance.ForeColor = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(lForeColor);

            return lAppearance;
        }
       
        /// <summary>
        /// Every definition's Index is overwritten with its data set's Index, which Find and
        /// GetPDSTableByIndex rely on later. The definition objects themselves are modified, not
        /// copies of them.
        /// </summary>
        void LoadDefinitions()
        {
            foreach (ProteusDataSet lSet in Workspace.DataSets)
            {
                foreach (CompletionReport lBase in lSet.CompletionReports)
                {
                    lBase.Index = lSet.Index;
                    Add(lBase);
                }
            }
        }

        /// <summary>
        /// With no workspace, log entries use an empty source name.
        /// </summary>
        public string GetLogSource()
        {
            if (Workspace != null)
                return Workspace.Title;
            else
                return "";
        }
    }
}
