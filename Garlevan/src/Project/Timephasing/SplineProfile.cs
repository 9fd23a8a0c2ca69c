/*
 * Builds a spline through points spaced evenly on x from 0 to 1, anchored at (0,0), and samples it
 * at fractional positions.
 */
using System;
using Garlevan.Graphics;
using System.Drawing;

namespace Garlevan.Project.Timephasing
{
    public class SplineProfile
    {
        Spline gSpline;

        public SplineProfile(double[] pValues) : this(Array.ConvertAll<double, float>(pValues, delegate(double v) { return (float)v; })) 
        {
        }

        public SplineProfile(float[] pValues)
        {
            PointF[] lPoints = new PointF[pValues.Length + 1];

            lPoints[0] = new PointF(0, 0);
            // Example: three values get x = 1/3, 2/3 and 1, with the values themselves as y.
            for (int i = 1; i < lPoints.Length; i++)
                lPoints[i] = new PointF((float)i / (float)pValues.Length, pValues[i - 1]);

            gSpline = new Spline(lPoints);
        }

        public float GetValue(float pX)
        {
            return gSpline.GetValue(pX);
        }
    }
}
