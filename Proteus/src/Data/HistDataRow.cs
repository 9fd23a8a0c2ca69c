/*
 * A data row that carries chart details for a series next to its cells: the series it came from,
 * its colour, its chart type, and whether its values are cumulated or divided by hours per day.
 * HistTable creates these rows and fills the extra properties after adding them.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using System;
using System.Data;
using System.Drawing;


namespace Proteus.Data
{
    #region class HistDataRow

    public class HistDataRow : DataRow
    {
        #region Properties
        private HistCellDataList gHistCellDataList;
        public HistCellDataList HistCellDataList { get { return gHistCellDataList; } }

        public SeriesData SeriesData { get; set; }

        private String gColorString = "";
        public String ColorString { get { return gColorString; } set { gColorString = value; } }

        private Color gColor = Color.Empty;
        public Color Color { get { return gColor; } set { gColor = value; } }

        private Boolean gIsCumulated = false;
        public Boolean IsCumulated { get { return gIsCumulated; } set { gIsCumulated = value; } }

        private ChartType gChartType = Data.ChartType.Unknown;
        public ChartType ChartType { get { return gChartType; } set { gChartType = value; } }

        public Boolean DivideByHoursPerDay { get; set; }
        #endregion Properties

        #region Methods

        #endregion Methods

        #region Instance

        public HistDataRow(DataRowBuilder pBuilder)
            : base(pBuilder)
        {
            // The cell list is sized once, from the column count when the row is built; this
            // constructor does not follow later column changes.
            gHistCellDataList = new HistCellDataList(Table.Columns.Count);
        }
        #endregion Instance
    }
    #endregion
}
