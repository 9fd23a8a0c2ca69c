/*
 * Approximates y for a given x over points sorted by X, drawing a cubic Bezier between each pair
 * of neighbouring points, with control points placed along the directions to their neighbours.
 * GetValue finds the segment, then builds and caches its 100 sampled curve points, keyed by the
 * segment's start point. It returns the Y of the last sample below x. Building a curve reads up to
 * three points, so it needs at least three.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Garlevan.Graphics
{
    public class Spline
    {
        private PointF[] gPoints;
        private Dictionary<PointF, PointF[]> gBezierCurve;

        public Spline(PointF[] pPoints)
        {
            gPoints = pPoints;
            gBezierCurve = new Dictionary<PointF, PointF[]>();
        }


        public float GetValue(float pX)
        {
            int i = 0;
            // The scan stops at the last point whose successor has X at or above pX, or at the
            // final point.
            PointF key = gPoints[0];
            while ((i < (gPoints.Length - 1)) && (gPoints[i + 1].X < pX))   key = gPoints[++i];
            // An exact hit on the segment start, or any pX beyond the last point, returns that
            // point's Y and draws no curve.
            if ((pX == gPoints[i].X) || (i == (gPoints.Length - 1)))   return (gPoints[i].Y);
            if (!gBezierCurve.ContainsKey(key))
            {
                PointF[] lPoints = GetPointAndControlPoints(i);
                gBezierCurve[key]= Bezier.GetBezier(lPoints[0], lPoints[1], lPoints[2], lPoints[3], 100);
            }
            i = 0;
            // Picks the last sample with X below pX, or the first sample, with no interpolation
            // between samples.
            PointF n = gBezierCurve[key][0];
            while ((i < (gBezierCurve[key].Length - 1)) && (gBezierCurve[key][i + 1].X < pX))  n = gBezierCurve[key][++i];
            return (n.Y);
        }

        private PointF[] GetPointAndControlPoints(int i)
        {
            PointF[] lPoints = new PointF[4];
            lPoints[0] = gPoints[i];
            PointF p0;
            PointF p1;
            PointF p2;
            if (i == 0)
            {
                p0 = gPoints[2];
                p1 = gPoints[1];
                p2 = gPoints[0];
                // For the first segment, this control point is placed from gPoints[1] along the
                // direction from gPoints[2] to gPoints[0].
                lPoints[1] = CalculateControlPoint(p0, p1, p2);
            } else
            {
                p0 = gPoints[i - 1];
                p1 = gPoints[i];
                p2 = (i >= gPoints.Length - 2 ? gPoints[gPoints.Length - 1] : gPoints[i + 1]);
                lPoints[1] = CalculateControlPoint(p0, p1, p2);
            }
            if (i == gPoints.Length - 1)
            {
                p0 = gPoints[gPoints.Length - 3];
                p1 = gPoints[gPoints.Length - 2];
                p2 = gPoints[gPoints.Length - 1];
            } else
            {
                p0 = (i >= gPoints.Length - 3 ? gPoints[gPoints.Length - 1] : gPoints[i + 2]);
                p1 = (i >= gPoints.Length - 2 ? gPoints[gPoints.Length - 1] : gPoints[i + 1]);
                p2 = gPoints[i];
            }
            // In the usual case, the second control point starts from gPoints[i+1] and points back
            // along the direction from gPoints[i+2] to gPoints[i].
            lPoints[2] = CalculateControlPoint(p0, p1, p2);
            lPoints[3] = p1;
            return (lPoints);
        }

        /// <summary>
        /// Moves pThis along the direction from pPrev to pNext by a third of the distance from
        /// pThis to pNext; for example prev (0,0), this (3,0), next (6,0) gives (4,0).
        /// </summary>
        public static PointF CalculateControlPoint(PointF pPrev, PointF pThis, PointF pNext)
        {
            Vector v = new Vector(pPrev, pNext);
            v.Length = new Vector(pThis, pNext).Length / 3;
            return (v.OffsetPoint(pThis));
        }
    }
}
