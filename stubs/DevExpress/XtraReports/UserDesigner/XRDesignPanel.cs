// Stand-in for DevExpress XRDesignPanel: only the members this code calls.
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;

namespace DevExpress.XtraReports.UserDesigner
{
    // A plain design panel: it holds the report, its state and a designer host with a toolbox.
    public class XRDesignPanel : UserControl
    {
        readonly DesignSurface surface = new DesignSurface();
        int selectedTabIndex;
        public XRDesignPanel() { ((IServiceContainer)surface.GetService(typeof(IServiceContainer))).AddService(typeof(IToolboxService), new ToolboxService()); }
        public XtraReport Report { get; private set; }
        public ReportState ReportState { get; set; }
        public string FileName { get; set; } = "";
        public IDesignerHost DesignerHost => (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        public int SelectedTabIndex { get => selectedTabIndex; set { selectedTabIndex = value; SelectedTabIndexChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler SelectedTabIndexChanged;
        /// <summary>
        /// Opening only stores the report and sets the state here, and nothing is loaded into
        /// DesignerHost, whereas DevExpress puts the report and its controls on the design surface.
        /// </summary>
        public void OpenReport(XtraReport report) { Report = report; ReportState = ReportState.Opened; }
        public void OpenReport(string fileName) { OpenReport(XtraReport.FromFile(fileName, true)); FileName = fileName; }
        public void OpenReportFile()
        {
            using (var d = new OpenFileDialog { Filter = "Report files (*.repx)|*.repx|All files (*.*)|*.*" })
                if (d.ShowDialog(this) == DialogResult.OK) OpenReport(d.FileName);
        }
        public void SaveReport(string fileName) { Report.SaveLayout(fileName); FileName = fileName; ReportState = ReportState.Saved; }
        public DialogResult SaveReportAs()
        {
            using (var d = new SaveFileDialog { Filter = "Report files (*.repx)|*.repx", FileName = FileName })
            {
                DialogResult result = d.ShowDialog(this);
                if (result == DialogResult.OK) SaveReport(d.FileName);
                return result;
            }
        }
        protected override void Dispose(bool disposing) { if (disposing) surface.Dispose(); base.Dispose(disposing); }
    }
}
