/*
 * Shows the periodized-field rows of one data set in a grid, paints a colour swatch cell for each
 * row and exports the grid to an Excel file. SetSource supplies the rows and the data set name;
 * that name then feeds both the window title and the export file name, so it should be called
 * before the user exports.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class PFPOverviewGrid : XtraForm
    {
        /// <summary>
        /// Stays empty until SetSource runs, so an early export would be named
        /// "PeriodizedFields_.xlsx".
        /// </summary>
        private string gDataSetName = "";

        public PFPOverviewGrid()
        {
            InitializeComponent();
        }


        public void SetSource(object pGridSource, string pDataSetName)
        {
            // Replaces the designer's typed binding source as the grid's data.
            cPFPGrid.DataSource = pGridSource;
            gDataSetName = pDataSetName;

            this.Text = "Periodized Fields for DataSet: " + gDataSetName;
        }

        private void cBtnExportToExcel_Click(object sender, EventArgs e)
        {
            string anExcelFileName = String.Format("PeriodizedFields_{0}.xlsx", gDataSetName);
            try
            {
                // This static setting also applies to every later DevExpress export in the
                // process.
                DevExpress.Export.ExportSettings.DefaultExportType = DevExpress.Export.ExportType.WYSIWYG;
                // The name is relative, so the file lands in the current working directory and
                // overwrites any earlier one.
                cPFPGrid.ExportToXlsx(anExcelFileName);
                GeneralUtil.OpenFile(anExcelFileName);
            }
            catch (Exception e2)
            {
                MessageBox.Show("Error exporting file to Excel.  Message: " + e2.Message, "Error during Export");
            }

        }

        private void cGridView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            // Negative handles are not data rows, such as group rows.
            if (e.RowHandle < 0) return;
            try
            {
                GridView view = sender as GridView;
                DevExpress.XtraGrid.Columns.GridColumn column = e.Column;
                // The swatch column has no field of its own; its background comes from the row's
                // BarColor text, and painting errors are swallowed below.
                if (e.Column.Name == "cColColor")
                {
                    // just like calling Convert.ToString() on the value
                    string valueText = view.GetRowCellDisplayText(e.RowHandle,
                                                   view.Columns["BarColor"]);

                    if(!String.IsNullOrEmpty(valueText))
                        e.Appearance.BackColor = ColorHelper.ColorFromString(valueText);
                }
            }
            catch (Exception)
            {
            }
 
        }
    }
}
