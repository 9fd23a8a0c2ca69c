/*
 * Carries a tool tip's text, location and shape, plus a settable Handled flag.
 */
using System;
using System.Drawing;

namespace BRAVEBEX.Diagrams.AreaOverlay {
	public class ShowToolTipEventArgs : EventArgs {
		public bool Handled { get; set; }
		public Point Location { get; set; }
		public string ToolTip { get; set; }
		public Shape Shape { get; set; }
	}
}
