// Stand-in for DevExpress ProgressBarControl: only the members this code calls.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    // draws its value as a plain bar between Properties.Minimum and Maximum, in a thin border
    public class ProgressBarControl : BaseEdit
    {
        public ProgressBarControl() { SetEditValueSilently(0); ResizeRedraw = true; }
        internal override RepositoryItem CreateProperties() => new RepositoryItemProgressBar();
        public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
        public UserLookAndFeel LookAndFeel => Properties.LookAndFeel;
        internal override void OnEditValueChanged() { Invalidate(); base.OnEditValueChanged(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double.TryParse(Convert.ToString(EditValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out double v);
            double span = Properties.Maximum - Properties.Minimum;
            e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, span > 0 ? (int)(ClientSize.Width * Math.Max(0, Math.Min(1, (v - Properties.Minimum) / span))) : 0, ClientSize.Height);
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}
