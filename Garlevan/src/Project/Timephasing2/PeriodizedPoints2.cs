/*
 * Stores a series as dated points with cloneable data and cuts it at any date by copying the
 * latest earlier point's data into a new point, so range queries find a point on each boundary.
 * PeriodizedValues is the fixed-length array of doubles used as that data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garlevan.Project.Timephasing2 {
    public class PeriodizedPoint<T> where T : ICloneable {
        #region Public Properties - PeriodizedPoint
        public DateTime From;

        public T Data { get; set; }
        #endregion
        #region Constructors - PeriodizedPoint
        public PeriodizedPoint(DateTime pFrom, T pData) {
            From = pFrom;
            Data = pData;
        }
        #endregion
        #region Public Functions - PeriodizedPoint<T>
        public override string ToString() {
            return String.Format("{0:dd.MM.yy} {1}", From, Data);
        }
        #endregion
    }

    /// <summary>
    /// Points are appended unsorted, so each lookup orders by From itself.
    /// </summary>
    public class PeriodizedPoints<T> : List<PeriodizedPoint<T>> where T : ICloneable, new() {
        #region Private Functions - PeriodizedPoints
        /// <summary>
        /// Returns the point at exactly pTo, adding it if needed: with no point at or before pTo it
        /// gets new default data, otherwise a clone of the latest earlier point's data. With points
        /// on the 1st and 5th, splitting at the 3rd adds a point on the 3rd holding a copy of the
        /// 1st's data.
        /// </summary>
        protected PeriodizedPoint<T> SplitData(DateTime pTo) {
            PeriodizedPoint<T> PointToSplit = (
                from v in this
                where v.From <= pTo
                orderby v.From descending
                select v)
                .FirstOrDefault();

            if (PointToSplit == null) {
                PointToSplit = new PeriodizedPoint<T>(pTo, new T());
                Add(PointToSplit);
            } else if (PointToSplit.From != pTo) {
                PointToSplit = new PeriodizedPoint<T>(pTo, (T)PointToSplit.Data.Clone());
                Add(PointToSplit);
            }

            return PointToSplit;
        }
        #endregion
        #region Public Functions - PeriodizedPoints<T>
        /// <summary>
        /// Returns points with From in [pFrom, pTo) and may add boundary points to the list as a
        /// side effect; the query is deferred, and pFrom equal to pTo yields nothing.
        /// </summary>
        public IEnumerable<PeriodizedPoint<T>> GetBetweenData(DateTime pFrom, DateTime pTo) {
            SplitData(pFrom);
            SplitData(pTo);

            return (from v in this
                    where v.From >= pFrom && v.From < pTo
                    orderby v.From
                    select v);
        }
        #endregion
    }

    


    public class PeriodizedValues : ICloneable {
        #region Constructors - PeriodizedValues
        /// <summary>
        /// Needed by the new() constraint on PeriodizedPoints; gives three zero values.
        /// </summary>
        public PeriodizedValues()
            : this(3) {
        }

        public PeriodizedValues(int pLength) {
            Values = new double[pLength];
            for (int ii = 0; ii < Values.Length; ii++) Values[ii] = 0;
        }

        public PeriodizedValues(double pValue1) {
            Values = new double[1];
            Values[0] = pValue1;
        }
        public PeriodizedValues(double pValue1, double pValue2) {
            Values = new double[2];
            Values[0] = pValue1;
            Values[1] = pValue2;
        }
        public PeriodizedValues(double pValue1, double pValue2, double pValue3) {
            Values = new double[3];
            Values[0] = pValue1;
            Values[1] = pValue2;
            Values[2] = pValue3;
        }
        #endregion
        #region Public Properties - PeriodizedValues
        public double[] Values { get; set; }
        #endregion
        #region Public Functions - PeriodizedValues
        public override string ToString() {
            string Value = "";
            for (int ii = 0; ii < Values.Length; ii++)
                if (ii == 0) Value = Values[ii].ToString();
                else Value += ", " + Values[ii].ToString();
            return Value;
        }
        /// <summary>
        /// Writes into the existing array, so its length never changes; any other length throws.
        /// </summary>
        public void SetValues(double[] pValues) {
            if (pValues.Length == Values.Length) {
                for (int ii = 0; ii < Values.Length; ii++)
                    Values[ii] = pValues[ii];
            } else throw new ArgumentOutOfRangeException("pValues", pValues.Length, "Length of the input array is of wrong length Should be " + Values.Length);
        }
        /// <summary>
        /// Copies into a new array so a split point's data can change without touching the point it
        /// came from.
        /// </summary>
        public object Clone() {
            PeriodizedValues Result = new PeriodizedValues(Values.Length);
            for (int ii = 0; ii < Values.Length; ii++)
                Result.Values[ii] = Values[ii];
            return Result;
        }
        #endregion
    }
}
