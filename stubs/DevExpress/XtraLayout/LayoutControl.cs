// Stand-in for DevExpress LayoutControl: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    // Holds the controls of its items and places them by the items' Location and Size, or stacks them
    // at full width where a group's items have no place; captions and group borders are painted.
    public class LayoutControl : ContainerControl, ISupportInitialize, DevExpress.XtraEditors.IStyleController
    {
        const int CaptionHeight = 20, Indent = 4;
        LayoutControlGroup root;
        int updateCount, alignedTextWidth;
        bool arranging;
        readonly List<KeyValuePair<Rectangle, string>> captions = new List<KeyValuePair<Rectangle, string>>();
        readonly List<Rectangle> borders = new List<Rectangle>();

        public LayoutControl()
        {
            HiddenItems = new HiddenItemsCollection(this);
            AutoScroll = true;
            Root = new LayoutControlGroup { Name = "Root", GroupBordersVisible = false, TextVisible = false };
        }
        public LayoutControlGroup Root { get => root; set { root = value; if (value != null) { value.Owner = this; Adopt(value); } Changed(); } }
        public HiddenItemsCollection HiddenItems { get; }
        /// <summary>
        /// Never read in this stub, unlike DevExpress, which sorts the customization form's list of
        /// hidden items with it.
        /// </summary>
        public IComparer HiddenItemsSortComparer { get; set; }
        public bool AllowCustomization { get; set; } = true;
        /// <summary>
        /// Stored only: captions in this stub show no images, and items show no tooltips, unlike
        /// DevExpress.
        /// </summary>
        public object Images { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public LayoutSerializationOptions OptionsSerialization { get; } = new LayoutSerializationOptions();
        public OptionsView OptionsView { get; } = new OptionsView();
        // All items: the root, the items in it and the hidden items.
        public BaseItemCollection Items
        {
            get
            {
                var c = new BaseItemCollection();
                foreach (var i in Flatten(new BaseLayoutItem[] { root }.Where(r => r != null).Concat(HiddenItems).ToList())) c.Add(i);
                return c;
            }
        }
        internal static IEnumerable<BaseLayoutItem> Flatten(IEnumerable<BaseLayoutItem> items)
        {
            foreach (var i in items.ToList())
            {
                yield return i;
                var children = i is LayoutGroup g ? g.Items : i is TabbedControlGroup t ? t.TabPages.Cast<BaseLayoutItem>() : null;
                if (children != null) foreach (var c in Flatten(children)) yield return c;
            }
        }
        public void AddToHiddenItems(BaseLayoutItem item) => HiddenItems.Add(item);
        /// <summary>
        /// Empty in this stub, so the given form type is never used; DevExpress shows that form
        /// type from ShowCustomizationForm.
        /// </summary>
        public void RegisterUserCustomizationForm(Type customizationFormType) { }
        protected virtual LayoutControlImplementor CreateILayoutControlImplementorCore() => new LayoutControlImplementor(this);
        public void BeginUpdate() => updateCount++;
        public void EndUpdate() { if (updateCount > 0) updateCount--; Changed(); }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        /// <summary>
        /// Does nothing in this stub; DevExpress opens a print preview of the layout.
        /// </summary>
        public void ShowPrintPreview() { }

        // The controls of an item that joins the layout join its controls at once, hidden until the item is placed.
        internal void Adopt(BaseLayoutItem item)
        {
            foreach (var i in Flatten(new[] { item }).OfType<LayoutControlItem>())
                if (i.Control != null && i.Control.Parent != this) { i.Control.Visible = false; Controls.Add(i.Control); }
        }
        internal void Changed() { if (updateCount == 0 && IsHandleCreated) { PerformLayout(); Invalidate(); } }

        internal static int ItemHeight(BaseLayoutItem i) => i.Size.Height > 0 ? i.Size.Height : PreferredHeight(i);
        static bool HasCaption(BaseLayoutItem i) => i.TextVisible && !string.IsNullOrEmpty(i.Text);
        static int PreferredHeight(BaseLayoutItem i)
        {
            switch (i)
            {
                case LayoutControlItem c: return Math.Max(20, (c.Control?.Height ?? 20) + (HasCaption(c) && c.TextLocation == Locations.Top ? 16 : 0));
                case LayoutGroup g:
                    var shown = g.Items.Where(x => x.Visibility != LayoutVisibility.Never).ToList();
                    return Header(g) + 2 * Indent + (g.Placed ? shown.Select(x => x.Location.Y + ItemHeight(x)).DefaultIfEmpty(0).Max() : shown.Sum(ItemHeight));
                case TabbedControlGroup t: return CaptionHeight + t.TabPages.Select(PreferredHeight).DefaultIfEmpty(0).Max();
                default: return 20;
            }
        }
        static int Header(LayoutGroup g) => g.GroupBordersVisible && g.TextVisible ? CaptionHeight : 0;
        // A caption left of its control is as wide as its text, or its TextSize under CustomSize.
        int TextWidth(LayoutControlItem c) => OptionsItemText.TextAlignMode == TextAlignMode.CustomSize && c.TextSize.Width > 0 ? c.TextSize.Width : TextRenderer.MeasureText(c.Text, Font).Width + 2;

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (updateCount > 0 || root == null || arranging) return;
            arranging = true;
            captions.Clear();
            borders.Clear();
            var shown = new HashSet<Control>();
            // AlignInLayoutControl: all captions left of their controls take the widest one's width.
            alignedTextWidth = Flatten(new[] { root }).OfType<LayoutControlItem>().Where(i => i.Control != null && HasCaption(i) && i.TextLocation != Locations.Top && i.Visibility != LayoutVisibility.Never).Select(TextWidth).DefaultIfEmpty(0).Max();
            var area = new Rectangle(AutoScrollPosition, new Size(ClientSize.Width, Math.Max(ClientSize.Height, ItemHeight(root))));
            Arrange(root, area, shown);
            foreach (var i in Items.OfType<LayoutControlItem>())
                if (i.Control != null && !shown.Contains(i.Control)) i.Control.Visible = false;
            AutoScrollMinSize = new Size(0, PreferredHeight(root) > ClientSize.Height ? PreferredHeight(root) : 0);
            arranging = false;
        }

        void Arrange(BaseLayoutItem item, Rectangle r, HashSet<Control> shown)
        {
            switch (item)
            {
                case LayoutControlItem c when c.Control != null:
                    var cr = r;
                    if (HasCaption(c))
                    {
                        if (c.TextLocation == Locations.Top) { captions.Add(new KeyValuePair<Rectangle, string>(new Rectangle(r.X, r.Y, r.Width, 16), c.Text)); cr = new Rectangle(r.X, r.Y + 16, r.Width, r.Height - 16); }
                        else
                        {
                            int w = OptionsItemText.TextAlignMode == TextAlignMode.AlignInLayoutControl ? alignedTextWidth : TextWidth(c);
                            captions.Add(new KeyValuePair<Rectangle, string>(new Rectangle(r.X, r.Y, w, r.Height), c.Text));
                            cr = new Rectangle(r.X + w + c.TextToControlDistance, r.Y, Math.Max(0, r.Width - w - c.TextToControlDistance), r.Height);
                        }
                    }
                    if (c.Control.Parent != this) Controls.Add(c.Control);
                    c.Control.Bounds = Rectangle.Inflate(cr, -2, -2);
                    c.Control.Visible = true;
                    shown.Add(c.Control);
                    break;
                case LayoutGroup g:
                    var inner = r;
                    if (g != root && g.GroupBordersVisible)
                    {
                        borders.Add(r);
                        if (g.TextVisible) captions.Add(new KeyValuePair<Rectangle, string>(new Rectangle(r.X + Indent, r.Y, r.Width - 2 * Indent, CaptionHeight), g.Text));
                        inner = new Rectangle(r.X + Indent, r.Y + Header(g) + Indent, r.Width - 2 * Indent, r.Height - Header(g) - 2 * Indent);
                    }
                    int y = 0;
                    bool placed = g.Placed;
                    foreach (var i in g.Items.Where(x => x.Visibility != LayoutVisibility.Never).ToList())
                    {
                        var at = placed ? i.Location : new Point(0, y);
                        Arrange(i, new Rectangle(inner.X + at.X, inner.Y + at.Y, placed && i.Size.Width > 0 ? i.Size.Width : inner.Width - at.X, ItemHeight(i)), shown);
                        y += ItemHeight(i);
                    }
                    break;
                case TabbedControlGroup t when t.TabPages.Count > 0:
                    // Only the first tab page is laid out, under one caption of all page texts
                    // joined by bars; DevExpress draws tab headers and shows the selected page.
                    captions.Add(new KeyValuePair<Rectangle, string>(new Rectangle(r.X, r.Y, r.Width, CaptionHeight), string.Join(" | ", t.TabPages.Select(p => p.Text))));
                    Arrange(t.TabPages[0], new Rectangle(r.X, r.Y + CaptionHeight, r.Width, r.Height - CaptionHeight), shown);
                    break;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var b in borders) ControlPaint.DrawBorder(e.Graphics, b, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            foreach (var c in captions) TextRenderer.DrawText(e.Graphics, c.Value, Font, c.Key, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        // A list of the root's top items and the hidden items; checking one shows it, unchecking hides it.
        public void ShowCustomizationForm()
        {
            // DevExpress opens its own drag-and-drop customization window here; this stub builds a
            // new plain tool window on every call.
            var f = new Form { Text = "Customization", FormBorderStyle = FormBorderStyle.SizableToolWindow, Size = new Size(250, 350), StartPosition = FormStartPosition.CenterParent };
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            var items = root.Items.Concat(HiddenItems.Where(i => i.ShowInCustomizationForm)).ToList();
            foreach (var i in items) list.Items.Add(string.IsNullOrEmpty(i.Text) ? i.Name : i.Text, i.Parent == root);
            list.ItemCheck += (s, e) => { var i = items[e.Index]; if (e.NewValue == CheckState.Checked) { i.Location = Point.Empty; root.Add(i); } else i.HideToCustomization(); };
            f.Controls.Add(list);
            f.Show(FindForm());
        }

        // Own format: the tree of items by name with text, visibility and place, then the hidden items.
        public void SaveLayoutToStream(Stream stream)
        {
            using (var w = XmlWriter.Create(stream, new XmlWriterSettings { OmitXmlDeclaration = true, Encoding = new UTF8Encoding(false), CloseOutput = false }))
            {
                w.WriteStartElement("StandInLayout");
                Write(w, root);
                w.WriteStartElement("Hidden");
                foreach (var i in HiddenItems) Write(w, i);
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }
        static void Write(XmlWriter w, BaseLayoutItem i)
        {
            w.WriteStartElement(i is LayoutGroup ? "Group" : i is TabbedControlGroup ? "Tabbed" : i is EmptySpaceItem ? "Empty" : "Item");
            w.WriteAttributeString("Name", i.Name);
            w.WriteAttributeString("Text", i.Text);
            w.WriteAttributeString("TextVisible", i.TextVisible.ToString());
            w.WriteAttributeString("Visibility", i.Visibility.ToString());
            w.WriteAttributeString("Bounds", string.Join(",", i.Location.X, i.Location.Y, i.Size.Width, i.Size.Height));
            if (i is LayoutGroup g) foreach (var c in g.Items) Write(w, c);
            if (i is TabbedControlGroup t) foreach (var c in t.TabPages) Write(w, c);
            w.WriteEndElement();
        }

        // Layouts in any other format are left unread.
        public void RestoreLayoutFromStream(Stream stream)
        {
            var doc = new XmlDocument { XmlResolver = null };
            try { doc.Load(stream); } catch (XmlException) { return; }
            if (doc.DocumentElement?.Name != "StandInLayout" || root == null) return;
            var known = Items.Where(i => i != root && !string.IsNullOrEmpty(i.Name)).GroupBy(i => i.Name).ToDictionary(g => g.Key, g => g.First());
            BeginUpdate();
            foreach (var i in known.Values.ToList()) if (i.Parent != null || i.hiddenIn != null) HiddenItems.Add(i);
            foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                if (e.Name == "Hidden") { foreach (XmlElement h in e.ChildNodes.OfType<XmlElement>()) { var i = Read(h, known); if (i != null) HiddenItems.Add(i); } }
                else Apply(e, root, known);
            EndUpdate();
        }
        static BaseLayoutItem Read(XmlElement e, Dictionary<string, BaseLayoutItem> known)
        {
            known.TryGetValue(e.GetAttribute("Name"), out var i);
            if (i == null && e.Name == "Group") i = new LayoutControlGroup { Name = e.GetAttribute("Name") };
            if (i == null && e.Name == "Empty") i = new EmptySpaceItem { Name = e.GetAttribute("Name") };
            if (i != null) Apply(e, i, known);
            return i;
        }
        static void Apply(XmlElement e, BaseLayoutItem i, Dictionary<string, BaseLayoutItem> known)
        {
            i.Text = e.GetAttribute("Text");
            i.TextVisible = e.GetAttribute("TextVisible") != "False";
            if (Enum.TryParse(e.GetAttribute("Visibility"), out LayoutVisibility v)) i.Visibility = v;
            var b = e.GetAttribute("Bounds").Split(',').Select(s => int.TryParse(s, out int n) ? n : 0).ToArray();
            if (b.Length == 4) { i.Location = new Point(b[0], b[1]); i.Size = new Size(b[2], b[3]); }
            foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
            {
                var child = Read(c, known);
                if (child == null) continue;
                if (i is LayoutGroup g) g.Items.Add(child);
                else if (i is TabbedControlGroup t && child is LayoutGroup p) { child.Detach(); t.TabPages.Add(p); }
            }
        }
    }
}
