using System;

namespace Garlevan.Project.Timephasing
{
    /// <summary>
    /// One value of an activity to spread, with its profile, calculation window and kind.
    /// </summary>
    public class PeriodizableData
    {
        /// <summary>
        /// Value of one data point
        /// </summary>
        public virtual double Value { get; set; }

        /// <summary>
        /// Type of timephazed profile for this value
        /// </summary>
        public virtual SpreadType SpreadType { get; set; }

        /// <summary>
        /// ID for the timephazed profile
        /// </summary>
        public virtual string ProfileID { get; set; }

        /// <summary>
        /// Actual Value of one data point
        /// </summary>
        public virtual double Actual { get; set; }

        /// <summary>
        /// Percent in calendar days (0-100)
        /// </summary>
        public virtual double DurationPercent { get; set; }

        /// <summary>
        /// The type of actual data
        /// </summary>
        public virtual ActualType ActualType { get; set; }

        /// <summary>
        /// A value of null or DateTime.MinValue falls back to the activity's own start or finish in
        /// Periodize.
        /// </summary>
        public virtual DateTime? AltStart { get; set; }
        public virtual DateTime? AltFinish { get; set; }

        /// <summary>
        /// Type of data (e.g., cost or quantity)
        /// </summary>
        public virtual ValueType ValueType { get; set; }
    }
}
