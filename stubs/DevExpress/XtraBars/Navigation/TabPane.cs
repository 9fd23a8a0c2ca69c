// Stand-in for DevExpress TabPane: only the members this code calls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    // A strip of page buttons and the selected page below it.
    public class TabPane : Control, ISupportInitialize
    {
        readonly ToolStrip header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        NavigationPageBase selected;
        public TabPane() { Pages = new NavigationPageCollection(this); Controls.Add(header); }
        public NavigationPageCollection Pages { get; }
        public Size RegularSize { get; set; }
        /// <summary>
        /// This stub only stores the controller and shows no tooltips from it, unlike DevExpress,
        /// whose TabPane uses its ToolTipController for tooltips.
        /// </summary>
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public NavigationPageBase SelectedPage { get => selected; set { selected = value; UpdatePages(); } }
        internal void UpdatePages()
        {
            header.Items.Clear();
            foreach (var p in Pages)
            {
                var page = p;
                if (page.Parent != this) Controls.Add(page);
                page.BringToFront();
                var b = new ToolStripButton(p.Caption) { Checked = p == selected };
                b.Click += (s, e) => SelectedPage = page;
                header.Items.Add(b);
                page.Visible = page == selected;
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
