// Stand-in for DevExpress XRDesignMdiController: only the members this code calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.UserDesigner
{
    // Opens each report in a design panel form, an MDI child of Form, and runs commands through the handlers.
    public class XRDesignMdiController : Component
    {
        readonly List<ICommandHandler> handlers = new List<ICommandHandler>();
        Form form;
        XRDesignPanel lastPanel;
        public Form Form { get => form; set { form = value; XtraTabbedMdiManager.MdiParent = value; } }
        public DocumentManager XtraTabbedMdiManager { get; } = new DocumentManager { View = new TabbedView() };
        public XRDesignPanel ActiveDesignPanel => (form?.ActiveMdiChild as XRDesignPanelForm)?.DesignPanel ?? lastPanel;
        public event DesignerLoadedEventHandler DesignPanelLoaded;
        public void AddCommandHandler(ICommandHandler handler) => handlers.Add(handler);
        public void RemoveCommandHandler(ICommandHandler handler) => handlers.Remove(handler);
        public void CreateNewReport() => Open(new XtraReport(), ReportState.New);
        public void OpenReport(XtraReport report) => Open(report, ReportState.Opened);
        void Open(XtraReport report, ReportState state)
        {
            var f = new XRDesignPanelForm { Text = string.IsNullOrEmpty(report.DisplayName) ? report.Name : report.DisplayName };
            f.DesignPanel.OpenReport(report);
            f.DesignPanel.ReportState = state;
            lastPanel = f.DesignPanel;
            if (form != null) { f.MdiParent = form; f.Show(); }
            DesignPanelLoaded?.Invoke(f.DesignPanel, new DesignerLoadedEventArgs(f.DesignPanel.DesignerHost));
        }
        // Hands the command to the handlers in turn while each passes it on.
        public void ExecCommand(ReportCommand command, object[] args)
        {
            foreach (var h in handlers.ToArray())
            {
                bool next = true;
                if (h.CanHandleCommand(command, ref next)) h.HandleCommand(command, args);
                if (!next) break;
            }
        }
    }
}
