// Stand-in for DevExpress XtraTabControl: only the members this code calls.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    // A tab control: a strip of page buttons and the selected page below it.
    public class XtraTabControl : Control, ISupportInitialize
    {
        /// <summary>
        /// Tab headers in this stub are ToolStrip buttons, not the tabs that DevExpress draws
        /// itself.
        /// </summary>
        readonly ToolStrip header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        XtraTabPage selected;
        TabHeaderLocation headerLocation;
        DefaultBoolean showTabHeader = DefaultBoolean.Default;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); Controls.Add(header); }
        public XtraTabPageCollection TabPages { get; }
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        /// <summary>
        /// Only stored: no tab shows an image in this stub, unlike DevExpress, which draws each
        /// page's ImageIndex image from this list.
        /// </summary>
        public object Images { get; set; }
        public TabHeaderLocation HeaderLocation { get => headerLocation; set { headerLocation = value; header.Dock = value == TabHeaderLocation.Bottom ? DockStyle.Bottom : DockStyle.Top; } }
        public DefaultBoolean ShowTabHeader { get => showTabHeader; set { showTabHeader = value; header.Visible = value != DefaultBoolean.False; } }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public XtraTabPage SelectedTabPage
        {
            get => selected;
            set
            {
                if (selected == value) return;
                var prev = selected;
                selected = value;
                UpdatePages();
                if (value != null) SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, value));
            }
        }
        public int SelectedTabPageIndex { get => selected == null ? -1 : TabPages.IndexOf(selected); set => SelectedTabPage = value >= 0 && value < TabPages.Count ? TabPages[value] : null; }
        internal void OnPageAdded(XtraTabPage page)
        {
            if (page.Parent != this) Controls.Add(page);
            page.BringToFront();
            if (selected == null && page.PageVisible) SelectedTabPage = page; else UpdatePages();
        }
        internal void OnPageRemoved(XtraTabPage page)
        {
            Controls.Remove(page);
            if (selected == page) SelectedTabPage = TabPages.Count > 0 ? TabPages[0] : null; else UpdatePages();
        }
        // Shows the selected page and one header button per visible page.
        internal void UpdatePages()
        {
            if (selected != null && !selected.PageVisible) { SelectedTabPage = TabPages.FirstOrDefault(p => p.PageVisible); return; }
            header.Items.Clear();
            foreach (var p in TabPages)
            {
                if (!p.PageVisible) continue;
                var page = p;
                var b = new ToolStripButton(p.Text) { Checked = p == selected };
                b.Click += (s, e) => SelectedTabPage = page;
                header.Items.Add(b);
            }
            foreach (var p in TabPages) p.Visible = p == selected && p.PageVisible;
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
