// Stand-in for DevExpress SplitContainerControl: only the members this code calls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    // the fixed panel is docked to its side with a plain Splitter; SplitterPosition is its size
    public class SplitContainerControl : Control, ISupportInitialize
    {
        readonly Splitter splitter = new Splitter();
        bool horizontal = true;
        SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        public SplitContainerControl() { splitter.SplitterMoved += (s, e) => SplitterPositionChanged?.Invoke(this, EventArgs.Empty); Arrange(); }
        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();
        public bool Horizontal { get => horizontal; set { horizontal = value; Arrange(); } }
        public SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; Arrange(); } }
        SplitGroupPanel Fixed => fixedPanel == SplitFixedPanel.Panel2 ? Panel2 : Panel1;
        public int SplitterPosition
        {
            get => horizontal ? Fixed.Width : Fixed.Height;
            set { if (horizontal) Fixed.Width = value; else Fixed.Height = value; SplitterPositionChanged?.Invoke(this, EventArgs.Empty); }
        }
        public event EventHandler SplitterPositionChanged;
        void Arrange()
        {
            var fill = Fixed == Panel1 ? Panel2 : Panel1;
            var side = horizontal ? (Fixed == Panel1 ? DockStyle.Left : DockStyle.Right) : (Fixed == Panel1 ? DockStyle.Top : DockStyle.Bottom);
            SuspendLayout();
            Controls.Clear();
            fill.Dock = DockStyle.Fill; splitter.Dock = side; Fixed.Dock = side;
            Controls.Add(fill); Controls.Add(splitter); Controls.Add(Fixed);
            ResumeLayout();
        }
        // the panels take the container's designed size and splitter position at EndInit, and their anchored children keep
        // the distances they were designed with there (ResumeLayout(false) records them), whatever the panels' size before
        public void BeginInit() { Panel1.SuspendLayout(); Panel2.SuspendLayout(); }
        public void EndInit() { LayoutEngine.Layout(this, new LayoutEventArgs(this, null)); Panel1.ResumeLayout(false); Panel2.ResumeLayout(false); }
    }
}
