using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraGrid;

namespace Proteus.Tools
{
    /// <summary>
    /// A data layout's schedule: the appointments of its data set, with the resource and location lists beside them.
    /// </summary>
    public class QSScheduleControl : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly GridControl cAppointmentGrid = new GridControl { Dock = DockStyle.Fill, Name = "cAppointmentGrid" };
        private readonly GridControl cResourceGrid = new GridControl { Dock = DockStyle.Right, Width = 200, Name = "cResourceGrid" };
        private readonly GridControl cLocationListGrid = new GridControl { Dock = DockStyle.Bottom, Height = 120, Name = "cLocationListGrid" };

        public QSScheduleControl()
        {
            Controls.Add(cAppointmentGrid);
            Controls.Add(cResourceGrid);
            Controls.Add(cLocationListGrid);
        }

        public GridControl AppointmentGrid => cAppointmentGrid;

        /// <summary>
        /// Binds the three lists; one left null stays hidden. The two grid layouts are the saved layouts of the resource and location grids.
        /// </summary>
        public void Init(object pAppointmentBindingSource, object pResourceBindingSource, object pLocationListBindingSource, XmlDocument pXmlDocument, string pLayoutResourceGrid, string pLayoutLocationListGrid)
        {
            cAppointmentGrid.DataSource = pAppointmentBindingSource;
            cResourceGrid.DataSource = pResourceBindingSource;
            cResourceGrid.Visible = pResourceBindingSource != null;
            cLocationListGrid.DataSource = pLocationListBindingSource;
            cLocationListGrid.Visible = pLocationListBindingSource != null;
            if (!string.IsNullOrEmpty(pLayoutResourceGrid)) BRAVEBEX.Proteus.Util.GridUtil.RestoreGridViewLayout(cResourceGrid.MainView, pLayoutResourceGrid);
            if (!string.IsNullOrEmpty(pLayoutLocationListGrid)) BRAVEBEX.Proteus.Util.GridUtil.RestoreGridViewLayout(cLocationListGrid.MainView, pLayoutLocationListGrid);
        }
    }
}
