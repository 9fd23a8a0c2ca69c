/*
 * Lets the user pick a table and its columns from a data set in a modal form, then lays out the
 * report from that choice. Run builds and shows the form. Only OK with at least one checked column
 * reaches Build, which changes the report in place by adding a caption row and a bound-field row.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// Report wizard of the designer: the user picks a table of the data set and its columns, and the
    /// report gets that table as its data member, a caption per column in its page header and a
    /// "[Column]" field per column in its detail band.
    /// </summary>
    public class PSCustomWizard
    {
        readonly XtraReport gReport;
        readonly DataSet gDataSet;

        public PSCustomWizard(XtraReport pReport, DataSet pDataSet)
        {
            gReport = pReport;
            gDataSet = pDataSet;
        }

        public void Run()
        {
            // The form is not shown without a report, a data set or at least one table, which
            // guarantees that Tables[0] exists when index 0 is selected below.
            if (gReport == null || gDataSet == null || gDataSet.Tables.Count == 0) return;
            using (var f = new Form { Text = "Report Wizard", ClientSize = new Size(360, 320), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                var vTables = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
                var vColumns = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                var vButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
                var vCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var vOK = new Button { Text = "Finish", DialogResult = DialogResult.OK };
                vButtons.Controls.AddRange(new Control[] { vCancel, vOK });
                // The handler is attached before the items are added, so selecting index 0 fills
                // the column list. Every column starts checked.
                vTables.SelectedIndexChanged += (s, e) =>
                {
                    vColumns.Items.Clear();
                    foreach (DataColumn c in gDataSet.Tables[vTables.SelectedIndex].Columns) vColumns.Items.Add(c.ColumnName, true);
                };
                vTables.Items.AddRange(gDataSet.Tables.Cast<DataTable>().Select(t => (object)t.TableName).ToArray());
                vTables.SelectedIndex = 0;
                // Docking is laid out in reverse order of adding. The Fill list, added first,
                // therefore takes only the space left by the top combo and the bottom buttons.
                f.Controls.AddRange(new Control[] { vColumns, vTables, vButtons });
                f.AcceptButton = vOK;
                f.CancelButton = vCancel;
                if (f.ShowDialog() != DialogResult.OK || vColumns.CheckedItems.Count == 0) return;
                // CheckedItems holds strings because the items were added as column names.
                Build(gDataSet.Tables[vTables.SelectedIndex], vColumns.CheckedItems.Cast<string>().ToArray());
            }
        }

        void Build(DataTable pTable, string[] pColumns)
        {
            gReport.DataMember = pTable.TableName;
            // Existing bands are reused. A band is added only when it was newly created and so has
            // no parent.
            Band vHeader = gReport.Bands[BandKind.PageHeader] ?? new PageHeaderBand();
            Band vDetail = gReport.Bands[BandKind.Detail] ?? new DetailBand();
            if (vHeader.Parent == null) gReport.Bands.Add(vHeader);
            if (vDetail.Parent == null) gReport.Bands.Add(vDetail);
            // The usable page width is split evenly. For example, PageWidth 850 and margins of 100
            // each give 650; with 5 columns each label is 130 wide.
            float vWidth = (gReport.PageWidth - gReport.Margins.Left - gReport.Margins.Right) / (float)pColumns.Length;
            for (int i = 0; i < pColumns.Length; i++)
            {
                // Labels are placed at the band's current height, so a second run stacks a new row
                // below the first. The header text comes from the DataColumn's Caption.
                vHeader.Controls.Add(new XRLabel { Name = "header" + pColumns[i], Text = pTable.Columns[pColumns[i]].Caption, BoundsF = new RectangleF(i * vWidth, vHeader.HeightF, vWidth, 25), Font = new Font("Arial", 9.75f, FontStyle.Bold) });
                vDetail.Controls.Add(new XRLabel { Name = "field" + pColumns[i], Text = "[" + pColumns[i] + "]", BoundsF = new RectangleF(i * vWidth, vDetail.HeightF, vWidth, 25) });
            }
            // Each band grows by the 25 used for its new row.
            vHeader.HeightF += 25;
            vDetail.HeightF += 25;
        }
    }
}
