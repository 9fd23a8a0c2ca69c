/*
 * A 2D displacement stored as X and Y deltas that can report its length, rescale it while keeping
 * its direction, and shift a point by itself; Spline uses it to place control points.
 */
using System;
using System.Drawing;

namespace Garlevan.Graphics
{
    public class Vector
    {
        private float gDeltaX;
        private float gDeltaY;

        public Vector(float pDeltaX, float pDeltaY)
        {
            gDeltaX = pDeltaX;
            gDeltaY = pDeltaY;
        }
        public Vector(PointF pFrom, PointF pTo)
        {
            gDeltaX = pTo.X - pFrom.X;
            gDeltaY = pTo.Y - pFrom.Y;
        }

        public float DeltaX { get { return (gDeltaX); } set { gDeltaX = value; } }
        public float DeltaY { get { return (gDeltaY); } set { gDeltaY = value; } }

        public float Length { 
            get { return ((float)Math.Sqrt(DeltaX * DeltaX + DeltaY * DeltaY)); } 
            set {
                 float d = Direction;
                 // Atan covers only a half-turn, so the original signs of the deltas restore the
                 // quadrant; for example (3,-4) set to length 10 becomes (6,-8). With both deltas
                 // 0, 0/0 gives NaN deltas.
                 gDeltaX = value * (float)Math.Abs(Math.Cos(d)) * (gDeltaX < 0 ? -1 : 1);
                 gDeltaY = value * (float)Math.Abs(Math.Sin(d)) * (gDeltaY < 0 ? -1 : 1);
            } 
        }

        public float Direction
        {
            get
            {
                return ((float)Math.Atan(DeltaY / DeltaX));
            }
        }

        public PointF OffsetPoint(PointF pThis)
        {
            return (new PointF(pThis.X + gDeltaX, pThis.Y + gDeltaY));
        }
    }
}
