/*
 * Modal DevExpress form that shows a data source in a grid, can let the user pick a row, and can
 * export the grid to an Excel file. The constructor binds the data and then shapes the columns
 * either from a saved layout file or from a name:width list. A double-click closes the form with
 * OK, after which ReturnValue reads one field of the focused row. Any failure while the grid is
 * built is logged, and the form still opens in whatever state it had reached.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.XtraGrid;
using DevExpress.Export;
using DevExpress.XtraGrid.Views.Grid;

namespace BRAVEBEX.Proteus.Util
{
    public partial class QSGridViewerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Starts at 0 and is changed only by grid clicks; ReturnValue does not use it and reads
        /// the focused row instead.
        /// </summary>
        private int gSelectedRowHandle = 0;
        private string gReturnValueFromField = "";

        public QSGridViewerForm(Object pDataSource, string pCaption, string pColumnNamesAndWidths, int pFormWidth, int pFormHeight, string pGridLayoutFile, string pReturnValueFromField)
        {
            InitializeComponent();
            gReturnValueFromField = pReturnValueFromField;

            // A form asked to return a field offers an OK button; any other form keeps a single
            // button labelled Close.
            if (!String.IsNullOrEmpty(gReturnValueFromField))
            {
                cOK.Visible = true;
                cCancel.Text = "Cancel";
            }

            Object lDataSource = pDataSource;
            // A string that starts with <NewDataSet> is treated as serialized DataSet XML and is
            // turned into a DataTable named DSTable; any other string is bound as it is.
            if ((lDataSource != null) && ((lDataSource is string) && (lDataSource.ToString().StartsWith("<NewDataSet>"))))
                lDataSource = GeneralUtil.StringToDataTable(lDataSource.ToString(), "DSTable");

            Text = pCaption;
            int lViewOrder = 0;
            try
            {
                Width = pFormWidth;
                Height = pFormHeight;
                cGridControl.DataSource = lDataSource;
                cGridView.PopulateColumns();

                if (!string.IsNullOrEmpty(pGridLayoutFile) && File.Exists(pGridLayoutFile))
                {
                    string lGridXml = File.ReadAllText(pGridLayoutFile);
                    // The file text goes through Base64Compressor.Compress before
                    // RestoreGridViewLayout, so that method receives the compressed form and not
                    // the raw file.
                    lGridXml = Base64Compressor.Compress(lGridXml);

                    // store additional column settings on the grid view
                    System.Data.DataTable lDataTable = null;
                    // This tests the original pDataSource, so only a DataTable or DataView passed
                    // in directly gets a GridInfo tag; a source converted from XML above gets
                    // none.
                    if (pDataSource is System.Data.DataTable)
                        lDataTable = (System.Data.DataTable)(pDataSource);
                    else if (pDataSource is System.Data.DataView)
                        lDataTable = ((System.Data.DataView)pDataSource).Table;

                    if (lDataTable != null)
                    {
                        GridInfo lGridInfo = new GridInfo(lDataTable);
                        cGridView.Tag = lGridInfo;
                    }

                    GridUtil.RestoreGridViewLayout(cGridView, lGridXml);
                    cGridView.OptionsView.ShowFooter = true;
                    cGridView.OptionsCustomization.AllowFilter = true;

                    CreateControls.SetGridEditorControls(cGridView, null, null, null);
                    GridUtil.SetDefaultColumnProperties(cGridView, true);
                    GridUtil.SyncColumnReadWriteWithDataSource(cGridView);
                    cGridView.OptionsFind.AllowFindPanel = true;
                }
                else if (!string.IsNullOrEmpty(pColumnNamesAndWidths))
                {
                    // Every column is hidden first, so only the listed columns show, and they
                    // appear in list order.
                    foreach (GridColumn lColumn in cGridView.Columns)
                        lColumn.Visible = false;

                    string[] lArrColumns = pColumnNamesAndWidths.Split(new char[] { ',' });
                    foreach (string lColumnNamesAndWidth in lArrColumns)
                    {
                        string lColumnName = lColumnNamesAndWidth.Split(":".ToCharArray())[0].Trim();
                        // Appending a colon guarantees a second part: "Name:120" gives 120, while
                        // "Code" becomes "Code:", which has an empty width and falls back to 50.
                        string lColumnWidthStr = (lColumnNamesAndWidth + ":").Split(new char[] { ':' })[1].Trim();
                        int lColumnWidth = GeneralUtil.SafeConvertToInt(lColumnWidthStr, 50);
                        // An unknown field name gives a null column, so setting Width throws. The
                        // catch below logs the error, and the columns handled before it stay
                        // visible.
                        GridColumn lColumn = cGridView.Columns.ColumnByFieldName(lColumnName);
                        lColumn.Width = lColumnWidth;
                        lColumn.VisibleIndex = lViewOrder++;
                        lColumn.Visible = true;
                    }
                }
            }
            catch (Exception e)
            {
                BRAVEBEX.QA.Log.AddLogMessage("", BRAVEBEX.QA.LogInfoType.Error, "Error in QSGridViewerForm: " + e.Message, e);
            }
        }

        public Int32 SelectedRowHandle
        {
            get { return gSelectedRowHandle; }
            set { gSelectedRowHandle = value; }
        }

        public object ReturnValue
        {
            get
            {
                // Returns null unless a return field was given, the focused row is backed by a
                // DataRow, and the grid has a column with that field name.
                if ((!String.IsNullOrEmpty(gReturnValueFromField))
                    && (cGridView.GetFocusedDataRow() != null)
                    && (cGridView.Columns.ColumnByFieldName(gReturnValueFromField) != null))
                    return cGridView.GetFocusedDataRow()[gReturnValueFromField];
                return null;
            }
        }

        public GridView GridView
        {
            get { return cGridView; }
        }

        private void cGridView_Click(object sender, EventArgs e)
        {
            try
            {
                // Records the handle at the start of the selected-rows array; any error raised
                // here is ignored.
                if (cGridView.GetSelectedRows() != null && cGridView.GetSelectedRows().Length > 0)
                    SelectedRowHandle = cGridView.GetSelectedRows()[0];
            }
            catch
            { }
        }

        private void cGridView_DoubleClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form and makes ShowDialog return OK, even when
            // the OK button is hidden.
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void cExportToExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty name from the temp-file helper skips the export without any message.
                string lFileName = GeneralUtil.GetTempFileNameWithTimeStamp("Proteus_GridExport_" + Name + "_{0}.xlsx");
                if (lFileName != "")
                {
                    Cursor lOldCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        try
                        {
                            // This is a static DevExpress setting, so WYSIWYG mode stays in effect
                            // for later exports elsewhere in the process.
                            ExportSettings.DefaultExportType = ExportType.WYSIWYG;
                            GridUtil.ExportGridToExcel(cGridControl, lFileName);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error occurred during export to Excel.\r\nMessage: " + ex.Message, "Export to Excel failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    finally
                    {
                        // Restores the previous cursor whether the export succeeded or raised an
                        // error.
                        Cursor.Current = lOldCursor;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error when exporting to Excel.  Error message: " + ex.Message, "Error during Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
