// Stand-in for DevExpress XRControl: only the members this code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;

namespace DevExpress.XtraReports.UI
{
    // Report controls are laid out by the report: each visible control makes a brick (CreateBrick, then
    // PutStateToBrick) at its bounds inside its parent's brick.
    public class XRControl : Component, IBrickOwner, ISupportInitialize
    {
        RectangleF bounds = new RectangleF(0, 0, 100, 23);
        public XRControl() { Controls = new XRControlCollection(this); }
        public string Name { get; set; } = "";
        public virtual string Text { get; set; } = "";
        public object Tag { get; set; }
        public XRControl Parent { get; internal set; }
        public XRControlCollection Controls { get; }
        public List<ExpressionBinding> ExpressionBindings { get; } = new List<ExpressionBinding>();
        public RectangleF BoundsF { get => bounds; set => bounds = value; }
        public PointFloat LocationFloat { get => new PointFloat(bounds.X, bounds.Y); set => bounds.Location = new PointF(value.X, value.Y); }
        public PointF LocationF { get => bounds.Location; set => bounds.Location = value; }
        public SizeF SizeF { get => bounds.Size; set => bounds.Size = value; }
        public float LeftF { get => bounds.X; set => bounds.X = value; }
        public float TopF { get => bounds.Y; set => bounds.Y = value; }
        public virtual float WidthF { get => bounds.Width; set => bounds.Width = value; }
        public virtual float HeightF { get => bounds.Height; set => bounds.Height = value; }
        public float BottomF => bounds.Bottom;
        public Font Font { get; set; } = new Font("Times New Roman", 9.75f);
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Transparent;
        public Color BorderColor { get; set; } = Color.Black;
        public BorderSide Borders { get; set; }
        public float BorderWidth { get; set; } = 1f;
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;
        public bool Visible { get; set; } = true;
        public bool KeepTogether { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public event PrintEventHandler BeforePrint;
        public event EventHandler AfterPrint;
        protected virtual void OnBeforePrint(PrintEventArgs e) => BeforePrint?.Invoke(this, e);
        protected virtual void OnAfterPrint(EventArgs e) => AfterPrint?.Invoke(this, e);
        public void SuspendLayout() { }
        public void ResumeLayout() { }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public XtraReport RootReport { get { XRControl c = this; while (c.Parent != null) c = c.Parent; return c as XtraReport; } }
        public Band Band { get { XRControl c = this; while (c != null && !(c is Band)) c = c.Parent; return (Band)c; } }

        protected virtual VisualBrick CreateBrick(VisualBrick[] childrenBricks) => new TextBrick(this);
        protected virtual void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            brick.Text = GetDisplayText();
            brick.Style.Font = Font;
            brick.Style.ForeColor = ForeColor;
            brick.BackColor = BackColor;
            brick.BorderColor = BorderColor;
            brick.Sides = Borders;
            brick.BorderWidth = BorderWidth;
            brick.Padding = Padding;
            brick.Style.TextAlignment = TextAlignment;
        }
        protected virtual void GetStateFromBrick(VisualBrick brick) { }

        // The brick of this control with its children's bricks inside, or null where BeforePrint cancels it.
        internal VisualBrick CreateBrickTree(PrintingSystemBase ps)
        {
            var e = new PrintEventArgs();
            OnBeforePrint(e);
            if (e.Cancel || !Visible) return null;
            var children = Controls.Cast<XRControl>().Where(c => !(c is XtraReportBase)).Select(c => c.CreateBrickTree(ps)).Where(b => b != null).ToArray();
            var brick = CreateBrick(children);
            brick.Rect = BoundsF;
            PutStateToBrick(brick, ps);
            foreach (var c in children) if (!brick.Bricks.Contains(c)) brick.Bricks.Add(c);
            OnAfterPrint(EventArgs.Empty);
            return brick;
        }
        // Blocks that continue below the band instead of one brick (containers of grids and subreports).
        internal virtual List<PageBuilder.Block> CreateBlocks(PrintingSystemBase ps, float dpi, float width) => null;

        // Text with "[Field]" taken from the current data row and "[Parameters.Name]" from the report's
        // parameters; a Text expression binding takes the place of Text.
        protected string GetDisplayText()
        {
            var binding = ExpressionBindings.FirstOrDefault(b => b.PropertyName == "Text");
            string text = binding?.Expression ?? Text ?? "";
            // Real DevExpress expression bindings are evaluated in its criteria language, with
            // operators and functions such as Iif or FormatString. This stub only swaps each
            // bracketed name for its text and evaluates nothing else. With a Text binding, a name
            // that finds no value becomes empty. Without a binding, that name's brackets stay in
            // the output as written.
            return Regex.Replace(text, @"\[([^\[\]]+)\]", m => EvaluateField(m.Groups[1].Value) ?? (binding != null ? "" : m.Value));
        }
        string EvaluateField(string name)
        {
            if (name.StartsWith("Parameters.")) return Convert.ToString(RootReport?.Parameters[name.Substring(11)]?.Value, CultureInfo.CurrentCulture);
            XRControl c = this;
            while (c != null && !(c is XtraReportBase r && r.CurrentRow != null)) c = c.Parent;
            object row = (c as XtraReportBase)?.CurrentRow;
            var prop = row == null ? null : TypeDescriptor.GetProperties(row).Find(name, true);
            return prop == null ? null : Convert.ToString(prop.GetValue(row), CultureInfo.CurrentCulture);
        }

        // Layout: the control's type, name, text, bounds and looks, its expression bindings, the simple
        // public properties that deriving classes outside the stand-in add, and its child controls.
        internal virtual void SaveTo(XElement e)
        {
            e.SetAttributeValue("Type", GetType().FullName + ", " + GetType().Assembly.GetName().Name);
            e.SetAttributeValue("Name", Name);
            e.SetAttributeValue("Text", Text);
            e.SetAttributeValue("Bounds", Inv(BoundsF.X, BoundsF.Y, BoundsF.Width, BoundsF.Height));
            e.SetAttributeValue("Font", new FontConverter().ConvertToInvariantString(Font));
            e.SetAttributeValue("ForeColor", ForeColor.ToArgb());
            e.SetAttributeValue("BackColor", BackColor.ToArgb());
            e.SetAttributeValue("Borders", Borders);
            e.SetAttributeValue("TextAlignment", TextAlignment);
            e.SetAttributeValue("Visible", Visible);
            foreach (var b in ExpressionBindings) e.Add(new XElement("ExpressionBinding", new XAttribute("PropertyName", b.PropertyName), new XAttribute("Expression", b.Expression)));
            foreach (var p in OwnProperties()) e.Add(new XElement("Property", new XAttribute("Name", p.Name), new XAttribute("Value", p.Converter.ConvertToInvariantString(p.GetValue(this)) ?? "")));
            foreach (XRControl c in Controls) { var ce = new XElement("Control"); c.SaveTo(ce); e.Add(ce); }
        }
        internal virtual void LoadFrom(XElement e)
        {
            Name = (string)e.Attribute("Name") ?? Name;
            Text = (string)e.Attribute("Text") ?? Text;
            var b = ((string)e.Attribute("Bounds"))?.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (b?.Length == 4) BoundsF = new RectangleF(b[0], b[1], b[2], b[3]);
            if (e.Attribute("Font") != null) Font = (Font)new FontConverter().ConvertFromInvariantString((string)e.Attribute("Font"));
            if (e.Attribute("ForeColor") != null) ForeColor = Color.FromArgb((int)e.Attribute("ForeColor"));
            if (e.Attribute("BackColor") != null) BackColor = Color.FromArgb((int)e.Attribute("BackColor"));
            if (e.Attribute("Borders") != null) Borders = (BorderSide)Enum.Parse(typeof(BorderSide), (string)e.Attribute("Borders"));
            if (e.Attribute("TextAlignment") != null) TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), (string)e.Attribute("TextAlignment"));
            if (e.Attribute("Visible") != null) Visible = (bool)e.Attribute("Visible");
            foreach (var be in e.Elements("ExpressionBinding")) ExpressionBindings.Add(new ExpressionBinding((string)be.Attribute("PropertyName"), (string)be.Attribute("Expression")));
            var props = OwnProperties().ToList();
            foreach (var pe in e.Elements("Property"))
            {
                var p = props.FirstOrDefault(x => x.Name == (string)pe.Attribute("Name"));
                try { p?.SetValue(this, p.Converter.ConvertFromInvariantString((string)pe.Attribute("Value"))); } catch (Exception) { }
            }
            foreach (var ce in e.Elements("Control")) { var c = Create<XRControl>(ce); if (c != null) Controls.Add(c); }
        }
        // A new object of the type the element names, or null where that type can't be had.
        internal static T Create<T>(XElement e) where T : class
        {
            string name = (string)e.Attribute("Type") ?? "";
            Type type = Type.GetType(name) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name.Split(',')[0].Trim())).FirstOrDefault(t => t != null);
            T item = null;
            try { if (type != null && typeof(T).IsAssignableFrom(type)) item = (T)Activator.CreateInstance(type, true); } catch (Exception) { }
            (item as XRControl)?.LoadFrom(e);
            return item;
        }
        IEnumerable<PropertyDescriptor> OwnProperties() => TypeDescriptor.GetProperties(this).Cast<PropertyDescriptor>()
            .Where(p => !p.IsReadOnly && p.ComponentType.Assembly != typeof(XRControl).Assembly && p.ComponentType.Assembly != typeof(Component).Assembly
                && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime)));
        static string Inv(params float[] values) => string.Join(",", values.Select(v => v.ToString(CultureInfo.InvariantCulture)));
    }
}
