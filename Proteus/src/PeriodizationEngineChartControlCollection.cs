/*
 * Holds chart controls keyed by page value, applies one shared layout XML to each, and tracks an
 * active chart and a selected date. AddChart stores a chart under its page value and applies the
 * current LayoutXML at once, so LayoutXML should be set first. Changing it later reaches existing
 * charts only through the parameterless SetChartLayout. Layout failures are logged rather than
 * thrown, and an empty layout leaves charts untouched.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Proteus.Util;

namespace Proteus
{
    public class PeriodizationEngineChartControlCollection : System.Collections.Generic.Dictionary<string, PeriodizationEngineChartControl>
    {
        private string gLayoutXML = "";
        private PeriodizationEngineChartControl gActivePeriodizationEngineChartControl;
        private DateTime gCurrSelectedDate;

        public string LayoutXML
        {
            get { return gLayoutXML; }
            set { gLayoutXML = value; }
        }

        public PeriodizationEngineChartControl ActivePeriodizationEngineChartControl
        {
            get { return gActivePeriodizationEngineChartControl; }
            set { gActivePeriodizationEngineChartControl = value; }
        }

        public DateTime CurrSelectedDate
        {
            get { return gCurrSelectedDate; }
            set { gCurrSelectedDate = value; }
        }
        public void AddChart(string pPageField, string pPageValue, PeriodizationEngineChartControl pPeriodizationEngineChartControl)
        {
            AddChart(pPageField, pPageValue, pPeriodizationEngineChartControl, false);
        }

        /// <summary>
        /// Charts whose XYDiagram is null are skipped entirely: they are not stored, laid out or
        /// made active.
        /// </summary>
        public void AddChart(string pPageField, string pPageValue, PeriodizationEngineChartControl pPeriodizationEngineChartControl, bool pSetAsActive)
        {
            if (pPeriodizationEngineChartControl.XYDiagram != null)
            {
                System.Diagnostics.Debug.WriteLine($"AddChart {pPageField}, {pPageValue}, Date: {pPeriodizationEngineChartControl.MinDate}-{pPeriodizationEngineChartControl.MaxDate}, CurrDate: {pPeriodizationEngineChartControl.CurrMinDate}-{pPeriodizationEngineChartControl.CurrMaxDate} ");
                // pPageField appears only in the debug message; the page value is written onto the
                // chart and also serves as its key.
                pPeriodizationEngineChartControl.PageValue = pPageValue;
                // Dictionary.Add throws if this page value is already present, so a duplicate
                // stops before layout or activation.
                this.Add(pPageValue, pPeriodizationEngineChartControl);
                SetChartLayout(pPeriodizationEngineChartControl, gLayoutXML);
                if (pSetAsActive) ActivePeriodizationEngineChartControl = pPeriodizationEngineChartControl;
            }
        }

        /// <summary>
        /// Reapplies the stored layout to every chart, for example after LayoutXML changes.
        /// </summary>
        public void SetChartLayout()
        {
            foreach (PeriodizationEngineChartControl pPeriodizationEngineChartControl in Values)
            {
                SetChartLayout(pPeriodizationEngineChartControl, gLayoutXML);
            }
        }

        private void SetChartLayout(PeriodizationEngineChartControl pPeriodizationEngineChartControl, string pLayoutXML)
        {
            if (!string.IsNullOrEmpty(pLayoutXML))
            {
                System.IO.MemoryStream m = new System.IO.MemoryStream();
                System.IO.StreamWriter wr = new System.IO.StreamWriter(m, System.Text.Encoding.UTF8);
                wr.Write(pLayoutXML);
                wr.Flush();
                // Rewinds after writing so LoadFromStream reads the XML from its start.
                m.Position = 0;
                try
                {
                    pPeriodizationEngineChartControl.LoadFromStream(m);
                    // Reached only when the load succeeded; an exception from LoadFromStream skips
                    // the date refresh too.
                    pPeriodizationEngineChartControl.RefreshMinMaxDates();

                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.Error, "Error in SetChartLayout: " + GeneralUtil.GetCustomExceptionMessage(ex));
                }
                finally
                {
                    // Closed in finally so the stream is released whether loading succeeded or
                    // failed.
                    m.Close();
                }
            }
        }
    }
}
