/*
 * A delegate and event arguments that carry a mouse event together with its shape and the
 * coordinate mapping in use.
 */
using System.Windows.Forms;

namespace BRAVEBEX.Diagrams.AreaOverlay {
	public delegate void ShapeMouseClickEvent(object sender, ShapeMouseEventArgs e);
	public class ShapeMouseEventArgs : MouseEventArgs {
		public Shape Shape { get; set; }
		public PaddingAndScale Padding { get; set; }
		/// <summary>
		/// Copies the button, click count, position and wheel delta from the original arguments.
		/// </summary>
		public ShapeMouseEventArgs(Shape pShape, MouseEventArgs pArgs, PaddingAndScale pPadding) : base(pArgs.Button, pArgs.Clicks, pArgs.X, pArgs.Y, pArgs.Delta) {
			this.Shape = pShape;
			this.Padding = pPadding;
		}
	}
}
