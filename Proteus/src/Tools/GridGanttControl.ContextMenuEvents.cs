/*
 * Handlers for the grid context menu of a control that shows a tree of linked PDS grids beside a
 * Gantt chart. Each handler reads its target from the clicked menu item's Tag, which is a
 * GridColumn, a GridView or a MenuColumnInfo depending on the item, and then changes that grid's
 * columns, options or layout, or opens an editor dialog on it. The GridGantt export handler
 * measures the splitter to get the Gantt share, asks the user about groups, Gantt bars, report
 * size and title, and then builds a preview. That share and the expand-groups choice are kept in
 * the gGanttPercent and gExpandGroups fields, which the public ExportToGridGantt overloads pass on
 * to the report builder. After each toggle that changes header, footer or detail-tab display, the
 * Gantt series are rebuilt.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Proteus.Data;
using Proteus.Reporting;
using Proteus.Util;
using Garlevan.Reporting.Designer;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Configuration.Editors;
using BRAVEBEX.Proteus.Configuration.Layout;
using BRAVEBEX.Proteus.Controls;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using BRAVEBEX.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Proteus.Tools
{
  /// <summary>
  /// Contains one PDS in tree of grids and also uses a GanttChartControl.
  /// </summary>
  public partial class GridGanttControl : ProteusToolControl
  {
    #region Context Menu Events

    /// <summary>
    /// Adds a new Unbound column to the selected grid.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void vAddUnboundColumnMenuItem_Click(System.Object sender, System.EventArgs e)
    {
      // Any exception in this handler is caught and discarded, so a failure here leaves no message
      // and no log entry.
      try {
        if (sender is DevExpress.Utils.Menu.DXMenuItem)
        {
          // For this item the Tag must hold the GridColumn that the menu was opened on. A Tag of
          // another type makes the cast throw, and the catch below absorbs it.
          DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
          if ((lMenuItem.Tag != null))
          {
            DevExpress.XtraGrid.Columns.GridColumn lColumn = (DevExpress.XtraGrid.Columns.GridColumn)lMenuItem.Tag;
            if ((lColumn != null))
            {

                // The new column goes into the same view that owns the clicked column.
                DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lColumn.View;
                if ((lGridView != null))
                {
                  DevExpress.XtraGrid.Columns.GridColumn lUnboundColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                  lUnboundColumn.UnboundType = DevExpress.Data.UnboundColumnType.Object;
                  // The number is one more than the count of existing columns whose Name starts
                  // with "Unbound_". For example, with Unbound_1 and Unbound_2 already present,
                  // the new column is named Unbound_3.
                  string lUnboundColumn_Name = "Unbound_" + (lGridView.Columns.Where(v => v.Name.StartsWith("Unbound_")).Count() + 1).ToString();
                  // Name, FieldName and Caption all get the same generated text, so the unbound
                  // field is found under the name the user sees.
                  lUnboundColumn.Name = lUnboundColumn.FieldName = lUnboundColumn.Caption = lUnboundColumn_Name;
                  // The new column's visible index is one less than the clicked column's.
                  lUnboundColumn.VisibleIndex = lColumn.VisibleIndex - 1;
                  lGridView.Columns.Add(lUnboundColumn);
                  // The Tag is replaced with the new column so that the editor handler called
                  // next, which also accepts a bare GridColumn in Tag, edits the new column rather
                  // than the clicked one.
                  lMenuItem.Tag = lUnboundColumn;

                  //step to the Editor page
                  vColumnEditorMenuItem_Click(sender, e);

                }
            }
          }
        }

      }
      catch (Exception)
      {
      }

    }

    /// <summary>
    /// Exports the layout of the given grid view together with the Gantt chart to a XtraReport.
    /// </summary>
    /// <param name="vGridView"></param>
    /// <param name="pGenerateReportHeaderFooter"></param>
    /// <param name="pReportHeaderFooter"></param>
    /// <param name="pPrinterPageSettings"></param>
    /// <param name="pActiveFilterStringList"></param>
    /// <param name="pTitle"></param>
    /// <param name="pFilter"></param>
    /// <returns></returns>
    public Garlevan.Reporting.Designer.PSXtraReport ExportToGridGantt(DevExpress.XtraGrid.Views.Grid.GridView vGridView,
                                                                      bool pGenerateReportHeaderFooter,
                                                                      ReportHeaderFooter pReportHeaderFooter,
                                                                      PrinterPageSettings pPrinterPageSettings,
                                                                      ActiveFilterStringList pActiveFilterStringList,
                                                                      string pTitle, string pFilter)
    {
        //get the top most PDS in the GUI-Tree
        PDSTable lPDSTable = ((PDSGridInfo)vGridView.Tag).PDSTable;

        //Generate a dummy GridLayout
        FolderHierarchyData lFolderHierarchyData = new FolderHierarchyData(FolderType.Dummy, Guid.NewGuid(), Guid.Empty, "Dummy", "", false, 0, true);
        // The layout lists a single item for the grid's own PDS table. It is attached to a
        // throwaway folder of type Dummy that has a fresh Guid, so the layout can be passed to
        // SaveGridLayouts without creating a real folder.
        GridLayout lGridLayout = new GridLayout();
        lGridLayout.Items.Add(new GridLayoutItem(lPDSTable.Index, lPDSTable.Index, ""));
        lFolderHierarchyData.UserData = lGridLayout;

        // The layout is filled here, before the report builder below receives lGridLayout.
        SaveGridLayouts(lFolderHierarchyData, false, false);

        // The date range of the report is taken from the Gantt chart's current MinDate and
        // MaxDate.
        System.DateTime lMinValue = gGanttChartControl.MinDate;
        System.DateTime lMaxValue = gGanttChartControl.MaxDate;

        // The page settings are wrapped once here. The non-Gantt branch also passes the raw
        // pPrinterPageSettings to its overload.
        Proteus.Reporting.ProteusReportSettings lProteusReportSettings = new Proteus.Reporting.ProteusReportSettings(pPrinterPageSettings);

        // The Gantt part is exported only when the stored Gantt share is above 0.2. For example, a
        // share of 0.15 takes the else branch, and a share of 0.39 takes the first branch.
        bool lExportGantt = gGanttPercent > 0.2;



        // Both branches pass the same project and day bounds from gPDSTableList and the same
        // work-schedule dates. The Gantt branch passes null for the last two values and
        // lExportGantt last, while the other branch calls a different overload and passes
        // IndexLeft and IndexRight.
        if (lExportGantt)
          return ExportToGridGantt(pGenerateReportHeaderFooter,
                                    pReportHeaderFooter,
                                    lProteusReportSettings,
                                    lGridLayout,
                                    lPDSTable,
                                    gPDSTableList.ProjectDay_First,
                                    gPDSTableList.ProjectDay_Last,
                                    gPDSTableList.Day_First,
                                    gPDSTableList.Day_Last,
                                    lMinValue,
                                    lMaxValue,
                                    gWorkScheduleDateLeft,
                                    gWorkScheduleDateRight,
                                    gGanttPercent,
                                    gExpandAllDetails,
                                    gExpandGroups,
                                    pActiveFilterStringList,
                                    pTitle, pFilter, null, null, lExportGantt);


        else
          return ExportToGridGantt(pGenerateReportHeaderFooter,
                                    pReportHeaderFooter,
                                    lProteusReportSettings,
                                    lGridLayout,
                                    pPrinterPageSettings,
                                    lPDSTable,
                                    gPDSTableList.ProjectDay_First,
                                    gPDSTableList.ProjectDay_Last,
                                    gPDSTableList.Day_First,
                                    gPDSTableList.Day_Last,
                                    lMinValue,
                                    lMaxValue,
                                    gWorkScheduleDateLeft,
                                    gWorkScheduleDateRight,
                                    gGanttPercent,
                                    gExpandAllDetails,
                                    gExpandGroups,
                                    pActiveFilterStringList,
                                    pTitle, pFilter, IndexLeft, IndexRight);

    }
    /// <summary>
    /// Entry point for callers that already have a PDSTable and a GridLayout. The Gantt share is
    /// taken from the stored splitter setting instead of the live splitter, and the given date
    /// range is used instead of the chart's.
    /// </summary>
    public Garlevan.Reporting.Designer.PSXtraReport ExportToGridGantt(PDSTable pPDSTable,
                                                                      bool pGenerateReportHeaderFooter,
                                                                      ReportHeaderFooter pReportHeaderFooter,
                                                                      Proteus.Reporting.ProteusReportSettings pProteusReportSettings,
                                                                      GridLayout pGridLayout,
                                                                      DateTime pFromDate,
                                                                      DateTime pToDate,
                                                                      bool pExpandAllDetails,
                                                                      bool pExpandGroups,
                                                                      ActiveFilterStringList pActiveFilterStringList,
                                                                      string pTitle, string pFilter)
    {

      // GridVsGanttSplitterPercent is the grid's share in percent, so the Gantt share is the
      // remainder as a fraction. For example, a value of 70 gives 1 - 0.7 = 0.3.
      float pGanttSplitterPercent = 1f - (float)pGridLayout.GridVsGanttSplitterPercent / 100.0f;

      // A Gantt share above 0.1 turns on this flag, which is passed in the final argument slot,
      // where the first overload passes lExportGantt. With the 0.3 from the example above, the
      // flag is true.
      bool pForceRowHeightZoomFactor100 = pGanttSplitterPercent > 0.1;
      return ExportToGridGantt(pGenerateReportHeaderFooter,
                                pReportHeaderFooter,
                                pProteusReportSettings,
                                pGridLayout,
                                pPDSTable,
                                gPDSTableList.ProjectDay_First,
                                gPDSTableList.ProjectDay_Last,
                                gPDSTableList.Day_First,
                                gPDSTableList.Day_Last,
                                pFromDate,
                                pToDate,
                                gWorkScheduleDateLeft,
                                gWorkScheduleDateRight,
                                pGanttSplitterPercent,
                                pExpandAllDetails,
                                pExpandGroups,
                                pActiveFilterStringList,
                                pTitle, pFilter, null, null, pForceRowHeightZoomFactor100);
    }
    /// <summary>
    /// Exports the layout of the Top-most grid together with the Gantt chart to a XtraReport.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vExportToGridGanttMenuItem_Click(System.Object sender, System.EventArgs e)
    {
      // Any exception during the dialogs or the report build is logged as an error instead of
      // being shown.
      try
      {
        if (sender is DevExpress.Utils.Menu.DXMenuItem)
        {
          DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
          if ((lMenuItem.Tag != null))
          {
            // The export always starts from the top-most grid of the current tab. The menu item's
            // Tag is checked for null only and is not otherwise used.
            DevExpress.XtraGrid.Views.Grid.GridView lTopMostGridView = GetTopMostGridViewInCurrentTab();
            if ((lTopMostGridView != null))
            {

              #region Gantt configuration
              // The Gantt share is the right panel's width over the whole splitter width,
              // including the bar. For example, Panel1 = 600, Panel2 = 390 and a splitter of 10
              // give 390 / 1000 = 0.39.
              gGanttPercent = (float)cSplitter.Panel2.Width / ((float)cSplitter.Panel1.Width + (float)cSplitter.Panel2.Width + (float)cSplitter.SplitterWidth);
              // There is Gantt content only when the last day is strictly after the first day.
              bool lHaveGantt = (gPDSTableList.Day_Last - gPDSTableList.Day_First).TotalDays > 0.0d;
              // The Gantt part is dropped when it takes under 2% of the width, when there is no
              // day span, or while the pivot tabs are visible.
              if ((gGanttPercent < 0.02 || lHaveGantt == false) || cTabPivots.Visible)
              {
                gGanttPercent = 0.0f;
              }
              // The question is asked only for a grouped grid. Otherwise gExpandGroups keeps the
              // value from an earlier export.
              if (lTopMostGridView.GroupCount > 0)
              {
                // The default button is No, and Cancel stops the whole export.
                switch (MessageBox.Show(this, "Do you wish to expand groups?", "Expand Groups?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                  case DialogResult.Cancel:
                    return;
                  case DialogResult.No:
                    gExpandGroups = false;
                    break;
                  case DialogResult.Yes:
                    gExpandGroups = true;
                    break;
                }
              }

              // Gantt bars are offered only when a Gantt part is still present, groups are not
              // expanded and the Gantt chart is not hidden.
              if (gGanttPercent > 0 && !gExpandGroups && !gHide_GanttChart)
              {
                // A Yes answer leaves the measured share unchanged, No sets it to zero, and Cancel
                // ends the export.
                switch (MessageBox.Show(this, "Do you wish to show Gantt bars in grid?", "Show Gantt Bars?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                  case DialogResult.Cancel:
                    return;
                  case DialogResult.No:
                    gGanttPercent = 0.0f;
                    break;
                }
              }
              #endregion
              #region Sending ToReport print job.

              // The top-most grid's Tag must be a PDSGridInfo, and its table index picks the grid
              // control whose row count is checked below.
              PDSTable lTopMostPDSTable = ((PDSGridInfo)lTopMostGridView.Tag).PDSTable;
              List<PDSTable> lTopMostPDSTableChildern = gPDSTableList.GetChildenPDSTables(lTopMostPDSTable.Index, true);
              int pRootPDSTableIndex = lTopMostPDSTable.Index;

              PDSGridControl vTopPDSGridControl = GetPDSGridControl(pRootPDSTableIndex);
              // The page estimate uses the row count of the root grid's default view only, at 28
              // rows per page.
              int rowCount = vTopPDSGridControl.GridControl.DefaultView.RowCount;

              // Integer division rounds down, so the warning appears from 2828 rows on (2828 / 28
              // = 101). 2827 rows give 100, and no warning is shown.
              int showMsgLimit = rowCount / 28;
              if (showMsgLimit > 100)
              {
                DialogResult lResult = MessageBox.Show(this, $"Your report is approx. {showMsgLimit} pages.  Are you sure you want to continue?", "Confirm continue with large report", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (lResult == DialogResult.Cancel)
                  return;
              }

              //add title for report
              string sTitle = "No Title";
              // The export continues unless a title was needed and the title dialog was cancelled.
              bool ok = true;
              // A title is asked for only if any of the six header or footer texts contain "title"
              // in any letter case. Otherwise the report uses "No Title".
              if ((Workspace.ReportHeaderFooter.HeaderLeft + Workspace.ReportHeaderFooter.HeaderMiddle +
                Workspace.ReportHeaderFooter.HeaderRight +
                Workspace.ReportHeaderFooter.FooterLeft +
                Workspace.ReportHeaderFooter.FooterMiddle +
                Workspace.ReportHeaderFooter.FooterRight)
                                 .ToLower().Contains("title"))
              {
                // The last title is remembered per workspace, under a registry key made from the
                // workspace title with "/" replaced by "_". The stored value is used as the
                // default in the dialog.
                sTitle = RegistrySettings.GetStringValue("GridGanttReportTitle_" + Workspace.Title.Replace("/", "_"), "");
                DialogChooseReportTitle dlgTitle = new DialogChooseReportTitle(sTitle);
                if (dlgTitle.ShowDialog(this) == DialogResult.OK)
                {
                  sTitle = dlgTitle.ReportTitle;
                  // The title is saved back only when the dialog is confirmed with OK.
                  RegistrySettings.SetValue("GridGanttReportTitle_" + Workspace.Title.Replace("/", "_"), sTitle);
                }
                else
                  ok = false;
              }

              if (ok)
              {
                // The wait screen is shown before the build and hidden in finally, so it closes
                // even if building the preview throws.
                frmMain.Current.ShowSmallWaitScreen("Creating GridGantt Report");
                try
                {
                  // The square brackets are removed from the active filter text before it is
                  // printed on the report.
                  string sFilter = ActiveFilterStrings.GetFilterText(gPDSTableList).Replace("[", "").Replace("]", "");
                  // The preview is built from the live top-most view. Group expansion follows the
                  // user's answer above, and the title and filter are passed by name.
                  GridGanttXtraReportHelper.ShowPreview(this, lTopMostGridView,
                                                        true,
                                                        Workspace.ReportHeaderFooter, Workspace.PrinterPageSettings,
                                                        false,
                                                        gExpandGroups,
                                                        ActiveFilterStrings,
                                                        pTitle: sTitle,
                                                        pFilter: sFilter);
                }
                finally
                {
                  frmMain.Current.HideSmallWaitScreen();
                }

              }
              #endregion
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        BRAVEBEX.QA.Log.AddLogMessage("", LogInfoType.ERROR, "Error when generating GridGantt Report", ex);
      }
    }


    /// <summary>
    /// Edit Expression Conditions
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vExprCondMenuItem_Click(object sender, System.EventArgs e)
    {
      // For this item the Tag holds a MenuColumnInfo. Only its GridView is used, and the clicked
      // column is read but ignored.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          MenuColumnInfo lInfo = (MenuColumnInfo)lMenuItem.Tag;
          DevExpress.XtraGrid.Columns.GridColumn lColumn = lInfo.Column;
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = lInfo.GridView;
          if ((lGridView != null))
          {
            // The style-condition dialog works on the whole view. It is shown modally, and the
            // form is disposed right after it closes.
            StyleConditions lFormatConditions = new StyleConditions(lGridView);
            lFormatConditions.ShowDialog(this);
            lFormatConditions.Dispose();
          }
        }
      }
    }

    /// <summary>
    /// Makes a grid match the layout of the top-most grid for the same PDS table, then restores
    /// this grid's own caption and header height. It is called for detail views by the copy-layout
    /// handler.
    /// </summary>
    private void CopyLayout(DevExpress.XtraGrid.Views.Grid.GridView pTargetGridView)
    {
      try
      {

        // The target's Tag must be a PDSGridInfo with a table. Otherwise this cast throws, and the
        // error is logged below.
        int lPDSTableIndex = ((PDSGridInfo)pTargetGridView.Tag).PDSTable.Index;
        // The layout is serialized from the top-most view for the same table index and applied to
        // the target as a string.
        GridView lTopMostGridView = GetTopMostGridView(lPDSTableIndex);

        //get layout
        string lGridViewLayout = BRAVEBEX.Proteus.Util.GridUtil.GetGridViewLayout(lTopMostGridView);

        //Restore layout
        PDSGridUtil.RestoreGridViewLayout(pTargetGridView, lGridViewLayout);

        // The caption and header height are set after the restore. The target therefore keeps its
        // own table name and a header row height of 25, whatever the copied layout held.
        if (pTargetGridView.Tag != null && pTargetGridView.Tag is PDSGridInfo && ((PDSGridInfo)pTargetGridView.Tag).PDSTable != null)
          pTargetGridView.ViewCaption = ((PDSGridInfo)pTargetGridView.Tag).PDSTable.Name;

        pTargetGridView.ColumnPanelRowHeight = 25;

      }
      catch (Exception ex)
      {
        BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.ERROR, "Error in CopyLayout", ex);
      }
    }


    /// <summary>
    /// Edit Column Expressions
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vColumnEditorMenuItem_Click(object sender, System.EventArgs e)
    {
      // Failures while building the editor are logged and do not reach the menu.
      try
      {
        if (sender is DevExpress.Utils.Menu.DXMenuItem)
        {
          DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
          GridColumn lColumn = null;
          // Two Tag forms are accepted: a MenuColumnInfo from the column menu, or a bare
          // GridColumn set by the add-unbound-column handler before it calls this one.
          if (lMenuItem.Tag is MenuColumnInfo)
          {
            MenuColumnInfo lInfo = (MenuColumnInfo)lMenuItem.Tag;
            lColumn = lInfo.Column;
          }
          else if (lMenuItem.Tag is GridColumn)
          {
            lColumn = (GridColumn)lMenuItem.Tag;
          }


          if (lColumn != null)
          {
            QSGridColumnEditorBuilder lQSColumnEditorForm = new QSGridColumnEditorBuilder();
            // The editor dialog is loaded with the column's current unbound expression, and that
            // expression is replaced only when the user presses OK.
            lQSColumnEditorForm.SetControlValues(lColumn.UnboundExpression);
            DialogResult lResult = lQSColumnEditorForm.ShowDialog(this);
            if (lResult == System.Windows.Forms.DialogResult.OK)
            {
              lColumn.UnboundExpression = lQSColumnEditorForm.GetControlDefString();
              // An expression that starts with 'CONTROLTYPE: gets a matching cell editor. Any
              // other expression clears ColumnEdit, so the column falls back to the default
              // editor.
              if (lColumn.UnboundExpression.StartsWith("'CONTROLTYPE:"))
              {
                ImageList lSortedIconImageList = QSImageCollection.CurrentImages.SortedIconImageList;
                // Only the text between the first and second colon is kept. For example,
                // 'CONTROLTYPE:X|a|b' gives X|a|b'.
                string lDef = lColumn.UnboundExpression.Split(":".ToCharArray())[1].Trim();
                // Apostrophes are removed unless the definition holds <EXPR>. In the example above
                // this leaves X|a|b.
                if (!lDef.Contains("<EXPR>"))
                  lDef = lDef.Replace("'", "");

                // The definition is split on "|". The first value selects the editor type, and the
                // remaining values are its parameters.
                string[] lValues = lDef.Split(new char[] { '|' });
                DevExpress.XtraEditors.Repository.RepositoryItem lEditor;
                // For CUSTOMEDITOR, the second value names the code extension and the rest are
                // passed as its arguments. For example, CUSTOMEDITOR|Ext|p1|p2 gives "Ext" with
                // arguments p1 and p2.
                if (lValues[0] == "CUSTOMEDITOR")
                  lEditor = RepositoryItemCreator.FromCodeExtension(lColumn.View,
                                                                    lColumn,
                                                                    lValues.Skip(1).ToArray().First(),
                                                                    lValues.Skip(2).ToArray());
                else
                  lEditor = CreateControls.CreateRepositoryItemEditorControl(lColumn, lDef, lSortedIconImageList, null, null);

                // The editor built from the definition replaces any editor the column had before.
                lColumn.ColumnEdit = lEditor;
              }
              else
                lColumn.ColumnEdit = null;
            }
          }
        }
      }
      catch (Exception ex)
      {
        BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.ERROR, "Error in ColumnEditorMenuItem()", ex);
      }

    }

    /// <summary>
    /// Copies the layout of the Top-most grid to all the other grids.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vCopyTopLevelLayoutMenuItem_Click(System.Object sender, System.EventArgs e)
    {
      // For this item the Tag holds the GridView whose control's level tree is walked.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lTargetGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lTargetGridView != null))
          {

            // The progress cursor stays on until the copy below finishes.
            SetProgressCursor();

            // A view that has a parent view is a detail grid, so it is brought in line with its
            // top-most grid. A top-level view is left unchanged here.
            if (lTargetGridView.Tag is PDSGridInfo && ((PDSGridInfo)lTargetGridView.Tag).ParentGridView != null)
              CopyLayout(lTargetGridView);

            // The walk runs only when the grid control has a non-empty level tree.
            if ((lTargetGridView.GridControl != null) && (lTargetGridView.GridControl.LevelTree != null) && (lTargetGridView.GridControl.LevelTree.Nodes != null) && (lTargetGridView.GridControl.LevelTree.Nodes.Count > 0))
            {
              //Get the first child level
              for (int lTopIndex = 0; lTopIndex < lTargetGridView.GridControl.LevelTree.Nodes.Count; lTopIndex++)
              {
                // Each top-level node starts its own chain of templates to update.
                GridLevelNode lTopLevelNode = lTargetGridView.GridControl.LevelTree.Nodes[lTopIndex];
                bool lContinue = lTopLevelNode != null;

                // Only the first child is followed at each depth. For example, with root nodes A
                // and B, where A has children A1 and A2 and A1 has child A1a, the updated
                // templates are A, A1, A1a and B, while A2 is skipped.
                while (lContinue)
                {
                  // Level templates are cast to GridView, so every template along the chain must
                  // be a GridView.
                  GridView lChildGridView = (GridView)lTopLevelNode.LevelTemplate;
                  CopyLayout(lChildGridView);

                  if (lTopLevelNode.Nodes != null && lTopLevelNode.Nodes.Count > 0)
                  {
                    lTopLevelNode = lTopLevelNode.Nodes[0];
                  }
                  else
                    lContinue = false;
                }

              }

            }

            // The default cursor comes back after the level walk.
            RestoreProgressCursor();
          }
        }

      }
    }

    /// <summary>
    /// Shows the column headers
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vToggleShowColumnHeadersMenuCheckItem_CheckedChanged(object sender, System.EventArgs e)
    {
      // This is a check item, and its Checked state is copied straight to the grid option.
      if (sender is DevExpress.Utils.Menu.DXMenuCheckItem)
      {
        DevExpress.Utils.Menu.DXMenuCheckItem lMenuItem = (DevExpress.Utils.Menu.DXMenuCheckItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null))
          {
            // Events are paused while the option changes and resumed before the Gantt series are
            // rebuilt, so the rebuild sees the grid with its new header setting.
            StopEvents();

            lGridView.OptionsView.ShowColumnHeaders = lMenuItem.Checked;

            StartEvents();

            // The Gantt series are rebuilt because showing or hiding the header row changes the
            // grid's visible layout.
            CreateGanttSeries(false);
          }
        }
      }
    }

    /// <summary>
    /// Toggles the ShowColumnFooters property of the Grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vToggleShowColumnFootersMenuCheckItem_CheckedChanged(object sender, System.EventArgs e)
    {
      // Like the header toggle, this handler mirrors Checked into the grid and then rebuilds the
      // Gantt series.
      if (sender is DevExpress.Utils.Menu.DXMenuCheckItem)
      {
        DevExpress.Utils.Menu.DXMenuCheckItem lMenuItem = (DevExpress.Utils.Menu.DXMenuCheckItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null))
          {
            // Events are paused only around the ShowFooter change.
            StopEvents();

            lGridView.OptionsView.ShowFooter = lMenuItem.Checked;
            StartEvents();

            // The Gantt series are rebuilt after the footer is shown or hidden.
            CreateGanttSeries(false);
          }
        }
      }
    }

    /// <summary>
    /// Toggles the Use AutoWidth of the grid
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vToggleColumnAutoWidthMenuCheckItem_CheckedChanged(System.Object sender, System.EventArgs e)
    {
      // Unlike the other toggles, this one neither pauses events nor rebuilds the Gantt series.
      if (sender is DevExpress.Utils.Menu.DXMenuCheckItem)
      {
        DevExpress.Utils.Menu.DXMenuCheckItem lMenuItem = (DevExpress.Utils.Menu.DXMenuCheckItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null))
          {
            // The column auto-width option follows the check state directly.
            lGridView.OptionsView.ColumnAutoWidth = lMenuItem.Checked;
          }
        }
      }
    }

    /// <summary>
    /// Toggles the ShowDetailTabs property of the grid.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vToggleShowDetailTabsMenuCheckItem_CheckedChanged(object sender, System.EventArgs e)
    {
      // This handler follows the same pause, set, resume and rebuild order as the header and
      // footer toggles.
      if (sender is DevExpress.Utils.Menu.DXMenuCheckItem)
      {
        DevExpress.Utils.Menu.DXMenuCheckItem lMenuItem = (DevExpress.Utils.Menu.DXMenuCheckItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null))
          {
            // Events are paused only around the ShowDetailTabs change.
            StopEvents();

            lGridView.OptionsDetail.ShowDetailTabs = lMenuItem.Checked;
            StartEvents();

            // The Gantt series are rebuilt after the detail tabs are shown or hidden.
            CreateGanttSeries(false);
          }
        }
      }
    }

    /// <summary>
    /// Saves the layout for the grid to the clipboard.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vSaveLayoutToClipboardMenuItemMenuItem_Click(object sender, System.EventArgs e)
    {
      // For this item the Tag holds the GridView whose layout is copied.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null))
          {
            // The progress cursor is shown while the layout is serialized.
            SetProgressCursor();

            // The layout string from GetGridViewLayout is placed on the clipboard, where the
            // clipboard-restore handler can read it back as text.
            Clipboard.SetDataObject(BRAVEBEX.Proteus.Util.GridUtil.GetGridViewLayout(lGridView));

            // The default cursor is restored after the copy.
            RestoreProgressCursor();
          }
        }
      }
    }

    /// <summary>
    /// Saves the layout for the gridcontrol associated with the grid to a file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vSaveLayoutToFileMenuItem_Click(object sender, System.EventArgs e)
    {
      // Both the menu item's Tag and the view's own Tag must be set before saving.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null) && (lGridView.Tag != null))
          {
            PDSGridInfo lGridInfo = (PDSGridInfo)lGridView.Tag;
            // Yes saves decompressed, No saves compressed, and Cancel ends the handler without
            // saving. The default button is Yes.
            DialogResult lResult = MessageBox.Show(this, "Save Decompressed?", "Compression state?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (lResult == DialogResult.Cancel)
              return;

            bool lDecompress = lResult == DialogResult.Yes;
            // All layouts for the view are written to a file in the chosen compression state.
            GridUtil.SaveAllLayoutsForGridViewToFile(lGridView, "", lDecompress, true, true);
          }
        }
      }
    }
    /// <summary>
    /// Save the PDStableList as MDB to file.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vSavePDSTableListToMSAccess_Click(object sender, System.EventArgs e)
    {
      // The confirm step runs only when the item's Tag is a view whose own Tag is set.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null) && (lGridView.Tag != null))
          {
            PDSGridInfo lGridInfo = (PDSGridInfo)lGridView.Tag;
            // OK exports and Cancel returns, with OK as the default button.
            DialogResult lResult = MessageBox.Show(this, "Export All PDS Data to MSAccess?", "Confirm Export To MSAccess?", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (lResult == DialogResult.Cancel)
              return;

            // The export always goes to the same file name in the user's temp folder.
            string lFilepath = Path.Combine(System.IO.Path.GetTempPath(), "ProteusPDSExport.mdb");
            // The whole PDS table list is written, not only the clicked grid's table, using the
            // workspace and the template path.
            gPDSTableList.SaveToMSAccess(Workspace, frmMain.ProteusTemplatePath, lFilepath, false, false, false);
            // The written file is opened with Process.Start, and the transfer is then logged.
            Process.Start(lFilepath);
            BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.INFORM, String.Format("PDS-List was transferred to MSAccess-file: {0}", lFilepath));
          }
        }
      }
    }

    /// <summary>
    /// Restores the layout of a grid from the clipboard.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vRestoreLayoutFromClipboardMenuItem_Click(object sender, System.EventArgs e)
    {
      // For this item the Tag holds the GridView that receives the layout.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = (DevExpress.XtraGrid.Views.Grid.GridView)lMenuItem.Tag;
          if ((lGridView != null))
          {
            // The progress cursor is shown while the clipboard is read.
            SetProgressCursor();
            IDataObject lIDataObject = Clipboard.GetDataObject();

            // Only text on the clipboard is used. Any other format is logged as an error, and the
            // grid is left unchanged.
            if (lIDataObject.GetDataPresent(DataFormats.Text))
            {
              string lText = (string)(lIDataObject.GetData(DataFormats.Text));

              PDSTable lPDSTable = ((PDSGridInfo)lGridView.Tag).PDSTable;

              // The clipboard text is applied as a layout string, the same form the
              // save-to-clipboard handler writes.
              PDSGridUtil.RestoreGridViewLayout(lGridView, lText);

            }
            else
            {
              BRAVEBEX.QA.Log.AddLogMessage(GetLogSource(), BRAVEBEX.QA.LogInfoType.ERROR, "RestoreLayoutFromClipboard: Could not retrieve data off the clipboard (not text).");
            }

            // The cursor is restored in both cases, whether or not text was found.
            RestoreProgressCursor();
          }
        }
      }
    }

    /// <summary>
    /// Removes all columns from a grid, except for the column for which the context menu is open.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vRemoveAllButThisFieldMenuItem_Click(object sender, System.EventArgs e)
    {
      // For this item the Tag holds a MenuColumnInfo for the clicked column and its view.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          // Columns are hidden, not removed, so they can be shown again later.
          MenuColumnInfo lInfo = (MenuColumnInfo)lMenuItem.Tag;
          DevExpress.XtraGrid.Columns.GridColumn lColumn = lInfo.Column;
          if ((lInfo.GridView != null) && (lColumn != null))
          {
            SetProgressCursor();
            // BeginUpdate and EndUpdate wrap the loop so that the view redraws once after all
            // visibility changes.
            lInfo.GridView.BeginUpdate();
            int lColumnsCount = 0;
            while ((lColumnsCount < lInfo.GridView.Columns.Count))
            {
              DevExpress.XtraGrid.Columns.GridColumn lCol = lInfo.GridView.Columns[lColumnsCount++];
              // Columns are matched by caption when the clicked column has a caption, and by
              // FieldName otherwise. Any other column with the same caption or field name also
              // stays visible.
              if (!(string.IsNullOrEmpty(lColumn.Caption)))
              {
                if ((lCol.Caption != lColumn.GetCaption()))
                  lCol.Visible = false;
              }
              else
              {
                if ((lCol.FieldName != lColumn.FieldName))
                  lCol.Visible = false;
              }
            }
            lInfo.GridView.EndUpdate();
            RestoreProgressCursor();
          }
        }
      }
    }

    /// <summary>
    /// Called when the column properties are requested for a column. This opens the
    /// property form for the column.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vPropertiesMenuItemMenuItem_Click(object sender, System.EventArgs e)
    {
      // For this item the Tag holds a MenuColumnInfo. The property form gets the whole column
      // collection and the clicked column.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          MenuColumnInfo lInfo = (MenuColumnInfo)lMenuItem.Tag;
          DevExpress.XtraGrid.Columns.GridColumn lColumn = lInfo.Column;
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = lInfo.GridView;
          if ((lGridView != null))
          {
            // The property form is shown modally and disposed after it closes.
            BRAVEBEX.Proteus.Configuration.Editors.GridColumnPropertyForm lColumnPropertyForm = new BRAVEBEX.Proteus.Configuration.Editors.GridColumnPropertyForm(lGridView.Columns, lColumn);
            lColumnPropertyForm.ShowDialog(this);
            lColumnPropertyForm.Dispose();
            // The customization caption is rebuilt after editing, with the field name added when
            // it differs from the caption. For example, caption Start with field StartDate gives
            // "Start [StartDate]", and a caption equal to the field name stays as it is.
            lColumn.CustomizationCaption = lColumn.GetCaption() + (lColumn.GetCaption() != lColumn.FieldName ? " [" + lColumn.FieldName + "]" : "");
          }
        }
      }
    }

    /// <summary>
    /// Show the Grid properties (Gridlines etc.).
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void vGridViewPropertiesMenuItem_Click(object sender, System.EventArgs e)
    {
      // For this item the Tag holds a MenuColumnInfo, and only its GridView is used.
      if (sender is DevExpress.Utils.Menu.DXMenuItem)
      {
        DevExpress.Utils.Menu.DXMenuItem lMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
        if ((lMenuItem.Tag != null))
        {
          MenuColumnInfo lInfo = (MenuColumnInfo)lMenuItem.Tag;
          DevExpress.XtraGrid.Views.Grid.GridView lGridView = lInfo.GridView;
          if ((lGridView != null))
          {
            // The grid editor form opens on the view with its second argument set to true, is
            // shown modally, and is disposed after it closes.
            BRAVEBEX.Proteus.Configuration.Editors.GridEditorForm lGridEditorFormGridEditorForm = new BRAVEBEX.Proteus.Configuration.Editors.GridEditorForm(lGridView, true);
            lGridEditorFormGridEditorForm.ShowDialog(this);
            lGridEditorFormGridEditorForm.Dispose();
          }
        }
      }
    }

    #endregion Context Menu Events

  }
}
