/*
 * Extends the chart control with a time X axis that keeps the full data range (MinDate/MaxDate)
 * apart from the visible window (CurrMinDate/CurrMaxDate). Init stores the workspace, the dates
 * and the time unit definitions, then builds the TimeUnits collection. SetTimeUnit picks the
 * active unit from that collection, and the unit drives the grid alignment, format string and axis
 * labels. The zoom methods move the window inside the full range and keep ZoomFactor as the full
 * length over the visible length, in percent. ApplyAxisXCustomLabels turns the active unit's
 * periods in the window into custom labels, spaced to fit the control's width.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraCharts;
using BRAVEBEX.Proteus.Configuration;
using Proteus.Data;
using TimeUnits = Proteus.Data.TimeUnits;
using System.Drawing;
using BRAVEBEX.Proteus.Data.Data;
using BRAVEBEX.QA;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Tools
{
    /// <summary>
    /// This class allows to align time of the diagram using different time units.
    /// Is has to be intialized with minimum and maximum times. Is zooms and moves
    /// according to the selected time unit
    /// </summary>
    public class QSChartControl : ChartControl
    {
        /// <summary>
        /// 100 means the whole range is visible; 200 means half of it is.
        /// </summary>
        private int gZoomFactor = 100;
        private string gCultureName = null;
        private DayOfWeek gFirstDayOfWeek = DayOfWeek.Monday;
        private DateTime gMinDate;
        private DateTime gMaxDate;
        /// <summary>
        /// Window bounds; CurrMinDate and CurrMaxDate treat sentinel values in these fields as "use
        /// the full range".
        /// </summary>
        private DateTime gCurrMinDate;
        private DateTime gCurrMaxDate;
        private BaseTimeUnit gTimeUnit;
        
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e){
            try
            {
                //Due to a bug in Devexpress it is necessary to move that code into this event. The font of the Title-Texts in
                //the Constant Line Diagram is empty. This leads to a red exception.

                if (Diagram != null && Diagram is XYDiagram && ((XYDiagram)Diagram).AxisY != null &&
                   ((XYDiagram)Diagram).AxisY.ConstantLines != null)
                {
                    foreach (ConstantLine vConstantLine in ((XYDiagram)Diagram).AxisY.ConstantLines)
                    {
                        if (vConstantLine.Title.Font == null) vConstantLine.Title.Font = new Font("Tahoma", 8.0f);
                    }
                }
                base.OnPaint(e);
            }
            catch (Exception ex)
            {
                // Exceptions from the font repair or from base painting end here and go to
                // Debugger.StopIfDebugging instead of propagating to the form.
                Proteus.Util.Debugger.StopIfDebugging(ex);
            }
        }

        public Workspace Workspace { get; set; }
        public MainDataSet MainDataSet { get; set; }

        /// <summary>
        /// Holds the MinDate from DB, not always MinDate = CurrMinDate
        /// </summary>
        public virtual DateTime MinDate
        {
            get { return gMinDate; }
            set { gMinDate = value; }
        }

        /// <summary>
        /// Holds the MaxDate from DB, not always MaxDate = CurrMaxDate
        /// </summary>
        public virtual DateTime MaxDate
        {
            get { return gMaxDate; }
            set { gMaxDate = value; }
        }

        /// <summary>
        /// Minimum date of the axis, means the minimum date of the visibility window
        /// </summary>
        public virtual DateTime CurrMinDate
        {
            get
            {
                // DateTime.MaxValue marks "no window start", and the full range start is returned
                // instead; a field never assigned holds DateTime.MinValue, which is returned as it
                // is.
                if (gCurrMinDate == DateTime.MaxValue)
                    return MinDate;
                else
                    return gCurrMinDate;
            }
            set
            {
                if (gCurrMinDate != value)
                    gCurrMinDate = value;
            }
        }

        /// <summary>
        /// Maximum date of the axis, means the maximum date of the visibility window
        /// </summary>
        public virtual DateTime CurrMaxDate
        {
            get
            {
                // DateTime.MinValue, which is also the field's default, marks "no window end", so
                // MaxDate is returned until a real value is assigned.
                if (gCurrMaxDate == DateTime.MinValue)
                    return MaxDate;
                else
                    return gCurrMaxDate;
            }
            set
            {
                if (gCurrMaxDate != value)
                    gCurrMaxDate = value;
            }
        }

        public virtual void SetMinMaxDate(DateTime pMinDate, DateTime pMaxDate)
        {
            // Changes only the full range; the window and ZoomFactor keep their values until Init,
            // a zoom method or CalcZoomFactor runs.
            gMinDate = pMinDate;
            gMaxDate = pMaxDate;
        }

        /// <summary>
        /// Alternative way to set the max and min dates of the axis holding the zoomed area
        /// </summary>
        /// <param name="pCurrMinDate"></param>
        /// <param name="pCurrMaxDate"></param>
        public virtual void SetCurrMinMaxDate(DateTime pCurrMinDate, DateTime pCurrMaxDate)
        {
            // Writes the fields directly, so ZoomFactor is not recalculated; passing
            // DateTime.MaxValue and DateTime.MinValue makes the getters fall back to the full
            // range.
            gCurrMinDate = pCurrMinDate;
            gCurrMaxDate = pCurrMaxDate;
        }

        /// <summary>
        /// Current zoom factor in %
        /// </summary>
        public int ZoomFactor
        {
            get { return gZoomFactor; }
            set { gZoomFactor = value; }
        }

        /// <summary>
        /// Current culture name. SetTime unit will use this culture name to create
        /// text for the given time unit like month, week etc.
        /// </summary>
        public string CultureName
        {
            get { return gCultureName; }
            set { gCultureName = value; }
        }

        /// <summary>
        /// For weekly units the first day of the week is important.
        /// </summary>
        public DayOfWeek FirstDayOfWeek
        {
            get { return gFirstDayOfWeek; }
            set { gFirstDayOfWeek = value; }
        }

        /// <summary>
        /// Currently set TimeUnit.
        /// </summary>
        public BaseTimeUnit TimeUnit
        {
            get { return gTimeUnit; }
            set { gTimeUnit = value; }
        }

        public DateTimeMeasureUnit DateTimeMeasurementUnit
        {
            get
            {
                // Without an active unit, the chart behaves as weekly.
                if (TimeUnit != null)
                {
                    return TimeUnit.DateTimeMeasureUnit;
                }
                else
                    return DateTimeMeasureUnit.Week;
            }
        }

        public DateTimeGridAlignment DateTimeGridAlignment
        {
            get
            {
                // Units without a case below, such as Hour or Day-less units like Minute, keep the
                // Week default.
                DateTimeGridAlignment vResult = DateTimeGridAlignment.Week;
                switch (this.DateTimeMeasurementUnit)
                {
                    case DateTimeMeasureUnit.Day: vResult = DateTimeGridAlignment.Day; break;
                    case DateTimeMeasureUnit.Year: vResult = DateTimeGridAlignment.Year; break;
                    case DateTimeMeasureUnit.Month: vResult = DateTimeGridAlignment.Month; break;
                    case DateTimeMeasureUnit.Week: vResult = DateTimeGridAlignment.Week; break;
                    case DateTimeMeasureUnit.Quarter: vResult = DateTimeGridAlignment.Quarter; break;
                }
                return vResult;
            }
        }

        public TimeUnits TimeUnits { get; protected set; }

        public List<TimeUnit> TimeUnitDefinitions { get; set; }

        public string DateTimeFormatString {
            get {
                // An empty string is returned when no unit is active.
                string vResult = "";
                if (TimeUnit != null)
                {
                    vResult = TimeUnit.DateTimeFormat;
                }
                return vResult;
            }
        }

        public bool IsCutOff
        {
            get {
                bool vResult = false;
                if (TimeUnit != null)
                {
                    // Also true for subclasses of MonthDayCutOffTimeUnit.
                    vResult = TimeUnit is MonthDayCutOffTimeUnit;
                }
                return vResult;
            }
        }

        public virtual void SetTimeUnit(DateTimeMeasureUnit pDateTimeMeasurementUnit, string pDateTimeFormatString, bool pIsCutOff)
        {
            // TimeUnits must already exist, which Init ensures; otherwise this throws
            // NullReferenceException.
            TimeUnit = TimeUnits.Find(pDateTimeMeasurementUnit, pDateTimeFormatString, pIsCutOff);
        }

        public XYDiagram XYDiagram {
            get {
                // Null for any diagram that is not an XYDiagram.
                if (Diagram != null) return Diagram as XYDiagram;
                else return null;
            }
        }

        #region ZOOM FUNCTIONS

        public int GetTotalNoDays() {
            // Whole days only: a range of 10 days and 12 hours gives 10.
            return (MaxDate - MinDate).Days;
        }

        public int GetCurrentNoDays()
        {
            return (CurrMaxDate - CurrMinDate).Days;
        }

        public void Init(Workspace pWorkspace, DateTime pMinDateTime, DateTime pMaxDateTime, MainDataSet pMainDataSet, bool pRemoveExistingTimeUnits)
        {
            // The null cast selects the full overload; the window starts equal to the full range,
            // and the definitions come from the workspace.
            Init(pWorkspace, (List<TimeUnit>)null, pMinDateTime, pMaxDateTime, pMinDateTime, pMaxDateTime, pMainDataSet, pRemoveExistingTimeUnits);
        }

        /// <summary>
        /// Sets the minimum and maximum date (from an outside source like DB) as well as the current 
        /// visible area of the chart, Then inits the time unit list
        /// </summary>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        /// <param name="pCurrMinDateTime"></param>
        /// <param name="pCurrMaxDateTime"></param>
        /// <param name="pMainDataSet"></param>
        /// <param name="pRemoveExistingTimeUnits"></param>
        public virtual void Init(Workspace pWorkspace, List<TimeUnit> pTimeUnitDefinitions, DateTime pMinDateTime, DateTime pMaxDateTime, DateTime pCurrMinDateTime, DateTime pCurrMaxDateTime, MainDataSet pMainDataSet, bool pRemoveExistingTimeUnits)
        {
            // pWorkspace must not be null, because its time units, culture and first weekday are
            // read below.
            Workspace = pWorkspace;
            MainDataSet = pMainDataSet;

            if (pTimeUnitDefinitions == null) TimeUnitDefinitions = Workspace.TimeUnits;
            else TimeUnitDefinitions = pTimeUnitDefinitions;

            // Culture and first weekday are set before InitTimeUnits, because that call passes
            // them on when it builds units from definitions.
            CultureName = pWorkspace.CultureName;
            FirstDayOfWeek = pWorkspace.GetFirstDayOfWeek();
            
            // The dates must be set before InitTimeUnits, which creates a new TimeUnits for
            // MinDate to MaxDate on its first use.
            MinDate = pMinDateTime;
            MaxDate = pMaxDateTime;
            CurrMinDate = pCurrMinDateTime;
            CurrMaxDate = pCurrMaxDateTime;

            // init time unit list
            InitTimeUnits(pRemoveExistingTimeUnits);
        }

        /// <summary>
        /// Gets the time data of the actual time unit representation of the given start and end dates
        /// The Enddates are checked for potential changes, therefore the starlty value is returned
        /// </summary>
        /// <param name="pMinDate"></param>
        /// <param name="pMaxDate"></param>
        /// <returns></returns>
        public TimeDataList GetTimeData(DateTime pMinDate, DateTime pMaxDate)
        {
            TimeDataList vResult = new TimeDataList();
            // Without an active unit, an empty list is returned.
            if (TimeUnit != null) {         
                 vResult = TimeUnit.GetChanged(pMinDate, pMaxDate);               
            }
            return vResult;
        }

        /// <summary>
        /// Adds some time unit definitions to existing addtime unit definitions, reinits the time units. Useful when time data are loaded 
        /// after intialization of this control.
        /// </summary>
        /// <param name="pTimeUnitDefinitions"></param>
        /// <param name="pCutoffRule"></param>
        /// <param name="pLogSource"></param>
        public void AddTimeUnits(List<TimeUnit> pTimeUnitDefinitions, string pCutoffRule, string pLogSource) {
            // The stored definitions are replaced by the given list; when TimeUnits does not exist
            // yet, they are only kept for the next InitTimeUnits.
            TimeUnitDefinitions = pTimeUnitDefinitions;
            if (TimeUnits != null)
                TimeUnits.AddTimeUnits(TimeUnitDefinitions, pCutoffRule, CultureName, FirstDayOfWeek, pLogSource);
        }

        public XYDiagram GetXyDiagram()
        {            
            // Gives the same result as the XYDiagram property.
            if (Diagram != null && Diagram is XYDiagram)                
                return Diagram as XYDiagram;
            else                
                return null;
        }

        /// <summary>
        /// Limits the axis to the desired maximum
        /// </summary>
        /// <param name="maxRange"></param>
        public void ApplyMaxRangeToAxisXUponZooming(DateTime maxRange)
        {
            // Ignored when the new end is not after the window start, so the window cannot become
            // empty or inverted.
            if (CurrMinDate < maxRange)
            {
                CurrMaxDate = maxRange;
                CalcZoomFactor(CurrMinDate, CurrMaxDate);
            }
        }

        /// <summary>
        /// Limits the axis to the desired minimum
        /// </summary>
        /// <param name="minRange"></param>
        public void ApplyMinRangeToAxisXUponZooming(DateTime minRange)
        {
            // Ignored unless the new start lies before the window end.
            if (CurrMaxDate > minRange)
            {
                CurrMinDate = minRange;
                CalcZoomFactor(CurrMinDate, CurrMaxDate);
            }
        }

        /// <summary>
        /// Limits the axis to a min/max time period
        /// </summary>
        /// <param name="minRange"></param>
        /// <param name="maxRange"></param>
        /// <param name="pCheckDates"></param>
        public virtual void ApplyMinMaxRangeToAxisXUponZooming(DateTime minRange, DateTime maxRange, bool pCheckDates)
        {
            bool vExecute = true;
            // With pCheckDates, the new range must overlap the current window; for example, a
            // January to March window with an April to May range changes nothing.
            if (pCheckDates) vExecute = CurrMinDate < maxRange && CurrMaxDate > minRange;
            if (vExecute)
            {
                // Both ends are set together, so the window can move as well as shrink.
                CurrMaxDate = maxRange;
                CurrMinDate = minRange;                
                CalcZoomFactor(CurrMinDate, CurrMaxDate);
            }
        }
        /// <summary>
        /// This method gets the new min/max range, re-calculates the zoom factor and returns that
        /// </summary>
        /// <param name="minRange"></param>
        /// <param name="maxRange"></param>        
        public int CalcZoomFactor(DateTime pMinDate, DateTime pMaxDate)
        {
            // Example: a 365 day range with a 73 day window gives 100 * 365 / 73 = 500; the cast
            // truncates any fraction.
            int vTotalDays = GetTotalNoDays();
            int vCurrentDays = (pMaxDate - pMinDate).Days;
            int vDisplayedDaysDifference = vTotalDays - vCurrentDays;
            ZoomFactor = (int)(100.0 * (((double)vTotalDays) / ((double)vCurrentDays)));
            return ZoomFactor;
        }

        /// <summary>
        /// Complex Zoom Function. For internal use only
        /// </summary>
        /// <param name="value"></param>
        public void DoZoom(double pValue, bool pDoMinMaxRange)
        {
            // The new window is measured against the full range, not the current window, so pValue
            // is an absolute zoom in percent.
            TimeSpan vTimeSpan = MaxDate - MinDate;
            // Example: a 100 day range at pValue 200 gives 50 visible days and 50 days to remove.
            int vNewDaysDifference = (int)(vTimeSpan.TotalDays * 100 / pValue);            
            int vDaysToModify = (int)vTimeSpan.TotalDays - vNewDaysDifference;            
            double vDaysInLeft = (CurrMinDate - MinDate).TotalDays;        
            double vDaysInRight = (MaxDate - CurrMaxDate).TotalDays;            
            // Equal margins, including the unzoomed case where both are 0, split the removed days
            // evenly between the two sides.
            if (vDaysInLeft == vDaysInRight)
            {
                CurrMinDate = MinDate + new TimeSpan((int)vDaysToModify / 2,0,0,0);
                CurrMaxDate = MaxDate - new TimeSpan((int)vDaysToModify / 2, 0, 0, 0);
            }
            else
            {
                // Otherwise the removed days are shared in proportion to the current margins. With
                // 10 days on the left and 30 on the right, 50 days to remove become 12 and 37
                // after truncation, which leaves a 51 day window.
                CurrMinDate = MinDate + new TimeSpan((int)(vDaysToModify * (vDaysInLeft / (vDaysInLeft + vDaysInRight))), 0, 0, 0);
                CurrMaxDate = MaxDate - new TimeSpan((int)(vDaysToModify * (vDaysInRight / (vDaysInLeft + vDaysInRight))), 0, 0, 0);
            }
            // The assignments above leave ZoomFactor unchanged; passing the window back through
            // the range check recalculates it.
            if(pDoMinMaxRange)
               ApplyMinMaxRangeToAxisXUponZooming(CurrMinDate, CurrMaxDate, true);            
        }

        public void ApplyAxisXCustomLabels(Axis2D pAxis)
        {
            // Uses 20 pixels per label slot.
            ApplyAxisXCustomLabels(this, pAxis, TimeUnit, 20, GetLogSource());
        }

        public static void ApplyAxisXCustomLabels(QSChartControl pQSChartControl, Axis2D pAxis, BaseTimeUnit pTimeUnit, int pIntervallFactor, string pLogSource)
        {
            // Without a time unit, the existing labels are left untouched.
            if (pTimeUnit == null) return;
            try
            {                
                // A control that has no width yet is treated as 1000 pixels wide.
                int vChartControlWidth = 1000;
                if (pQSChartControl.ClientSize.Width != 0) vChartControlWidth = pQSChartControl.ClientSize.Width;                
                TimeSpan vCurrentTimeSpan = pQSChartControl.CurrMaxDate - pQSChartControl.CurrMinDate;                
                // Example: 800 pixels give 40 label slots, and a 365 day window then gives a step
                // of 366 / 39 = 9 days.
                int vPotentialLabelCount = vChartControlWidth / pIntervallFactor;
                int vLabelStep = (int)((vCurrentTimeSpan.TotalDays + 1) / (vPotentialLabelCount - 1));
                
                int vTimeStep = 1;                
                // A step of 0 means the window has fewer days than slots, so every day can take a
                // label.
                if (vLabelStep == 0)
                {
                    vTimeStep = 1;
                    vPotentialLabelCount = (int)vCurrentTimeSpan.TotalDays + 1;                    
                }
                else
                {
                    switch (pTimeUnit.DateTimeMeasureUnit)
                    {
                        case DateTimeMeasureUnit.Second:
                        case DateTimeMeasureUnit.Minute:
                        case DateTimeMeasureUnit.Hour:
                        case DateTimeMeasureUnit.Day:
                            // These units advance by days in the loop below, so the day step is
                            // used unchanged.
                            vTimeStep = vLabelStep;
                            break;

                        case DateTimeMeasureUnit.Month:
                            // The day step is converted to months with rounding and a minimum of
                            // one: 9 days give 1 month, and 100 days give 3.
                            double vTempMonthStep = vLabelStep / 30.0;
                            if (vTempMonthStep < 1.0)
                                vTimeStep = 1;
                            else
                                vTimeStep = (int)Math.Round(vTempMonthStep);
                            break;

                        case DateTimeMeasureUnit.Week:
                            double vTimeWeekStep = vLabelStep / 7.0;
                            if (vTimeWeekStep < 1.0)
                                vTimeStep = 1;
                            else
                                vTimeStep = (int)Math.Round(vTimeWeekStep);
                            break;

                        case DateTimeMeasureUnit.Quarter:
                            double vTimeQuarterStep = vLabelStep / 90.0;
                            if (vTimeQuarterStep < 1.0)
                                vTimeStep = 1;
                            else
                                vTimeStep = (int)Math.Round(vTimeQuarterStep);
                            break;

                        case DateTimeMeasureUnit.Year:
                            double vTimeYearStep = vLabelStep / 365.0;
                            if (vTimeYearStep < 1.0)
                                vTimeStep = 1;
                            else
                                vTimeStep = (int)Math.Round(vTimeYearStep);
                            break;
                    }
                }

                // Old labels are removed before the new ones are computed, so a failure below
                // leaves the axis without custom labels.
                pAxis.CustomLabels.Clear();
                List<CustomAxisLabel> vCustomAxisLabelList = new List<CustomAxisLabel>();
                List<TimeData> vTimeDataList = pTimeUnit.GetChanged(pQSChartControl.CurrMinDate, pQSChartControl.CurrMaxDate);

                // When there are more periods than slots, labels are placed by stepping from the
                // window start instead of one per period.
                if (vPotentialLabelCount < vTimeDataList.Count && vTimeDataList.Count > 0)
                {
                    DateTime vCurrDate = pQSChartControl.CurrMinDate;
                    string vOld = "";
                    while (vCurrDate < pQSChartControl.CurrMaxDate)
                    {
                        string vActual = pTimeUnit.GetUnitStr(vCurrDate);
                        // Dates whose unit text is empty get no label, but the loop still
                        // advances.
                        if (!String.IsNullOrEmpty(vActual))
                        {
                            vCustomAxisLabelList.Add(new CustomAxisLabel(pTimeUnit.GetUnitStr(vCurrDate), vCurrDate));
                        }

                        switch (pTimeUnit.DateTimeMeasureUnit)
                        {
                            case DateTimeMeasureUnit.Day:
                            case DateTimeMeasureUnit.Hour:
                            case DateTimeMeasureUnit.Minute:
                            case DateTimeMeasureUnit.Second:
                                vCurrDate = vCurrDate.AddDays(vTimeStep);
                                break;

                            case DateTimeMeasureUnit.Month:
                                vCurrDate = vCurrDate.AddMonths(vTimeStep);
                                break;

                            case DateTimeMeasureUnit.Week:
                                vCurrDate = vCurrDate.AddDays(7 * vTimeStep);
                                break;

                            case DateTimeMeasureUnit.Quarter:
                                vCurrDate = vCurrDate.AddMonths(3 * vTimeStep);
                                break;

                            case DateTimeMeasureUnit.Year:
                                vCurrDate = vCurrDate.AddYears(vTimeStep);
                                break;

                            default:
                                vCurrDate = vCurrDate.AddDays(vTimeStep);
                                break;
                       }
                       // Keeps the text of the last step, empty or not, for the check after the
                       // loop.
                       vOld = vActual;
                    }
                    // The window's last period is labelled at its final day unless the walk
                    // already ended on the same text.
                    string vLast = pTimeUnit.GetUnitStr(vTimeDataList[vTimeDataList.Count - 1].StartDate);
                    if (vLast.CompareTo(vOld) != 0 && !String.IsNullOrEmpty(vLast))
                    {
                        vCustomAxisLabelList.Add(new CustomAxisLabel(vLast, pTimeUnit.GetLastDayInPeriod(vTimeDataList[vTimeDataList.Count - 1].AxisDate)));
                    }

                } else {
                    // When there are few enough periods, each gets a label with its own text at
                    // its axis date.
                    foreach (TimeData vTimeData in vTimeDataList)
                    {
                        vCustomAxisLabelList.Add(new CustomAxisLabel(vTimeData.Value, vTimeData.AxisDate));
                    }
                }
                if (vCustomAxisLabelList.Count > 0)
                    pAxis.CustomLabels.AddRange(vCustomAxisLabelList.ToArray());
            }
            catch (Exception ex)
            {
                // Failures are logged under the given source and not rethrown.
                Log.AddLogMessage(pLogSource, LogInfoType.Error,
                    string.Format("ApplyAxisXCustomLabels failed: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
            }
        }

        protected string GetLogSource()
        {
            if (Workspace != null) return Workspace.Title;
            else return "";
        }
        
        public virtual void InitTimeUnits(bool pRemoveExisting)
        {
            // On later calls, units are reloaded only when the existing ones are removed first.
            bool vInitWithSuppliedTimeUnits = pRemoveExisting;
            if (TimeUnits == null) {
                // On the first call, the collection spans the current full range and is always
                // filled.
                TimeUnits = new TimeUnits(MinDate, MaxDate);
                vInitWithSuppliedTimeUnits = true;
            }
            else
            {
                if (pRemoveExisting)
                    TimeUnits.Clear();
            }
            if (vInitWithSuppliedTimeUnits)
            {
                // A non-empty time unit table in the data set takes precedence over the
                // definitions; the definitions path also needs Workspace for the cutoff rule.
                if (MainDataSet != null && MainDataSet.TimeUnitTable != null && MainDataSet.TimeUnitTable.Rows.Count > 0)
                {
                    TimeUnits.AddTimeUnits(MainDataSet.TimeUnitTable, GetLogSource());
                }
                else
                    TimeUnits.AddTimeUnits(TimeUnitDefinitions, Workspace.CutoffRule, CultureName, FirstDayOfWeek, GetLogSource());
            }
        }

        public static RectangleF CreateRectangle(PointF corner1, PointF corner2)
        {
            // Accepts any two opposite corners: (10,50) and (30,20) give x 10, y 20, width 20 and
            // height 30.
            float x = ((corner1.X < corner2.X) ? corner1.X : corner2.X);
            float y = ((corner1.Y < corner2.Y) ? corner1.Y : corner2.Y);
            float width = Math.Abs(corner1.X - corner2.X);
            float height = Math.Abs(corner1.Y - corner2.Y);
            return new RectangleF(x, y, width, height);
        }

        public static RectangleF CreateRectangle(XYDiagram vXYDiagram, int vCount)
        {
            Axis axisXInfo = vXYDiagram.AxisX;
            Axis axisYInfo = vXYDiagram.AxisY;
            Point p1 = Point.Empty;
            Point p2 = Point.Empty;
            Point p3 = Point.Empty;
            // Only a string X axis with a DateTime Y axis is handled; for any other combination
            // both points stay empty and a zero rectangle at the origin is returned.
            if (axisYInfo.VisualRange.MinValue is DateTime && axisXInfo.VisualRange.MinValue is string)
            {
                string xMinValue = (string)axisXInfo.VisualRange.MinValue;
                string xMaxValue = (string)axisXInfo.VisualRange.MaxValue;
                p1 = vXYDiagram.DiagramToPoint(xMinValue, (DateTime)axisYInfo.VisualRange.MinValue, axisXInfo, axisYInfo).Point;
                p2 = vXYDiagram.DiagramToPoint(xMaxValue, (DateTime)axisYInfo.VisualRange.MaxValue, axisXInfo, axisYInfo).Point;

                // Integer division gives the pixel width of one of vCount categories; vCount must
                // be greater than 1.
                double axisStep = (p2.X - p1.X) / (vCount - 1);
                double minValueStart = Math.Abs(axisXInfo.VisualRange.MinValueInternal);
                double maxValueStart = Math.Abs(axisXInfo.VisualRange.MaxValueInternal);
                // The fractional parts of the internal range bounds say how far the visible range
                // reaches into the first and last category.
                double minValueDecimal = minValueStart - Math.Truncate(minValueStart);
                double maxValueDecimal = maxValueStart - Math.Truncate(maxValueStart);
                // Example: with p1.X at 100, p2.X at 500 and 5 categories, the step is 100. An
                // internal minimum of -0.5 moves p1.X to 100 - 50 - 1 = 49, and a maximum of 4.5
                // moves p2.X to 551.
                p1.X = p1.X - (int)(axisStep * minValueDecimal) - 1;
                p2.X = p2.X + (int)(axisStep * maxValueDecimal) + 1;
            }
            RectangleF r = CreateRectangle(p1, p2);           
            return r;
        }
        #endregion
    }
}
