// Stand-in for DevExpress DocumentManager: only the members this code calls.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : System.ComponentModel.Component
    {
        public Form MdiParent { get; set; }
        public BaseView View { get; set; } = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
    }
}
