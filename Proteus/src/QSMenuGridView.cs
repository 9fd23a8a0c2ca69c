/*
 * A grid view with multi-cell selection whose context menu gains export and copy commands. These
 * are data-aware and formatted xlsx export, a transposed semicolon-separated csv, a clipboard
 * copy, and a chart built from a template when that template exists. Each export writes to a
 * timestamped temporary file name. Init must supply the workspace and login name before the chart
 * command is used, because that command reads the workspace's title and its header and footer.
 * PopulateColumns is overridden so that grid columns are created only for data columns marked
 * visible.
 */
using System;
using DevExpress.Data;
using DevExpress.Export;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Util;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace Proteus
{
    internal class QSMenuGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        private BRAVEBEX.Proteus.Configuration.Workspace Workspace { get; set; }
        private string LoginFullName { get; set; }

        /// <summary>
        /// Must be called before the chart command is used, because the chart handler dereferences
        /// Workspace.
        /// </summary>
        public void Init(BRAVEBEX.Proteus.Configuration.Workspace pWorkspace, string pLoginFullName)
        {
            Workspace = pWorkspace;
            LoginFullName = pLoginFullName;
        }

        /// <summary>
        /// Both constructors hook the popup handler and switch on cell multi-selection. Every
        /// instance therefore has the extra menu and can select cell ranges for the clipboard copy.
        /// </summary>
        public QSMenuGridView()
            : base()
        {
            this.PopupMenuShowing += QSMenuGridView_PopupMenuShowing;
            this.OptionsSelection.MultiSelect = true;
            this.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
        }
        public QSMenuGridView(DevExpress.XtraGrid.GridControl pGridControl)
            : base(pGridControl)
        {
            this.PopupMenuShowing += QSMenuGridView_PopupMenuShowing;
            this.OptionsSelection.MultiSelect = true;
            this.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;

        }

        /// <summary>
        /// Runs each time a context menu opens and appends newly created items to e.Menu, so click
        /// handlers are never attached twice to the same item.
        /// </summary>
        private void QSMenuGridView_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            DXMenuItem lExportToExcelMenuItem = new DXMenuItem("Export to Excel");
            lExportToExcelMenuItem.BeginGroup = true;
            lExportToExcelMenuItem.Click += vExportToXLSMenuItemMenuItem_Click;
            e.Menu.Items.Add(lExportToExcelMenuItem);
            DXMenuItem lExportToExcelFormattedMenuItem = new DXMenuItem("Export to Excel formatted");
            lExportToExcelFormattedMenuItem.BeginGroup = true;
            lExportToExcelFormattedMenuItem.Click += vExportToXLSMenuItemMenuItemFormatted_Click;
            e.Menu.Items.Add(lExportToExcelFormattedMenuItem);

            DXMenuItem lExportTransposedToCsvMenuItem = new DXMenuItem("Export to csv-file (transposed)");
            lExportTransposedToCsvMenuItem.BeginGroup = false;
            lExportTransposedToCsvMenuItem.Click += vExportToTextMenuItem_Click;
            e.Menu.Items.Add(lExportTransposedToCsvMenuItem);
            DXMenuItem lCopyToClipboardMenuItem = new DXMenuItem("Copy to Clipboard");
            lCopyToClipboardMenuItem.BeginGroup = false;
            lCopyToClipboardMenuItem.Click += vCopyToClipboardMenuItem_Click;
            e.Menu.Items.Add(lCopyToClipboardMenuItem);

            
            // The chart item is added only when the template check succeeds.
            if (frmMain.ExcelTemplateExists())
            {
                DXMenuItem lShowAsExcelGraphMenuItem = new DXMenuItem("Show as Excel Graph");
                lShowAsExcelGraphMenuItem.BeginGroup = false;
                lShowAsExcelGraphMenuItem.Click += vShowAsExcelGraphMenuItem_Click;
                e.Menu.Items.Add(lShowAsExcelGraphMenuItem);
            }
        }

        private void vShowAsExcelGraphMenuItem_Click(object sender, EventArgs e)
        {
            BRAVEBEX.Proteus.Util.ExcelHelper pExcelHelper = new ExcelHelper();

            // Grid values are collected before the title prompt, so they reflect the grid as it
            // was when the item was clicked.
            object[,] lValues = Util.PDSGridUtil.GetGridValuesForProteusExcelGraph(this, 1, 0, true, false);

            // ExcelGraph anzeigen
            string lTemplatePath = frmMain.ProteusTemplatePath + "\\ProteusExcelTemplate.xls";

            DevExpress.XtraPrinting.PageHeaderFooter pHeaderFooter = Workspace.ReportHeaderFooter.ToDXHeaderFooter();

            DialogResult lDialogResult;

            // The last title is remembered per workspace title, with '/' replaced by '_' in the
            // key. For example, workspace "Sales/EU" uses the key "ExcelChartTitle_Sales_EU".
            string lTitel = BRAVEBEX.Windows.RegistrySettings.GetStringValue("ExcelChartTitle" + "_" + Workspace.Title.Replace("/", "_"), "title here...");

            lDialogResult = BRAVEBEX.Proteus.Util.Input.InputBox("Please enter Title of Excel Chart", "Report Title", ref lTitel);

            // Cancelling the prompt returns before the title is saved or the chart is built.
            if (!(lDialogResult == DialogResult.OK))
                return;

            BRAVEBEX.Windows.RegistrySettings.SetValue("ExcelChartTitle" + "_" + Workspace.Title.Replace("/", "_"), lTitel);


            pExcelHelper.CreateProteusGraph(lValues,
                                            lTemplatePath,
                                            lTitel,
                                            "", //lTableHeader
                                            pHeaderFooter,
                                            LoginFullName,
                                            Workspace);
        }

        private void vExportToXLSMenuItemMenuItem_Click(object sender, EventArgs e)
        {
            // An empty name means no file name was produced, and the export is skipped.
            string lExportFileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_{0}.xlsx");
            if (lExportFileName != "")
            {
                try
                {
                    // DataAware export with TextExportMode.Value writes raw cell values rather
                    // than display text. Both settings stay on the view after the export.
                    ExportSettings.DefaultExportType = ExportType.DataAware;
                    OptionsPrint.UsePrintStyles = false;
                    ExportToXlsx(lExportFileName, new DevExpress.XtraPrinting.XlsxExportOptions(DevExpress.XtraPrinting.TextExportMode.Value));
                    BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(lExportFileName);
                }
                catch (Exception pException)
                {
                    // Failures are shown in a message box instead of propagating out of the menu
                    // click.
                    MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + pException.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void vExportToXLSMenuItemMenuItemFormatted_Click(object sender, EventArgs e)
        {
            string lExportFileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_{0}.xlsx");
            if (lExportFileName != "")
            {
                try
                {
                    // WYSIWYG export keeps the on-screen formatting. The file itself is written
                    // through GridHelper.
                    ExportSettings.DefaultExportType = ExportType.WYSIWYG;
                    OptionsPrint.UsePrintStyles = false;
                    Util.GridHelper.ExportToExcel(GridControl, lExportFileName);
                }
                catch (Exception pException)
                {
                    MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + pException.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void vExportToTextMenuItem_Click(object sender, EventArgs e)
        {
            string lExportFileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_TransposedGridExport_{0}.csv");
            if (lExportFileName != "")
            {
                // Writes the view with rows and columns swapped, separating cells with ';', and
                // then opens the file.
                BRAVEBEX.Proteus.Util.GridUtil.ExportGridViewTransposedToFile(this, lExportFileName, ";", true);
                BRAVEBEX.Proteus.Util.GeneralUtil.OpenFile(lExportFileName);
            }
        }

        private void vCopyToClipboardMenuItem_Click(object sender, EventArgs e)
        {
            BRAVEBEX.Proteus.Util.GridUtil.CopySelectedCellsToClipBoard(this);
        }

        /// <summary>
        /// Rebuilds the columns between BeginUpdate and EndUpdate so the view redraws once. Columns
        /// are added only when the data controller is ready, but OnPopulateColumns is called either
        /// way.
        /// </summary>
        public override void PopulateColumns()
        {
            this.BeginUpdate();
            try
            {
                if (DataController.IsReady)
                {
                    int cnt = DataController.Columns.Count;
                    for (int i = 0; i < cnt; i++)
                    {
                        DataColumnInfo ci = DataController.Columns[i];
                        // Data columns not marked visible get no grid column, so they cannot be
                        // offered in the column chooser either.
                        if (!ci.Visible)
                            continue;
                        GridColumn col = this.Columns.AddField(ci.Name);
                        if (ci.ReadOnly)
                            col.OptionsColumn.ReadOnly = true;
                        // ColumnHandle ties the grid column to data column i, and the index also
                        // counts skipped columns. For example, if data column 1 is invisible, data
                        // column 2 still gets handle 2.
                        col.ColumnHandle = i;
                        OnColumnPopulate(col, i);
                    }
                    RefreshVisibleColumnsList();
                    // When nothing is focused after the rebuild, focus moves to the nearest
                    // focusable column, starting from the first visible one.
                    if (FocusedColumn == null && VisibleColumns.Count > 0)
                        FocusedColumn = GetNearestCanFocusedColumn(GetVisibleColumn(0), 0);
                }
                OnPopulateColumns();
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}
