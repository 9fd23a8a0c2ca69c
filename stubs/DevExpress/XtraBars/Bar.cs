// Stand-in for DevExpress Bar: only the members this code calls.
using System.Windows.Forms;
using WinDock = System.Windows.Forms.DockStyle;

namespace DevExpress.XtraBars
{
    // Drawn by its manager as a plain tool strip.
    public class Bar
    {
        public string BarName { get; set; } = "";
        public string Text { get; set; } = "";
        /// <summary>
        /// DockCol and DockRow play no part in layout here; DevExpress orders docked bars by them.
        /// </summary>
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarOptions OptionsBar { get; } = new BarOptions();

        internal ToolStrip CreateToolStrip()
        {
            // Any dock style but Left, Right or Bottom, Float included, gives a top strip here,
            // where DevExpress would float such a bar.
            var strip = new ToolStrip
            {
                Text = Text, GripStyle = ToolStripGripStyle.Hidden, LayoutStyle = OptionsBar.MultiLine ? ToolStripLayoutStyle.Flow : ToolStripLayoutStyle.StackWithOverflow,
                Dock = DockStyle == BarDockStyle.Left ? WinDock.Left : DockStyle == BarDockStyle.Right ? WinDock.Right : DockStyle == BarDockStyle.Bottom ? WinDock.Bottom : WinDock.Top
            };
            foreach (var info in LinksPersistInfo)
            {
                if (info.BeginGroup) strip.Items.Add(new ToolStripSeparator());
                strip.Items.AddRange(Draw(info));
            }
            return strip;
        }

        // A button whose click goes to the item (a check item shows its check), a label of a static item's caption, a drop-down of
        // a sub item's links, or an edit item's caption and its repository item's editor, whose value is the item's EditValue.
        static ToolStripItem[] Draw(LinkPersistInfo info)
        {
            var item = info.Item;
            ToolStripItem[] shown;
            switch (item)
            {
                case BarEditItem e when e.Edit != null:
                    var editor = e.Edit.CreateEditor();
                    editor.UseProperties(e.Edit);
                    editor.EditValue = e.EditValue;
                    editor.EditValueChanged += (s, a) => { if (s == editor) e.EditValue = editor.EditValue; };
                    e.EditValueChanged += (s, a) => editor.EditValue = e.EditValue;
                    shown = new ToolStripItem[] { new ToolStripLabel(), new ToolStripControlHost(editor) };
                    break;
                case BarStaticItem _:
                case BarEditItem _:
                    shown = new ToolStripItem[] { new ToolStripLabel() };
                    break;
                case BarSubItem sub:
                    var drop = new ToolStripDropDownButton();
                    var links = new BarItemLinkCollection();
                    sub.LinksPersistInfo.CopyTo(links);
                    PopupMenu.AddLinks(drop.DropDownItems, links);
                    shown = new ToolStripItem[] { drop };
                    break;
                default:
                    var link = new BarItemLink(item) { BeginGroup = info.BeginGroup };
                    var button = new ToolStripButton();
                    button.Click += (s, a) => item.OnClick(link);
                    shown = new ToolStripItem[] { button };
                    break;
            }
            void Show()
            {
                foreach (var t in shown)
                {
                    t.Visible = item.Visibility == BarItemVisibility.Always || item.Visibility == BarItemVisibility.OnlyInRuntime;
                    t.Enabled = item.Enabled;
                    t.ToolTipText = item.Hint;
                    if (!(t is ToolStripControlHost)) t.Text = info.Caption ?? item.Caption;
                    if (t is ToolStripButton b) { b.Image = item.Glyph; b.Checked = item is BarCheckItem c ? c.Checked : item is BarToggleSwitchItem w && w.Checked; }
                }
            }
            Show();
            item.Changed += Show;
            return shown;
        }
    }
}
