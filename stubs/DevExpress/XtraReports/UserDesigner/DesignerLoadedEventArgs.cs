// Stand-in for DevExpress DesignerLoadedEventArgs: only the members this code calls.
using System;
using System.ComponentModel.Design;

namespace DevExpress.XtraReports.UserDesigner
{
    public class DesignerLoadedEventArgs : EventArgs
    {
        public DesignerLoadedEventArgs(IDesignerHost designerHost) { DesignerHost = designerHost; }
        public IDesignerHost DesignerHost { get; }
    }
}
