using System.Drawing;
using System.Windows.Forms;

namespace BRAVEBEX.Diagrams
{
	/// <summary>
	/// The node shown by the sample tree of a DiagramControl at design time: a framed panel with its index.
	/// </summary>
	public class SampleDiagramPanel : Panel, IDiagramControl
	{
		private readonly Size gBaseSize = new Size(80, 40);

		public SampleDiagramPanel()
		{
			Size = gBaseSize;
			BorderStyle = BorderStyle.FixedSingle;
			BackColor = Color.White;
		}

		public DiagramObject DiagramObject { get; set; }
		public object DataItem { get; set; }

		public void Zoom(float pZoomLevel)
		{
			Size = new Size((int)(gBaseSize.Width * pZoomLevel), (int)(gBaseSize.Height * pZoomLevel));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (DiagramObject != null) e.Graphics.DrawString(DiagramObject.GetIndexString(), Font, Brushes.Black, 2, 2);
		}
	}
}
