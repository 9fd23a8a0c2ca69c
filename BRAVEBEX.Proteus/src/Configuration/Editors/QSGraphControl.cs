using System.Windows.Forms;
using DevExpress.XtraCharts;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The graph (GRAPH) of data layouts: a chart that takes its layout from GraphLayout each time its data source is set.
    /// </summary>
    public class QSGraphControl : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly ChartControl cChartControl = new ChartControl { Dock = DockStyle.Fill };
        private object gDataSource;
        private string gSerializedDataSource;

        public QSGraphControl()
        {
            Controls.Add(cChartControl);
        }

        public ChartControl ChartControl
        {
            get { return cChartControl; }
        }

        /// <summary>
        /// The chart layout (as GeneralUtil.GetGraphLayout gives it); applied when DataSource is set.
        /// </summary>
        public string GraphLayout { get; set; }

        /// <summary>
        /// The layout the graph was defined with, before the user changed it.
        /// </summary>
        public string GraphLayoutNonCustomized { get; set; }

        public bool SyncWithCurrentRowInDataSource { get; set; }

        public object DataSource
        {
            get { return gDataSource; }
            set
            {
                gDataSource = value;
                GeneralUtil.RestoreGraphLayout(cChartControl, GraphLayout);
                cChartControl.DataSource = value;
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
                gSerializedDataSource = value;
                DataSource = GeneralUtil.StringToDataTable(value, "DSTable");
            }
        }
    }
}
