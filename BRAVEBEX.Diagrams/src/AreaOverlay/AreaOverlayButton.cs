using System.Windows.Forms;

namespace BRAVEBEX.Diagrams.AreaOverlay
{
	/// <summary>
	/// Small flat image button laid over the picture of an AreaOverlayControl (level navigation).
	/// </summary>
	public class AreaOverlayButton : Button
	{
		public AreaOverlayButton()
		{
			FlatStyle = FlatStyle.Flat;
			FlatAppearance.BorderSize = 0;
			BackColor = System.Drawing.Color.Transparent;
			TabStop = false;
		}
	}
}
