/*
 * Lays out a chart filling the control with a read-only grid docked below it, and binds both to
 * the same data object. The grid's height is always a fraction of the control's height, recomputed
 * on every resize and whenever the fraction changes. Data can be set directly, or as a serialized
 * string that GeneralUtil turns into a DataTable. Chart layouts are saved and restored as XML
 * through GeneralUtil.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The table graph (TABLEGRAPH) of data layouts: a chart with the table of its data below it.
    /// </summary>
    public class ChartWithTable : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly ChartControl cChartControl = new ChartControl { Dock = DockStyle.Fill };
        private readonly DataGridView cTable = new DataGridView { Dock = DockStyle.Bottom, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, ColumnHeadersVisible = false };
        private object gDataSource;
        private string gSerializedDataSource;
        /// <summary>
        /// Fraction of the control's height given to the table; 0.1 starts it at a tenth.
        /// </summary>
        private float gTablePercentageHeight = 0.1f;

        public ChartWithTable()
        {
            // The Fill chart is added first, so the Bottom table is docked first and the chart
            // takes only the space left above it.
            Controls.Add(cChartControl);
            Controls.Add(cTable);
            // The table height is a fraction of Height, so it must be recomputed after every
            // resize.
            Resize += (s, e) => SetTableHeight();
            SetTableHeight();
        }

        public ChartControl ChartControl
        {
            get { return cChartControl; }
        }

        /// <summary>
        /// The layout the control was created with.
        /// </summary>
        public string InitialLayoutXML { get; set; }

        public object DataSource
        {
            get { return gDataSource; }
            set
            {
                // One object feeds both controls, so the chart and the table always show the same
                // rows.
                gDataSource = value;
                cChartControl.DataSource = value;
                cTable.DataSource = value;
            }
        }

        /// <summary>
        /// The data as a serialized DataTable (GeneralUtil.DataTableToString); bound to a field holding it.
        /// </summary>
        public string SerializedDataSource
        {
            get { return gSerializedDataSource; }
            set
            {
                // Only the string given here is kept: setting DataSource directly does not update
                // this value.
                gSerializedDataSource = value;
                DataSource = GeneralUtil.StringToDataTable(value, "DSTable");
            }
        }

        /// <summary>
        /// The part of the height that the table takes (0.1 = 10 %).
        /// </summary>
        public float TablePercentageHeight
        {
            get { return gTablePercentageHeight; }
            // Applies the new fraction at once rather than waiting for the next resize.
            set { gTablePercentageHeight = value; SetTableHeight(); }
        }

        public bool ShowColumnHeaders
        {
            get { return cTable.ColumnHeadersVisible; }
            set { cTable.ColumnHeadersVisible = value; }
        }

        public float TableFontSize
        {
            get { return cTable.Font.Size; }
            // Builds a new font from the current family and the given size, so only the size is
            // taken from the value.
            set { cTable.Font = new Font(cTable.Font.FontFamily, value); }
        }

        public void LoadChartLayout(string pLayoutXML)
        {
            // Counterpart of GetChartLayout: XML read from it can be passed back here.
            GeneralUtil.RestoreGraphLayout(cChartControl, pLayoutXML);
        }

        public string GetChartLayout()
        {
            return GeneralUtil.GetGraphLayout(cChartControl);
        }

        private void SetTableHeight()
        {
            // A fraction of 0 or less hides the table. For example, Height 400 with 0.1 gives
            // Math.Round(40.0) = 40 pixels.
            cTable.Visible = gTablePercentageHeight > 0;
            cTable.Height = (int)Math.Round(Height * gTablePercentageHeight);
        }
    }
}
