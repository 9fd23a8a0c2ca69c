// Stand-in for DevExpress PrintPreviewFormEx: only the members this code calls.
using System.Windows.Forms;
using DevExpress.XtraPrinting.Control;

namespace DevExpress.XtraPrinting.Preview
{
    // A plain preview window.
    public class PrintPreviewFormEx : Form
    {
        public PrintPreviewFormEx()
        {
            Text = "Print Preview";
            Size = new System.Drawing.Size(880, 800);
            Controls.Add(PrintControl);
            PrintControl.Dock = DockStyle.Fill;
        }
        public PrintControl PrintControl { get; } = new PrintControl();
        /// <summary>
        /// This bar manager is never attached to the form, so no toolbar shows, unlike the
        /// DevExpress preview form, which shows its print bars.
        /// </summary>
        public PrintBarManager PrintBarManager { get; } = new PrintBarManager();
        public PrintingSystemBase PrintingSystem { get => PrintControl.PrintingSystem; set => PrintControl.PrintingSystem = value; }
    }
}
