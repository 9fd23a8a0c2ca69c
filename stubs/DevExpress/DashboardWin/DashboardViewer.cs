// Stand-in for DevExpress DashboardViewer: only the members this code calls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWin
{
    // A plain viewer: it holds the dashboard but draws nothing of it.
    public class DashboardViewer : Control, ISupportInitialize
    {
        public DashboardViewer() { }
        public DashboardViewer(IContainer container) { container?.Add(this); }
        public Dashboard Dashboard { get; set; } = new Dashboard();
        public bool AllowPrintDashboardItems { get; set; }
        public DashboardPrintingOptions PrintingOptions { get; } = new DashboardPrintingOptions();
        public DataSourceOptions DataSourceOptions { get; } = new DataSourceOptions();
        public event EventHandler<ConfigureDataConnectionEventArgs> ConfigureDataConnection;
        public void ReloadData() => Invalidate();
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
