/*
 * Turns a number of periods and a start position percent into per-period shares. The linear
 * profile gives equal shares. The predefined profile works from its Steps array in one of three
 * modes. Linear rescales the steps onto a grid and normalizes to 100. Step and Bezier trim the
 * steps to the remaining part, take running totals, read a total at each period end and then take
 * differences.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Diagnostics;

namespace Garlevan.Project.Timephasing
{
    public class SpreadProfileCollection : Dictionary<string, ISpreadProfile>
    {
        public SpreadProfileCollection()
        {
        }
    }



    /// <summary>
    /// A linear spread profile.
    /// </summary>
    public class LinearSpreadProfile : ISpreadProfile
    {
        /// <summary>
        /// Ignores the start position; each share is 1/pPeriods, so 4 periods give 0.25 each. Zero
        /// periods give an empty array.
        /// </summary>
        public double[] GetProfile(int pPeriods, double pStartPostitonPercent)
        {
            double[] lProfile = new double[pPeriods];

            for (int i = 0; i < pPeriods; i++)
                lProfile[i] = 1.0 / pPeriods;

            return lProfile;
        }
    }


    /// <summary>
    /// A Spread Profile based on predefined values.
    /// </summary>
    public class PredefinedSpreadProfile : ISpreadProfile
    {
        /// <summary>
        /// Only Linear mode reads this value; it is added to the first period before normalizing.
        /// </summary>
        public double StartValue { get; set; }

        public PredefinedSpreadProfile(InterpolationMode pMode)
        {
            Mode = pMode;
        }

        public PredefinedSpreadProfile(double[] pPredefinedValues, InterpolationMode pMode)
        {
            Steps = pPredefinedValues;
            Mode = pMode;
        }

        public InterpolationMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the array of discrete points to use to create the profile.
        /// </summary>
        public double[] Steps { get; set; }

        /// <summary>
        /// The result always has pPeriods entries. Any mode not listed throws
        /// NotImplementedException.
        /// </summary>
        public double[] GetProfile(int pPeriods, double pStartPostitonPercent)
        {
            double[] lProfile = new double[pPeriods];

            switch (Mode)
            {
                case InterpolationMode.Linear:
                    FillLinear(lProfile, StartValue, pStartPostitonPercent);
                    break;
                case InterpolationMode.Step:
                    FillStep(lProfile, pStartPostitonPercent);
                    break;
                case InterpolationMode.Bezier:
                    FillBezier(lProfile, pStartPostitonPercent);
                    break;
                default:
                    throw new NotImplementedException();
            }

            return lProfile;
        }

        /// <summary>
        /// Fits a spline through the cumulative steps, samples it at each period end, and then
        /// takes differences to get per-period amounts.
        /// </summary>
        private void FillBezier(double[] pProfile, double pStartPostitonPercent)
        {
            double[] lSteps = GetSteps(pStartPostitonPercent);
            double[] lPoints = new double[lSteps.Length];
            double lLast = 0;
            for (int i = 0; i < lSteps.Length; i++)
            {
                lLast += lSteps[i];
                lPoints[i] = lLast;
            }

            SplineProfile lSpline = new SplineProfile(lPoints);

            for (int i = 0; i < pProfile.Length; i++)
            {
                // Each period is sampled at its end fraction; for example, 4 periods are read at
                // 0.25, 0.5, 0.75 and 1.0.
                pProfile[i] = lSpline.GetValue((float)(i + 1) / (float)pProfile.Length);
            }

            lLast = 0;
            for (int i = 0; i < pProfile.Length; i++)
            {
                double lTemp = lLast;
                lLast = pProfile[i];
                pProfile[i] -= lTemp;
            }
        }

        /// <summary>
        /// Keeps only the part of Steps that lies after the start position. Example: 10 steps at
        /// 35% leave 6.5 steps. This rounds up to the last 7 steps, with the first of them scaled
        /// by 0.5. At 100% or more only the last step is kept, and at zero or below Steps is
        /// returned unchanged.
        /// </summary>
        private double[] GetSteps(double pStartPostitonPercent)
        {
            if (pStartPostitonPercent > 0)
            {
                double lPeriods = Steps.Length * (100.0 - pStartPostitonPercent) / 100.0;

                // no support for bezier when pStartPosition = 100
                if (pStartPostitonPercent < 100.0)
                {
                    double lIntegralPeriods = Math.Ceiling(lPeriods);
                    double lPartialPeriod = 1 - lIntegralPeriods + lPeriods;
                    double[] lData = new double[(int)lIntegralPeriods];

                    int lDataCount = this.Steps.Length - (int)lIntegralPeriods;
                    for (int i = lDataCount; i < Steps.Length; i++)
                    {
                        if (i == lDataCount && lPartialPeriod > 0)
                        {
                            lData[i - lDataCount] = Steps[i] * lPartialPeriod;
                        }
                        else
                        {
                            lData[i - lDataCount] = Steps[i];
                        }
                    }

                    return lData;
                }
                else
                {
                    double[] lData = new double[] { Steps[Steps.Length - 1] };

                    return lData;
                }
            }
            else
                return Steps;
        }

        /// <summary>
        /// Scales the array so it sums to pNormalizedValue. An all-zero array makes the factor
        /// infinite, and every entry becomes NaN.
        /// </summary>
        private void Normalize(double[] pProfile, double pNormalizedValue)
        {
            double lFactor = pNormalizedValue / pProfile.Sum();

            for (int i = 0; i < pProfile.Length; i++)
                pProfile[i] *= lFactor;
        }

        /// <summary>
        /// Spreads the source steps over a grid sized for the whole profile, then adds the grid's
        /// tail into the destination. The destination covers only the last part after the start
        /// position. Values are added, so the destination must start at zero.
        /// </summary>
        private void CopyRescaledVales(double[] pSourceArray, double[] pDestinationArray, double pStartPostitonPercent)
        {

            // Rounding to 4 places before Ceiling stops floating-point noise from adding a cell.
            // For example, 4 periods at 50% give a full grid of exactly 8 cells.
            double lLargestScaledSourceArrayIndex = Math.Ceiling(Math.Round(pDestinationArray.Length / ((100.0 - pStartPostitonPercent) / 100.0), 4));


            int lLargestSourceArrayStartIndex = (int)lLargestScaledSourceArrayIndex - pDestinationArray.Length;
            // Each step's share of each cell is recorded here and written to the debug output as a
            // tab-separated table.
            double[,] lToDebugFile = new double[pSourceArray.Length, (int)lLargestScaledSourceArrayIndex];

            double lScale = lLargestScaledSourceArrayIndex / pSourceArray.Length;

            for (int i = 0; i < pSourceArray.Length; i++)
            {
                double lStart = lScale * i;
                double lEnd = lScale * (i + 1);

                for (int j = (int)Math.Floor(lStart); j < Math.Ceiling(lEnd); j++)
                {
                    double lValue = 0;

                    // The four cases give the part of step i that falls in cell j: a leading
                    // partial overlap, a trailing partial overlap, the whole step when it fits in
                    // one cell, or 1/lScale of it when it spans the cell. Example: steps 10,30
                    // onto 4 periods at 50% give four cells of 2.5 and then four of 7.5, and the
                    // destination gets 7.5 four times.
                    if (j < lStart && j + 1 < lEnd)
                        lValue = pSourceArray[i] * (j + 1 - lStart) / lScale;
                    else if (j + 1 > lEnd && j > lStart)
                        lValue = pSourceArray[i] * (lEnd - j) / lScale;
                    else if (lScale <= 1)
                        lValue = pSourceArray[i];
                    else
                        lValue = pSourceArray[i] / lScale;

                    if (i < lToDebugFile.GetLength(0) && j < lToDebugFile.GetLength(1)) lToDebugFile[i, j] = lValue;

                    if (j >= lLargestSourceArrayStartIndex && j < pDestinationArray.Length + lLargestSourceArrayStartIndex)
                        pDestinationArray[j - lLargestSourceArrayStartIndex] += lValue;
                }
            }

            StringBuilder lSB = new StringBuilder();

            for (int i = 0; i < lToDebugFile.GetLength(0); i++)
            {
                for (int j = 0; j < lToDebugFile.GetLength(1); j++)
                {
                    lSB.AppendFormat("{0:0.0000}\t", lToDebugFile[i,j]);
                }
                lSB.Append("\r\n");
            }
            Debug.WriteLine(lSB.ToString());
        }

        private void FillLinear(double[] pProfile, double pStartValue, double pStartPostitonPercent)
        {
            // Treating 100% or more as 0 keeps the divisor in CopyRescaledVales above zero.
            if (pStartPostitonPercent >= 100.0)
                pStartPostitonPercent = 0.0;

            CopyRescaledVales(Steps, pProfile, pStartPostitonPercent);

            // StartValue is added before normalizing to 100, so it raises the first period's share
            // instead of the total.
            if(pStartValue != 0)
                pProfile[0] += pStartValue;

            Normalize(pProfile, 100.0);
        }

        private void FillStep(double[] pProfile, double pStartPostitonPercent)
        {

            // This is the same trimming and running total as FillBezier, but each period takes a
            // total directly rather than a spline sample.
            double[] lSteps = GetSteps(pStartPostitonPercent);
            double[] lPoints = new double[lSteps.Length];
            double lLast = 0;
            for (int i = 0; i < lSteps.Length; i++)
            {
                lLast += lSteps[i];
                lPoints[i] = lLast;
            }


            for (int i = 0; i < pProfile.Length; i++)
            {
                // Each period takes the cumulative value of the last step that starts before its
                // end, so the result is a staircase that reaches the last step. Rounding stops
                // float noise from adding a step when the end falls on a step boundary.
                double lPercent = (double)(i + 1) / (double)pProfile.Length;
                double lStepLength = 1.0 / (lPoints.Length);

                // Example: 3 totals over 6 periods. Period 1 at 1/6 gives ceil(0.5)-1 = 0, period
                // 2 at 1/3 gives ceil(1)-1 = 0, and period 3 gives ceil(1.5)-1 = 1.
                int lIndex = (int)Math.Ceiling(Math.Round(lPercent / lStepLength, 9)) - 1;

                double lValue = lPoints[lIndex];

                pProfile[i] = lValue;
            }

            // now go backwards to return amount over time
            lLast = 0;
            // Each step's amount lands in the first period that reaches it, and the other periods
            // get zero; for example, totals 5,5,12 become 5,0,7.
            for (int i = 0; i < pProfile.Length; i++)
            {
                double lTemp = lLast;
                lLast = pProfile[i];
                pProfile[i] -= lTemp;
            }

        }


        public enum InterpolationMode { Linear, Bezier, Step };
    }
}
