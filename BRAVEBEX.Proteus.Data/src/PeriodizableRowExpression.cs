/*
 * A single value spread start to finish with a given calendar and profile id over a fixed window;
 * PSPeriodizer uses it with 100 to compute cumulative percent complete. It exposes a one-entry
 * Values array, zero progress and an empty string for every field lookup.
 */
using System;
using Garlevan.Project.Timephasing;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class PeriodizableRowExpression : IPeriodizable
    {
        private DateTime gStart;      // Start of Period
        private DateTime gFinish;     // End of Period

        private string gCalendarId = "";

        /// <summary>
        /// Always holds exactly one entry, filled by the constructor; every read returns this same
        /// array.
        /// </summary>
        private PeriodizableData[] gValues = new PeriodizableData[1];

        public PeriodizableRowExpression(double pValue, string pCalendarId, string pProfileId, DateTime pObjectStart, DateTime pObjectFinish)
        {
            gValues[0] = new PeriodizableData() { Value = pValue, ProfileID = pProfileId, SpreadType = SpreadType.StartToFinish };

            gCalendarId = pCalendarId;

            gStart = pObjectStart;
            gFinish = pObjectFinish;
        }

        public string CalendarID
        {
            get { return gCalendarId; }
        }

        public DateTime Finish
        {
            get { return gFinish; }
        }

        public string GetValue(string pField)
        {
            return "";
        }

        public DateTime Start
        {
            get { return gStart; }
        }

        public PeriodizableData[] Values
        {
            get { return gValues; }
        }

        public double Progress
        {
            get { return 0; }
        }
    }
}
