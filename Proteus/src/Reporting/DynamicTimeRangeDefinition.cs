/*
 * Works out a report's start and end dates relative to a supplied "now" from stored unit strings
 * and optional offsets, and keeps each date within a bound the caller passes. Each getter appends
 * the offset to the unit, adds a "+" when the offset has no leading "-", and passes the expression
 * to GeneralUtil.TranslateTNNotationToDate. If that translation throws, the getter returns null.
 */
using System;

using BRAVEBEX.Proteus.Util;

namespace Proteus.Reporting 
{
	public class DynamicTimeRangeDefinition 
    {

        private string gStartTNUnit;
        private string gStartOffset;
        private string gEndTNUnit;
        private string gEndOffset;

        public DynamicTimeRangeDefinition(string pStartTNUnit,
            string pStartOffset,
            string pEndTNUnit,
            string pEndOffset)
        {
            gStartTNUnit = pStartTNUnit;
            gStartOffset = pStartOffset;
            gEndTNUnit = pEndTNUnit;
            gEndOffset = pEndOffset;
		}

		public DateTime? GetStartDate(DateTime pTimeNowEvaluated, DateTime pMinDate)
		{
            string lStartTimeExpression = gStartTNUnit;

            // An offset of "5" is appended as "+5" and "-5" as it is. An empty offset leaves the
            // unit expression unchanged.
            if (gStartOffset.Length > 0)
                lStartTimeExpression += gStartOffset.StartsWith("-") ? gStartOffset : "+" + gStartOffset;

			try
			{
                //Use GeneralUtil to translate this
                DateTime lReturnDate = GeneralUtil.TranslateTNNotationToDate(lStartTimeExpression, pTimeNowEvaluated);

                // A start earlier than pMinDate is raised to pMinDate, so the returned start never
                // comes before the bound.
                if (lReturnDate < pMinDate)
                    lReturnDate = pMinDate;

                return lReturnDate;
			}
			catch (Exception)
			{
				// Any failure to translate gives null instead of passing the exception to the
				// caller.
				return null;
			}
		}

		public DateTime? GetEndDate(DateTime pTimeNowEvaluated, DateTime pMaxDate)
		{
            string lEndTimeExpression = gEndTNUnit;

            if (gEndOffset.Length > 0)
                lEndTimeExpression += gEndOffset.StartsWith("-") ? gEndOffset : "+" + gEndOffset;

			try
			{
                //Use GeneralUtil to translate this
                DateTime lReturnDate = GeneralUtil.TranslateTNNotationToDate(lEndTimeExpression, pTimeNowEvaluated);
                
                // This mirrors the start clamp: an end later than pMaxDate is lowered to pMaxDate.
                if (lReturnDate > pMaxDate)
                    lReturnDate = pMaxDate;

                return lReturnDate;
			}
			catch (Exception)
			{
				return null;
			}
		}

        public string StartTNUnit
        {
            get { return gStartTNUnit; }
            set { gStartTNUnit = value; }
        }

        public string StartOffset
        {
            get { return gStartOffset; }
            set { gStartOffset = value; }
        }

        public string EndTNUnit
        {
            get { return gEndTNUnit; }
            set { gEndTNUnit = value; }
        }

        public string EndOffset
        {
            get { return gEndOffset; }
            set { gEndOffset = value; }
        }
	}
}
