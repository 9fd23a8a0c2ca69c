/*
 * Shows a grid of expressions from any source passed to SetSource, and exports that grid to an
 * Excel file, which it then opens.
 */
using System.Windows.Forms;
using DevExpress.Export;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
	public partial class ExpressionOverviewGrid : DevExpress.XtraEditors.XtraForm
	{
    public ExpressionOverviewGrid()
		{
      InitializeComponent();
    }

    /// <summary>
    /// Replaces the designer's binding source, so the grid shows whatever object is passed here.
    /// </summary>
    public void SetSource(object pGridSource)
    {
      //DataSource for Grid
      cExpressionGrid.DataSource = pGridSource;
    }

    /// <summary>
    /// Export all Grid Data to Excel
    /// </summary>
    private void cBtnExportToExcel_Click(object sender, System.EventArgs e)
    {
      string fileName = string.Format("Expressions_Overview.xlsx");

      try
      {
        // This static setting applies process-wide, so later grid exports also use the WYSIWYG
        // layout.
        DevExpress.Export.ExportSettings.DefaultExportType = ExportType.WYSIWYG;
        // The file name is relative, so the file is written to the current working directory and
        // overwrites any earlier export.
        cExpressionGrid.ExportToXlsx(fileName);
        GeneralUtil.OpenFile(fileName);
      }
      catch (System.Exception ex)
      {
        // Any failure while exporting or opening the file is shown to the user instead of being
        // rethrown.
        MessageBox.Show("Error exporting file to Excel.  Message: " + ex.Message, "Error during Export");
      }
    }
  }
}
