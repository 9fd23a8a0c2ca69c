/*
 * A shape that draws nothing and reports an empty point as its center.
 */
using System.Drawing;

namespace BRAVEBEX.Diagrams.AreaOverlay {
	public class EmptyShape : Shape {
		public override void Draw(Graphics pGraphics, PaddingAndScale pPadding) {
		}

		public override PointF GetCenter(PaddingAndScale pPadding) {
			return PointF.Empty;
		}
	}
}
