/*
 * Evaluates a cubic Bezier curve from two end points and two control points, either at one
 * parameter or as an array of samples, where the array overload calls the single-point overload
 * once per sample.
 */
using System;
using System.Drawing;

namespace Garlevan.Graphics
{
    public class Bezier
    {
        //
        // Calculate a position on the 'Curve', where percent denotes the position
        //
        public static PointF GetBezier(float percent, PointF p1, PointF cp1, PointF cp2, PointF p2)
        {
            // Flipping the parameter weights p1 by (1-percent)^3 and p2 by percent^3, so percent 0
            // returns p1, 1 returns p2, and 0.5 returns (p1 + 3·cp1 + 3·cp2 + p2)/8.
            percent = 1 - percent;
            Func<float, float> f1 = (t) => t * t * t;
            Func<float, float> f2 = (t) => 3 * t * t * (1 - t);
            Func<float, float> f3 = (t) => 3 * t * (1 - t) * (1 - t);
            Func<float, float> f4 = (t) => (1 - t) * (1 - t) * (1 - t);
            return new PointF
            {
                X = p1.X * f1(percent) + cp1.X * f2(percent) + cp2.X * f3(percent) + p2.X * f4(percent),
                Y = p1.Y * f1(percent) + cp1.Y * f2(percent) + cp2.Y * f3(percent) + p2.Y * f4(percent)
            };
        }

        public static PointF[] GetBezier(PointF p1, PointF cp1, PointF cp2, PointF p2, int pNumberOfPoints)
        {
            PointF[] lXYs = new PointF[pNumberOfPoints];
            for (int i = 0; i < pNumberOfPoints; i++)
            {
                // Point i uses parameter i/100, so the 100 points Spline requests cover 0 to 0.99.
                lXYs[i] = GetBezier(((float)i) / 100, p1, cp1, cp2, p2);
            }
            return lXYs;
        }

        private delegate T Func<T, U>(U pValue);
    }
}
