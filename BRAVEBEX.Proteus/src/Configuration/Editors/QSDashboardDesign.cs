/*
 * Wraps a DashboardViewer in a fixed-size window with Save and Cancel buttons. Callers set
 * Dashboard before showing the window and read SaveDashboard after it closes. SaveDashboard is
 * false at first and only the Save button sets it to true.
 */
using System;
using System.Windows.Forms;
using DevExpress.DashboardCommon;
using DevExpress.DashboardWin;
using DevExpress.XtraEditors;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The window in which a dashboard of a data layout is edited; SaveDashboard tells whether it was closed with Save.
    /// </summary>
    public class QSDashboardDesign : XtraForm
    {
        private readonly DashboardViewer cDashboardViewer = new DashboardViewer { Dock = DockStyle.Fill };

        public QSDashboardDesign()
        {
            // RightToLeft places the first button added (Cancel) at the far right, with Save to
            // its left.
            FlowLayoutPanel vButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            SimpleButton vCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel };
            SimpleButton vSave = new SimpleButton { Text = "Save" };
            // Save closes through Close() without its own DialogResult, so callers must read
            // SaveDashboard rather than the dialog result.
            vSave.Click += (s, e) => { SaveDashboard = true; Close(); };
            vButtons.Controls.Add(vCancel);
            vButtons.Controls.Add(vSave);
            // The Fill viewer is added first, so the Bottom button panel is docked first and the
            // viewer fills the space left above it.
            Controls.Add(cDashboardViewer);
            Controls.Add(vButtons);
            // Esc and the Cancel button close the window and leave SaveDashboard false.
            CancelButton = vCancel;
            Text = "Dashboard Designer";
            Size = new System.Drawing.Size(900, 600);
        }

        public Dashboard Dashboard
        {
            // Passes straight through to the viewer, so the caller gets back the object it set.
            get { return cDashboardViewer.Dashboard; }
            set { cDashboardViewer.Dashboard = value; }
        }

        public bool SaveDashboard { get; private set; }
    }
}
