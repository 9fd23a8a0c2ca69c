/*
 * Converts points and rectangles between world coordinates and picture (pixel) coordinates, and
 * snaps world points to a grid. A picture coordinate is Padding plus Scale times the point's share
 * of WorldSize stretched over ImageSize, and ToWorldCoordinates inverts that formula, so both
 * directions need the same Padding, Scale, ImageSize and WorldSize. Snapping rounds world points
 * to multiples of GridSize, and ApplySnap only does it while SnapToGrid is set.
 */
using System.Drawing;

namespace BRAVEBEX.Diagrams.AreaOverlay {
	public class PaddingAndScale {
		public PointF Padding { get; set; }
		public float Scale { get; set; }
		public SizeF ImageSize { get; set; }
		public SizeF WorldSize { get; set; }

		/// <summary>
		/// Grid spacing in world units used by the snapping methods; the constructor sets it to 5,
		/// with snapping off.
		/// </summary>
		public int GridSize { get; set; }
		public bool SnapToGrid { get; set; }

		public PaddingAndScale() {
			this.GridSize = 5;
			this.SnapToGrid = false;
		}

		/// <summary>
		/// Example: Padding (10,10), Scale 2, ImageSize 100x100, WorldSize 50x50 maps world (5,5)
		/// to 10 + 2 * (100 * 5 / 50) = 30 on each axis.
		/// </summary>
		public PointF ToPictureCoordinates(PointF pWorldPoint) {
			return new PointF() {
				X = this.Padding.X + this.Scale * (this.ImageSize.Width * pWorldPoint.X / this.WorldSize.Width),
				Y = this.Padding.Y + this.Scale * (this.ImageSize.Height * pWorldPoint.Y / this.WorldSize.Height)
			};
		}

		public RectangleF ToPictureCoordinates(RectangleF pWorld) {
			return new RectangleF() {
				Location = this.ToPictureCoordinates(pWorld.Location),
				Size = new SizeF(this.Scale * pWorld.Width, this.Scale * pWorld.Height)
			};
		}

		/// <summary>
		/// The result is snapped only when pApplySnap is true and SnapToGrid is also set, because
		/// ApplySnap checks the flag again.
		/// </summary>
		public PointF ToWorldCoordinates(PointF pImagePoint, bool pApplySnap) {
			if (pApplySnap) return this.ApplySnap(this.ToWorldCoordinates(pImagePoint));
			else return this.ToWorldCoordinates(pImagePoint);
		}

		/// <summary>
		/// Inverse of the world-to-picture formula: with the numbers above, picture X 30 gives 50 *
		/// (30 - 10) / (2 * 100) = 5.
		/// </summary>
		public PointF ToWorldCoordinates(PointF pImagePoint) {
			return new PointF() {
				X = (this.WorldSize.Width * (pImagePoint.X - this.Padding.X)) / (this.Scale * this.ImageSize.Width),
				Y = (this.WorldSize.Height * (pImagePoint.Y - this.Padding.Y)) / (this.Scale * this.ImageSize.Height)
			};
		}


		public PointF[] ToPictureCoordinates(PointF[] pWorldPoints) {
			var ret = new PointF[pWorldPoints.Length];
			for (int i = 0; i < pWorldPoints.Length; ++i) ret[i] = this.ToPictureCoordinates(pWorldPoints[i]);
			return ret;
		}
		public PointF ApplySnap(PointF pWorldPoint) {
			if (this.SnapToGrid) return this.SnapWorldPoint(pWorldPoint);
			else return pWorldPoint;
		}
		/// <summary>
		/// Rounds each axis to the nearest multiple of GridSize and truncates it to an integer.
		/// With GridSize 5, 7.4 becomes 5 and 7.6 becomes 10. Math.Round sends midpoints to the
		/// even multiple, so 12.5 becomes 10.
		/// </summary>
		public PointF SnapWorldPoint(PointF pWorldPoint) {
			return new Point((int)(System.Math.Round(pWorldPoint.X / (double)this.GridSize) * this.GridSize),
				(int)(System.Math.Round(pWorldPoint.Y / (double)this.GridSize) * this.GridSize));
		}

		/// <summary>
		/// Takes a picture point through world coordinates, snaps it regardless of SnapToGrid, maps
		/// it back and truncates it to whole pixels.
		/// </summary>
		public PointF SnapImagePoint(PointF pImagePoint) {
			return Point.Truncate(this.ToPictureCoordinates(this.SnapWorldPoint(this.ToWorldCoordinates(pImagePoint))));
		}
	}

}
