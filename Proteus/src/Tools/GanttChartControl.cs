/*
 * Renders a Gantt chart whose horizontal bars line up with the rows of a DevExpress grid view,
 * paints a stacked time scale above the plot, and styles each bar, progress bar and marker point
 * from data set settings. Init stores the Gantt table and the filter flag, then hooks the paint
 * and right-click handlers. SetGanttSize must then run with the grid so that the row top, row
 * height and axis rectangle fields are filled; the paint handler draws nothing while
 * gGridRowInfoTop is still -1. SetGanttSize turns grid row bounds into diagram margins and an
 * argument range, and it may drop trailing rows from the shared GanttDataTable. The static
 * DoCustomDrawSeriesPoint chooses, for each series point, among the bar, progress bar, marker and
 * hide helpers by series type and row type, while the date properties keep the value axis in step
 * with the base control's ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.XtraCharts;
using FillMode = DevExpress.XtraCharts.FillMode;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Layout.Drawing;
using DevExpress.XtraGrid.Views.Card.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Data;
using BRAVEBEX.Proteus.Configuration.Data;
using Proteus.Data;
using TimeUnits = Proteus.Data.TimeUnits;

namespace Proteus.Tools {
	/// <summary>
	/// A Gantt chart control whose bars are aligned with the rows of a grid view and which draws a time scale above the chart
	/// </summary>
	public class GanttChartControl : QSChartControl {
        /// <summary>
        /// Serialisierbare Gantt Daten.
        /// </summary>
        private Proteus.Data.GanttDataTable gGanttDataTable;

        /// <summary>
        /// Offset used for the top margin of the chart control
        /// </summary>
        private const int gTopMarginOffset = 6;

        /// <summary>
        /// Offset used for the bottom margin of the chart control
        /// </summary>
        private const int gBottomMarginOffset = 14;

		/// <summary>
		/// Der Bereich in Pixel der für die Achsenbeschriftung reserviert ist. 
		/// </summary>
		private RectangleF gTopXAxisRect;


        /// <summary>
        /// Ist der Filter aktiviert?
        /// </summary>
        private bool gUseGridFilter = true;

		/// <summary>
        /// Der Y-Anfang der Grid-Zeilen.
        /// </summary>
        private int gGridRowInfoTop = -1;
        
        /// <summary>
        /// Die Hoehe einer Grid-Zeile. Alle ist Zeilen haben die gleiche Hoehe.
        /// </summary>
        private int gGridRowInfoHeight = -1;

        /// <summary>
        /// Die maximale Breite eines Balken. In einem Overlapped Chart überlagern sich die Balken allerdings und da
        /// die Breite des Balken in Prozent definiert ist, ist die Breite des ganzen Chart-Bereiches diese Prozents-Angabe zugrunde
        /// gelegt wird. Um den Chart-Bereich korrekt zu bestimmen brauchen wir die maximale Breite des Balkens.
        /// </summary>
        private double gMaxBarWidth = -1;

        #region constructor

        /// <summary>
        /// Nothing is set up here: Init supplies the table, filter flag, time units and event
        /// handlers, and until SetGanttSize runs the row fields and the bar width cache keep their
        /// -1 defaults.
        /// </summary>
        public GanttChartControl() 
        {
        }
        #endregion

        #region private methods

        /// <summary>
        /// Creates the default time units for the Gantt chart
        /// </summary>
        /// <returns></returns>
        private List<TimeUnit> CreateDefaultTimeUnits()
        {
            // Builds the fallback scale used when no definitions are given: three units from
            // coarse to fine, each with a .NET date format string (yyyy for the four-digit year,
            // MMM for the abbreviated month name, dd for the two-digit day) and its DevExpress
            // measure unit.
            List<TimeUnit> result = new List<TimeUnit>();
            result.Add(new TimeUnit("Year", "yyyy", DateTimeMeasureUnit.Year, true));
            result.Add(new TimeUnit("Month", "MMM", DateTimeMeasureUnit.Month, true));
            result.Add(new TimeUnit("Day", "dd", DateTimeMeasureUnit.Day, true));
            return result;
        }
        #endregion

        #region public methods

        /// <summary>
        /// initializes the Gantt chart
        /// </summary>
        /// <param name="pWorkspace"></param>
        /// <param name="pTimeUnitDefinitions"></param>
        /// <param name="pMinDateTime"></param>
        /// <param name="pMaxDateTime"></param>
        /// <param name="pCurrMinDateTime"></param>
        /// <param name="pCurrMaxDateTime"></param>
        /// <param name="pGanttDataTable"></param>
        /// <param name="pUseGridFilter"></param>
        public void Init(Workspace pWorkspace, List<TimeUnit> pTimeUnitDefinitions, DateTime pMinDateTime,
			DateTime pMaxDateTime, DateTime pCurrMinDateTime, DateTime pCurrMaxDateTime, 
			Proteus.Data.GanttDataTable pGanttDataTable, bool pUseGridFilter)
		{
            // The table and filter flag are stored first; SetGanttSize reads and trims
            // gGanttDataTable, and both SetGanttSize and the paint handler read gUseGridFilter.
            gGanttDataTable = pGanttDataTable;
            gUseGridFilter = pUseGridFilter;

            // A null or empty list falls back to year, month and day units, so the base control
            // never receives an empty definition list from here.
            if (pTimeUnitDefinitions == null || pTimeUnitDefinitions.Count == 0)
                pTimeUnitDefinitions = CreateDefaultTimeUnits();

            // The handlers are attached after base.Init; each further call to Init attaches
            // another pair, so the scale would then be painted and the dialog opened once per
            // call.
            base.Init(pWorkspace, pTimeUnitDefinitions, pMinDateTime, pMaxDateTime, pCurrMinDateTime, pCurrMaxDateTime, null, true);
			this.CustomPaint += new CustomPaintEventHandler(GanttChartControl_CustomPaint);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(GanttChartControl_MouseClick);
		}
        #endregion

        /// <summary>
        /// Set the whole range of the time axis
        /// </summary>
        public override DateTime MinDate {
            // Besides the base value, the setter writes the start of the whole range of AxisY,
            // which holds the dates; SideMarginsValue 0 keeps the axis from padding past that
            // date. While Diagram is not an XYDiagram only the base value changes.
            get { return base.MinDate; }
            set { 
                base.MinDate = value;
                if (Diagram as XYDiagram != null)
                {
                    ((XYDiagram)Diagram).AxisY.WholeRange.MinValue = value;
                    ((XYDiagram)Diagram).AxisY.WholeRange.SideMarginsValue = 0;
                }
            }
        }

        /// <summary>
        /// Set the whole range of the time axis
        /// </summary>
        public override DateTime MaxDate {
            // Mirror of MinDate for the end of the whole range, again with no side margin so the
            // axis stops exactly at the date.
            get { return base.MaxDate; }
            set { 
                base.MaxDate = value;
                if (Diagram as XYDiagram != null)
                {
                    ((XYDiagram)Diagram).AxisY.WholeRange.MaxValue = value;
                    ((XYDiagram)Diagram).AxisY.WholeRange.SideMarginsValue = 0;
                }
            }
        }

        /// <summary>
        /// Set the visible range of the time axis
        /// </summary>
        public override DateTime CurrMinDate {
            // Moves the start of both the visible and the whole range to the same date, so after
            // this the axis cannot be scrolled to the left of the current start.
            get { return base.CurrMinDate; }
            set { 
                base.CurrMinDate = value;
                if (Diagram as XYDiagram != null)
                {
                    ((XYDiagram)Diagram).AxisY.VisualRange.MinValue = value;
                    ((XYDiagram)Diagram).AxisY.WholeRange.MinValue = value;
                    ((XYDiagram)Diagram).AxisY.WholeRange.SideMarginsValue = 0;
                }
            }
        }

        /// <summary>
        /// Set the visible range of the time axis
        /// </summary>
        public override DateTime CurrMaxDate {
            // Mirror of CurrMinDate for the end: both the visible and the whole range end at the
            // new date.
            get { return base.CurrMaxDate; }
            set { 
                base.CurrMaxDate = value;
                if (Diagram as XYDiagram != null)
                {
                    ((XYDiagram)Diagram).AxisY.VisualRange.MaxValue = value;
                    ((XYDiagram)Diagram).AxisY.WholeRange.MaxValue = value;
                    ((XYDiagram)Diagram).AxisY.WholeRange.SideMarginsValue = 0;
                }
            }
        }

        /// <summary> 
        /// Opens the time scale data
        /// </summary> 
        /// <param name="sender"></param> 
        /// <param name="e"></param> 
        private void GanttChartControl_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Only a right click opens the time scale dialog, seeded with the current definitions;
            // if the dialog is cancelled nothing changes.
            if (e.Button == System.Windows.Forms.MouseButtons.Right) {
                DialogGanttTimeScale lDialog = new DialogGanttTimeScale(TimeUnitDefinitions);
                if (lDialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
                    // On OK the chosen units become the definitions and are passed, together with
                    // the workspace cutoff rule, culture, first day of week and log source, to
                    // TimeUnits.AddTimeUnits; the band heights follow TimeUnits.Count on the next
                    // paint.
                    TimeUnitDefinitions = lDialog.TimeUnits;
                    TimeUnits.AddTimeUnits(lDialog.TimeUnits, Workspace.CutoffRule, CultureName, FirstDayOfWeek, GetLogSource());
                }
            }
        } //GanttChartControl_MouseClick


        /// <summary>
        /// Draws the time units of the Gantt chart
        /// </summary>
        /// <param name="pGeneralTimeUnit"></param>
        /// <param name="pRect"></param>
        /// <param name="pGraphics"></param>
        /// <param name="pXYDiagram"></param>
        static private void DrawTimeUnit(Proteus.Data.BaseTimeUnit pGeneralTimeUnit, RectangleF pRect, Graphics pGraphics, XYDiagram pXYDiagram) {
            // Draws one band of the time scale inside pRect: a grey box across the pixel span of
            // the visible date range, then a divider line and a label at the start of each group
            // of time entries. Without an XY diagram there is no date-to-pixel mapping, so nothing
            // is drawn.
            if (pXYDiagram == null)
                return;

            Font lFont = new Font("Arial", 10f);

            SolidBrush lSolidBrush = new SolidBrush(Color.LightGray);
            Pen lPen = new Pen(Color.Black, 1.0f);

            // The visible date range is mapped to pixels at argument "0", the first row; only the
            // horizontal extent of lUsedRect is used, while the band's top and height come from
            // pRect.
            DateTime lMinDate = (DateTime)pXYDiagram.AxisY.VisualRange.MinValue;
            DateTime lMaxDate = (DateTime)pXYDiagram.AxisY.VisualRange.MaxValue;
            Point lMinDateToPoint= pXYDiagram.DiagramToPoint("0", lMinDate).Point;
            Point lMaxDateToPoint = pXYDiagram.DiagramToPoint("0", lMaxDate).Point;
            RectangleF lUsedRect = CreateRectangle(lMinDateToPoint, lMaxDateToPoint);

            // For a visible range from 1 to 31 January, Days is 30 and lGesTage becomes 32; every
            // pixel width below is the used width times a day count divided by this total.
            float lGesTage = (lMaxDate - lMinDate).Days + 2; //Muss auf 2 gesetzt werden, ansonsten passen die Zeitachsen nicht

            float lStartX = 0;
            int lStartXInt = 0;

            //Wenn es alle möglichen Zeiten sind !
            if (lGesTage > 0) {
                // GetChanged yields the entries of this unit for the visible range, each with a
                // StartDate, an end Date and a display Value; when it returns none, not even the
                // background is drawn.
                TimeDataList lChanged = pGeneralTimeUnit.GetChanged(lMinDate, lMaxDate);
                if (lChanged.Count > 0) {
                    //Rechtecke für die untere TimeUnit
                    //To avoid artefacts and only high the used rectangular
                    float lX = lUsedRect.X;
                    float lStartXEq = 0;
                    float lY = pRect.Y;
                    // Background and frame are limited to the used span rather than the full width
                    // of pRect.
                    pGraphics.FillRectangle(lSolidBrush, lUsedRect.X, pRect.Y, lUsedRect.Width, pRect.Height);
                    pGraphics.DrawRectangle(lPen, lUsedRect.X, pRect.Y, lUsedRect.Width, pRect.Height);

                    //Min and max dates from pTimeUnit datelist !
                    TimeData lMinLTimeData = lChanged[0];

                    //Text, Linie und Hintergrund für die näusten TimeUnit Wert zeichnen.
                    SizeF lTextsize = pGraphics.MeasureString(lMinLTimeData.Value, lFont);
                    // Source and target unit are both the page unit, so lX1 is simply the measured
                    // width of the first entry's label.
                    float lX1 = DevExpress.XtraPrinting.GraphicsUnitConverter.Convert(lTextsize.Width, pGraphics.PageUnit, pGraphics.PageUnit);
                    // lDoNotDrawBar is how many labels of that width fit across the used span; at
                    // 0, when the label is wider than the whole span, only the background and
                    // frame are drawn.
                    int lDoNotDrawBar = (int)((float)lUsedRect.Width / lX1);
                    int lDrawBarsPerXTimeUnit = 1;

                    if (lDoNotDrawBar > 0) {
                        // When fewer labels fit than there are entries, entries are grouped: the
                        // group size starts at the integer ratio and grows until a group of
                        // first-entry widths exceeds the label width plus one pixel. Example:
                        // width 600, label 30, 60 one-day entries, lGesTage 62: 20 labels fit, so
                        // 3 per group; one entry is 600*1/62≈9.68 px, 3*9.68≈29.0 < 31, so 4 (38.7
                        // px) is used.
                        if (lDoNotDrawBar < lChanged.Count) {
                            lDrawBarsPerXTimeUnit = lChanged.Count / lDoNotDrawBar;
                            float lTageProEntry = (lMinLTimeData.Date - lMinLTimeData.StartDate).Days + 1;
                            float lEntryProTag = (float)lUsedRect.Width * (lTageProEntry / lGesTage);
                            while ((lEntryProTag * lDrawBarsPerXTimeUnit) < (lTextsize.Width + 1))
                                lDrawBarsPerXTimeUnit++;
                        }

                        // lIntervallIndex counts the days visited since the last drawn group,
                        // lLastIntervalDate holds the start of the pending group
                        // (DateTime.MaxValue meaning none) and lLastValue its label, so each group
                        // is labelled with the value of its first entry.
                        int lIntervallIndex = 1;
                        DateTime lLastIntervalDate = DateTime.MaxValue;
                        DateTime lCurrentDate = new DateTime();
                        string lLastValue = "";
                        foreach (TimeData lTimeData in lChanged) {
                            // The counter moves once per day of an entry, not once per entry, and
                            // drawing a group breaks out to the next entry; with one-day entries
                            // one counter step equals one entry.
                            for (DateTime lDate = lTimeData.StartDate; lDate <= lTimeData.Date; lDate = lDate.AddDays(1)) {
                                //Wir setzen immer aktuell daturm.
                                lCurrentDate = lTimeData.Date;

                                //Wenn wir nicht intervallweis zeichnen brauchen wir hier nur eine Schleife.
                                if (lDrawBarsPerXTimeUnit == 1) {
                                    // With no grouping every entry is drawn on its first day; its
                                    // start is clamped to the visible minimum so an entry that
                                    // began earlier starts at the left edge.
                                    lLastIntervalDate = lTimeData.StartDate >= lMinDate ? lTimeData.StartDate : lMinDate;
                                    lLastValue = lTimeData.Value;
                                }

                                //Wenn Intervallindex verändert wird müssen wir die letzt gültige Zeit zeichnen.
                                if ((lIntervallIndex % lDrawBarsPerXTimeUnit) == 0) {
                                    // A group is drawn when the counter reaches a multiple of the
                                    // group size, which with size 1 is every entry's first day.
                                    // When no start was recorded for the group, the current
                                    // entry's clamped start and value are used instead.
                                    if (lLastIntervalDate == DateTime.MaxValue) {
                                        lLastIntervalDate = lTimeData.StartDate >= lMinDate ? lTimeData.StartDate : lMinDate;
                                        lLastValue = lTimeData.Value;
                                    }

                                    //Letzt gültige Zeit zeichnen
                                    float lTage = (lCurrentDate - lLastIntervalDate).Days + 1;
                                    // lTage is the inclusive day count from the group start to the
                                    // current entry's end date, e.g. 1 to 3 March gives 3. Pixel
                                    // widths are rounded one by one and the running integer
                                    // position is corrected against the rounded float position, so
                                    // errors do not pile up. Example: width 600, lGesTage 62,
                                    // one-day groups: each width rounds 9.68 to 10; after three,
                                    // lStartXInt is 30 but lStartX2 = round(600*3/62) = 29, so
                                    // this width becomes 9 and the position 29.
                                    lStartX += lTage;
                                    int lWidth = (int)System.Math.Round((float)lUsedRect.Width * (lTage / lGesTage));
                                    lStartXInt += lWidth;
                                    int lStartX2 = (int)System.Math.Round((float)lUsedRect.Width * (lStartX / lGesTage));
                                    if (lStartX2 != lStartXInt)
                                    {
                                        int lDiff = lStartX2 - lStartXInt;
                                        lWidth = lWidth + lDiff;
                                        lStartXInt += lDiff;
                                    }

                                    //Linie und Text zeichnen.
                                    Axis2D lAxisX = pXYDiagram.AxisX;
                                    // The divider is placed at the pixel of the group's start date
                                    // rather than at the accumulated width; lWidth only decides
                                    // whether the label fits.
                                    Point lDiagramToPoint = pXYDiagram.DiagramToPoint("0", lLastIntervalDate).Point;
                                    pGraphics.DrawLine(lPen, new PointF(lDiagramToPoint.X, lY), new PointF(lDiagramToPoint.X, lY + pRect.Height));

                                    SizeF lTextsize1 = pGraphics.MeasureString(lLastValue, lFont);
                                    // A label is drawn only when it is narrower than its group's
                                    // pixel width, so crowded groups show just their divider line.
                                    if (lTextsize1.Width < lWidth)
                                        pGraphics.DrawString(lLastValue, lFont, Brushes.Black, lDiagramToPoint.X, lY);

                                    lX += lStartXEq;
                                    lStartXEq = lWidth;

                                    // Reset so the next entry opens a fresh group; break leaves
                                    // the remaining days of the current entry unvisited.
                                    lLastIntervalDate = DateTime.MaxValue;
                                    lIntervallIndex = 1;
                                    break;
                                }
                                else if ((lIntervallIndex % lDrawBarsPerXTimeUnit) == 1) {
                                    lLastIntervalDate = lTimeData.StartDate >= lMinDate ? lTimeData.StartDate : lMinDate;
                                    lLastValue = lTimeData.Value;
                                }
                                lIntervallIndex++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the time units
        /// </summary>
        /// <param name="e">details about the custom paint event args for the Ganttchart</param>
        /// <param name="vUnitHeight">Height of the units</param>
        /// <param name="vYStartMargin"></param>
        /// <param name="vRect"></param>
        /// <param name="pXYDiagram"></param>
        /// <param name="pTimeUnits"></param>
        static public void DoCustomPaint(CustomPaintEventArgs e, float vUnitHeight, float vYStartMargin, RectangleF vRect, XYDiagram pXYDiagram, Proteus.Data.TimeUnits pTimeUnits)
        {
			int lTimeUnitCount = 0;

			// Stacks one band per time unit, in TimeUnits order, from vYStartMargin downward, each
			// vUnitHeight high and as wide as vRect. Example: start 2, height 26 and three units
			// give bands at y 2, 28 and 54. A rectangle 2 pixels wide or less, such as an unset
			// default, draws nothing.
			if (vRect.Width > 2) {
				while (lTimeUnitCount < pTimeUnits.Count) {
					Proteus.Data.BaseTimeUnit lGeneralTimeUnit = pTimeUnits[lTimeUnitCount];
					RectangleF lPRect = new RectangleF(vRect.X, vYStartMargin + (lTimeUnitCount * vUnitHeight), vRect.Width, vUnitHeight);
					DrawTimeUnit(lGeneralTimeUnit, lPRect, e.Graphics, pXYDiagram);
					lTimeUnitCount++;
				}
			}
		}


        /// <summary>
        /// Draws the time units
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">details about the custom paint event args for the Ganttchart</param>
        private void GanttChartControl_CustomPaint(object sender, CustomPaintEventArgs e)
        {
			// Nothing is drawn until SetGanttSize has set gGridRowInfoTop from the grid; until
			// then it is -1.
			ChartControl lChartControl = (ChartControl)sender;
            if (gGridRowInfoTop != -1)
            {
                try
                {
                    // The scale fills the space above the first grid row: its top minus the 6
                    // pixel offset, plus a row height and 4 pixels when the filter row is in use,
                    // split evenly among the time units. Both operands are int, so the division
                    // truncates: with top 60, the filter on, row height 20 and three units, (54 +
                    // 24) / 3 = 26 pixels per band.
                    int lDiff = gGridRowInfoTop - gTopMarginOffset;
                    if (gUseGridFilter)
                        lDiff = lDiff + gGridRowInfoHeight + 4;
                    float lYStartMargin = lDiff / TimeUnits.Count;
					// The band height goes in as vUnitHeight and 2 as the start offset from the
					// top; any exception while drawing is caught and ignored, so a failed paint
					// leaves out the scale without stopping the chart.
					DoCustomPaint(e, lYStartMargin, 2, gTopXAxisRect, XYDiagram, TimeUnits);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Find the last visible row in the grid view. If a row is expanded this is been searched recursively, because the chart should reflect the positions of the expanded rows also
        /// </summary>
        /// <param name="pGridView">The structure contains a complete information about bounds, visual states for each element of a GridView.</param>
        /// <param name="pLastRowHandle">The index of the last row.</param>
        /// <param name="pUseGridFilter">flag to indicate GridFilter has been enabled or not</param>
        /// <returns>a GridRowInfo describing the row information /// </returns>
        private GridRowInfo FindLastGridViewInfo(GridView pGridView, int pLastRowHandle, bool pUseGridFilter)
        {
            // determine the last visible row
            GridViewInfo lGridViewInfo = pGridView.GetViewInfo() as GridViewInfo;
            GridRowInfo lGridRowInfo = lGridViewInfo.GetGridRowInfo(pLastRowHandle);

            // lLastVisibleRow counts rows whose state is Visible, plus one for the filter row when
            // requested, and the count then indexes RowsInfo. Example: five visible rows with the
            // filter give 6, so RowsInfo[5] is returned; with a count below 2, RowsInfo[0] is
            // used.
            int lLastVisibleRow = 0;
            if (pGridView.RowCount > 0)
            {
                int lLastRowHandle = int.MinValue;

                int lRows = pGridView.RowCount;

                if (pUseGridFilter)
                    lLastVisibleRow++;

                // Visible indexes are turned into row handles before the visibility check, because
                // IsRowVisible takes a handle.
                for (int lDetailView = 0; lDetailView < lRows; lDetailView++)
                {
                    lLastRowHandle = pGridView.GetVisibleRowHandle(lDetailView);
                    if (pGridView.IsRowVisible(lLastRowHandle) == RowVisibleState.Visible)
                        lLastVisibleRow++;
                }
            }

            if (lLastVisibleRow >= 2)
                lGridRowInfo = lGridViewInfo.RowsInfo[lLastVisibleRow - 1];
            else
                lGridRowInfo = lGridViewInfo.RowsInfo[0];

            // test for subviews
            for (int lDetailView = 0; lDetailView < pGridView.GetRelationCount(pLastRowHandle); lDetailView++)
            {
                // Detail views opened under pLastRowHandle are searched for their own last visible
                // row, and a hit replaces the result; the recursion passes false so no filter row
                // is counted inside detail views.
                GridView lDetailGridView = (GridView)pGridView.GetDetailView(pLastRowHandle, lDetailView);
                // Only a non-null, visible detail view with rows is searched; each visible row
                // triggers a recursive call, so the last visible row of the detail view decides
                // the result.
                if ((lDetailGridView != null) && lDetailGridView.IsVisible && (lDetailGridView.RowCount > 0))
                {
                    int lLastRowHandle = int.MinValue;

                    int lRows = lDetailGridView.RowCount;
                    for (int lVisibleIndex = 0; lVisibleIndex < lRows; lVisibleIndex++)
                    {
                        lLastRowHandle = lDetailGridView.GetVisibleRowHandle(lVisibleIndex);
                        if (lDetailGridView.IsRowVisible(lLastRowHandle) == RowVisibleState.Visible)
                        {
                            lGridRowInfo = FindLastGridViewInfo(lDetailGridView, lLastRowHandle, false);
                        }
                    }
                }
            }
            return lGridRowInfo;
        }

        /// <summary>
        /// Returns the maximum bar width of all bars.
        /// </summary>
        public double MaxBarWidth
        {
            get
            {
                // The widest BarWidth among OverlappedGanttSeriesView series is found once and
                // cached in gMaxBarWidth, with -1 marking the cache as empty; other view kinds are
                // ignored. With no such series the scan repeats on each read and -1 is returned.
                // Example: series with 0.4 and 0.6 give 0.6. Nothing in this class clears a cached
                // value.
                if (gMaxBarWidth == -1)
                {
                    foreach (Series lSeries in Series)
                    {
                        if (lSeries.View is OverlappedGanttSeriesView)
                        {
                            if (gMaxBarWidth < ((OverlappedGanttSeriesView)lSeries.View).BarWidth)
                                gMaxBarWidth = ((OverlappedGanttSeriesView)lSeries.View).BarWidth;
                        }
                    }
                }
                return gMaxBarWidth;
            }
            
        }

        /// <summary>
        /// Sets the Gantt chart size.
        /// 
        /// The size depends on the size of the grid view as every each rows has to be represented in the same location of the chart
        /// </summary>
        /// <param name="pGridView">grid view also used for setting the Gantt chart size</param>
        /// <param name="pFirstRowHandle">the first row</param>
        /// <param name="pLastRowHandle">The last row</param>
        /// <param name="pGanttHeight">Specified height of the Gantt chart, the minium height is generally 2 grid rows + 12</param>
        /// <param name="pNumberOfLines">number of lines to be displayed in the Gantt chart</param>
        /// <param name="pDefaultgGanttGridRowHeight"></param>
        /// <param name="pTopXAxisRect"></param>
        /// <returns></returns>
        public bool SetGanttSize(GridView pGridView, int pFirstRowHandle, int pLastRowHandle, int pGanttHeight, int pNumberOfLines, int pDefaultgGanttGridRowHeight, ref RectangleF pTopXAxisRect)
		{
            // An empty Gantt table means there are no rows to align, so false is returned and
            // margins, row fields and the axis rectangle stay as they were.
            if (gGanttDataTable.Rows.Count <= 0)
                return false;


            // A first row handle of 32767 returns false without any change; every other value
            // continues with the grid layout.
            if (pFirstRowHandle != 32767)
			{
                GridViewInfo lGridViewInfo = pGridView.GetViewInfo() as GridViewInfo;

                // When there is no first row info the method still returns true but changes
                // nothing.
                if (lGridViewInfo.RowsInfo[0] != null)
				{
					// determine the first visible row
					gGridRowInfoTop = lGridViewInfo.RowsInfo[0].DataBounds.Top;
					// The paint handler reads these two fields: the first row's data top places
					// the time scale, and the first row's full height is added for the filter row.
					gGridRowInfoHeight = lGridViewInfo.RowsInfo[0].Bounds.Height;

					// determine the last visible row
                    GridRowInfo lLastGridRowInfo = FindLastGridViewInfo(pGridView, pLastRowHandle, gUseGridFilter);

                    // A null last row aborts with false, even though gGridRowInfoTop and
                    // gGridRowInfoHeight have already been updated at this point.
                    if (lLastGridRowInfo == null)
                        return false;

                    // Grid height spans from the first row's top to the last row's bottom.
                    // Example: first row at y 40, last at y 140 with height 20 gives 120; a result
                    // of 0 falls back to the caller's default row height.
                    int lGridHeight = lLastGridRowInfo.Bounds.Y - lGridViewInfo.RowsInfo[0].Bounds.Y + lLastGridRowInfo.Bounds.Height;

					if (lGridHeight == 0)
						lGridHeight = pDefaultgGanttGridRowHeight;

                    RectangleF lXAxisRect;
                    int lBarHeight = lLastGridRowInfo.Bounds.Height;
                    // The top margin lines the plot area up with the first grid row: row top minus
                    // 6, plus a row height and 4 pixels with the filter row. The bottom margin is
                    // what remains of the control height after grid height, top margin and the 14
                    // pixel offset. Example: control 400 high, row top 60, filter on, rows 20
                    // high, grid 120: top 54+24 = 78, bottom 400-120-78-14 = 188.
                    int lTopMargin = gGridRowInfoTop - gTopMarginOffset;
                    if (gUseGridFilter)
                        lTopMargin = lTopMargin + lBarHeight + 4; //Filter + -
                    int lBottomMargin = Bounds.Height - lGridHeight - lTopMargin - gBottomMarginOffset;

					//Wenn der OptionsView.ShowAutoFilterRow aktiv ist
					if (pGridView.OptionsView.ShowAutoFilterRow)
					{
						// The auto filter row adds one more row above the data, so the plot moves
						// down by a row and the bottom margin shrinks by the same amount.
						lTopMargin += lBarHeight;
						lBottomMargin -= lBarHeight;
					}

                    // A negative bottom margin at this point falls back to the diagram's current
                    // bottom margin.
                    if (lBottomMargin < 0)
                        lBottomMargin = (int)XYDiagram.Margins.Bottom;

                    // A new item row at the bottom that is also the given last row handle adds one
                    // row height to the bottom margin.
                    if (pGridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Bottom
                        && pGridView.IsNewItemRow(pLastRowHandle))
                        lBottomMargin += lBarHeight;

                    // A new item row at the top pushes the plot down by a row plus 5 pixels and
                    // takes one row height from the bottom margin.
                    if (pGridView.OptionsView.NewItemRowPosition == NewItemRowPosition.Top)
                    {
                        lTopMargin += lBarHeight + 5; //EmptyZeile + -
                        lBottomMargin -= lBarHeight;
                    }

                    XYDiagram.Margins.Top = lTopMargin;
                    // The top margin is final here; the bottom margin is still corrected, and a
                    // negative value first gets one row height added.
                    if (lBottomMargin < 0 )
                        lBottomMargin += lBarHeight;

                    // While less than one row height of bottom margin remains, the last row is
                    // removed from the Gantt table, the margin grows by a row height and
                    // RefreshData rebinds the chart. The table is the object passed to Init, so
                    // the caller's data shrinks too. Example: bottom 5 with rows 20 high removes
                    // one row and leaves 25.
                    while (lBottomMargin < lBarHeight)
                    {
                        gGanttDataTable.Rows.RemoveAt(gGanttDataTable.Rows.Count - 1);
                        lBottomMargin += lBarHeight;
                        RefreshData();
                    }

                    // Zero is the lowest bottom margin written to the diagram.
                    if(lBottomMargin < 0)
                        lBottomMargin = 0;

                    XYDiagram.Margins.Bottom = lBottomMargin;


					// AxisX holds the row arguments ("0" up to the last row index as strings) and
					// AxisY the dates. At the end the AxisX range runs from half a bar width
					// before row 0 to half a bar width after the last row, e.g. 10 rows with bars
					// 0.6 wide give -0.3 to 9.3, so each outer bar's full width lies inside the
					// range.
					Axis2D lAxisX = XYDiagram.AxisX;
					Axis2D lAxisY = XYDiagram.AxisY;

					Point lMinDateToPoint = Point.Empty;
					Point lMaxDateToPoint = Point.Empty;
					try
					{
						// The axis rectangle spans, in pixels, from the visible start date at the
						// first row to the visible end date at the last row; if the diagram cannot
						// map these points the method returns false, with the margins already set.
						lMinDateToPoint = XYDiagram.DiagramToPoint("0", (DateTime)lAxisY.VisualRange.MinValue).Point;
						lMaxDateToPoint = XYDiagram.DiagramToPoint((gGanttDataTable.Rows.Count - 1).ToString(), (DateTime)lAxisY.VisualRange.MaxValue).Point;
					}
					catch(Exception)
					{
						return false;
					}

                    lXAxisRect = CreateRectangle(lMinDateToPoint, lMaxDateToPoint);
                    // Only a rectangle wider than 20 pixels is taken and handed back through
                    // pTopXAxisRect; otherwise the rectangle the caller passes in is used, so a
                    // caller can carry the last wide rectangle across calls.
                    if (lXAxisRect.Width > 20)
                    {
                        gTopXAxisRect = lXAxisRect;
                        pTopXAxisRect = lXAxisRect;
                    }
                    else
                    {
                        gTopXAxisRect = pTopXAxisRect;
                    }

                    //Die untere und obere Grenze setzen !
                    XYDiagram.AxisX.Range.SetInternalMinMaxValues(MaxBarWidth * -0.5, gGanttDataTable.Rows.Count - 1 + (MaxBarWidth * 0.5));
                    //An diese Grenze werden dann Margins addiert.
				}
                // True means the layout step ran; false covers an empty table, the 32767 handle, a
                // missing last row or a failed point mapping.
                return true;
			}
            return false;
		}


        /// <summary>
        /// Add all TimeUnits to TimeUnits
        /// </summary>
        /// <param name="pRemoveExisting">removes the existing the time units if already existing</param>
        public override void InitTimeUnits(bool pRemoveExisting) {

            if (TimeUnitDefinitions == null || TimeUnitDefinitions.Count == 0)
                CreateDefaultTimeUnits();
            
            // The base class builds the time units from the definitions; pRemoveExisting is passed
            // through unchanged.
            base.InitTimeUnits(pRemoveExisting);

            // Afterwards the current TimeUnit is replaced by a month unit over the visible range
            // CurrMinDate to CurrMaxDate, built with the control's culture and first day of week.
            TimeUnit = TimeUnits.CreateTimeUnit(CurrMinDate, CurrMaxDate, "Month", DateTimeMeasureUnit.Month, "", false, "", CultureName, FirstDayOfWeek, false);
        }

        public static void ApplyAxisXCustomLabels(Axis2D pAxis, List<TimeData> vTimeData, int pIntervallFactor, string pLogSource) {
            // A null list returns at once, and an empty list keeps the labels already on the axis.
            if (vTimeData == null)
                return;

            try {
                if (vTimeData.Count > 0) {
                    // Existing custom labels are replaced by one label per entry, placed at its
                    // StartDate and given empty text.
                    pAxis.CustomLabels.Clear();
                    List<CustomAxisLabel> lLabels = new List<CustomAxisLabel>();

                    foreach (TimeData lData in vTimeData) {
                        lLabels.Add(new CustomAxisLabel("", lData.StartDate));
                    }

                    pAxis.CustomLabels.AddRange(lLabels.ToArray());
                }
            }
            catch (Exception ex) {
                // Errors are logged to pLogSource as ERROR and not rethrown; labels that were
                // already cleared stay cleared.
                BRAVEBEX.QA.Log.AddLogMessage(pLogSource, BRAVEBEX.QA.LogInfoType.ERROR, string.Format("ApplyAxisXCustomLabels failed: {0}", GeneralUtil.GetCustomExceptionMessage(ex)));
            } //try-catch
        } //End of the method ApplyAxisXCustomLabels

        /// <summary>
        /// Sets the drawing options of the custom Gantt bars.
        /// </summary>
        /// <param name="pDataSet">details on the data source of the Gantt bar </param>
        /// <param name="pe">event arguments for the custom drawing of the series point.</param>
        /// <param name="pSeriesView">a view of a series, which allows to work with extended set of views based on the OverlappedGanttChart </param>
        /// <param name="pIndex">the index of the custom drawing event</param>
        /// <param name="pGanttDataRow"></param>
        /// <param name="pMinDate"></param>
        /// <param name="pMaxDate"></param>
        /// <param name="pWidth"></param>
        /// <param name="pLogSource"></param>
        private static void SetCustomDrawBarProperties(ProteusDataSet pDataSet, DevExpress.XtraCharts.CustomDrawSeriesPointEventArgs pe, 
            OverlappedGanttSeriesView pSeriesView, int pIndex, GanttDataRow pGanttDataRow, DateTime pMinDate, DateTime pMaxDate, int pWidth, string pLogSource) {
            try {
                // Styles a normal bar point from the data set's Bar* settings, each passed through
                // the row's GetFormattedString before parsing; an empty setting leaves the
                // matching draw option as it came in.
                GanttDrawOptions drawOptions = (GanttDrawOptions)pe.SeriesDrawOptions;

                //Die Zeit berechnen
                TimeSpan lAllDates = pMaxDate - pMinDate;

                //Labelschrift wird hier bereitgestellt
                string lFontName = "Arial";
                // The label font comes from the ProgBarLabel* settings, with Arial, 7 point and
                // Regular as defaults; the style name is parsed case-insensitively into FontStyle.
                float lFontSize = 7;
                string lFontStyle = "Regular";
                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelFontName))
                    lFontName = pDataSet.ProgBarLabelFontName;

                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelFontSize))
                    lFontSize = float.Parse(pDataSet.ProgBarLabelFontSize);

                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelFontStyle))
                    lFontStyle = pDataSet.ProgBarLabelFontStyle;

                Font lFont = new Font(lFontName, lFontSize, (FontStyle)Enum.Parse(typeof(FontStyle), lFontStyle, true), GraphicsUnit.Point);
                Graphics g = Graphics.FromHwnd(IntPtr.Zero);

                #region Fill DataBar
                // The fill mode name is parsed case-insensitively; an unknown name throws into the
                // catch below, which logs it, and the remaining settings are then not applied.
                if (!string.IsNullOrEmpty(pDataSet.BarFillMode)) {
                    (drawOptions.FillStyle).FillMode = (DevExpress.XtraCharts.FillMode)Enum.Parse(typeof(DevExpress.XtraCharts.FillMode), pGanttDataRow.GetFormattedString(pDataSet.BarFillMode), true);
                }

                if (!string.IsNullOrEmpty(pDataSet.BarColor)) {
                    drawOptions.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.BarColor));
                }

                // The second colour is only applied for Gradient and Hatch fills, whose options
                // types carry Color2; the fill mode tested is the one just set or, if none was
                // set, the incoming one.
                if (!string.IsNullOrEmpty(pDataSet.BarColor2) && drawOptions.FillStyle.FillMode == FillMode.Gradient) {
                    ((FillOptionsColor2Base)drawOptions.FillStyle.Options).Color2 = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.BarColor2));
                }

                if (!string.IsNullOrEmpty(pDataSet.BarColor2) && drawOptions.FillStyle.FillMode == FillMode.Hatch) {
                    ((HatchFillOptions)drawOptions.FillStyle.Options).Color2 = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.BarColor2));
                }
                #endregion

                #region Border

                if (!string.IsNullOrEmpty(pDataSet.BarBorderColor)) {
                    drawOptions.Border.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.BarBorderColor));
                }

                // A width of 0 or less hides the border and leaves the thickness unchanged; a
                // non-numeric width makes int.Parse throw into the catch.
                if (!string.IsNullOrEmpty(pDataSet.BarBorderWidth)) {
                    int lBorderWidth = int.Parse(pGanttDataRow.GetFormattedString(pDataSet.BarBorderWidth));
                    if (lBorderWidth > 0)
                        drawOptions.Border.Thickness = lBorderWidth;
                    drawOptions.Border.Visibility = lBorderWidth > 0 ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                }
                #endregion

                #region Shadow
                // Shadow size is converted with default argument 0; only a positive size shows the
                // shadow, otherwise its colour is made transparent.
                int lShadowSize = 0;
                if (!string.IsNullOrEmpty(pDataSet.BarShadowSize))
                    lShadowSize = GeneralUtil.SafeConvertToInt(pGanttDataRow.GetFormattedString(pDataSet.BarShadowSize), 0);

                if (lShadowSize > 0) {
                    drawOptions.Shadow.Size = lShadowSize;
                    drawOptions.Shadow.Visible = true;

                    if (!string.IsNullOrEmpty(pDataSet.BarShadowColor)) {
                        drawOptions.Shadow.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.BarShadowColor));
                    }
                }
                else {
                    drawOptions.Shadow.Color = Color.Transparent;
                }
                #endregion

                #region Gradient
                // BarGradientMode is read without row formatting and is parsed as a
                // RectangleGradientMode for rectangle gradient fills or as a HatchStyle for hatch
                // fills; other fill options ignore it.
                if (!string.IsNullOrEmpty(pDataSet.BarGradientMode) && drawOptions.FillStyle.Options is RectangleGradientFillOptions) {
                    ((RectangleGradientFillOptions)drawOptions.FillStyle.Options).GradientMode = (RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), pDataSet.BarGradientMode, true);
                }

                if (!string.IsNullOrEmpty(pDataSet.BarGradientMode) && drawOptions.FillStyle.Options is HatchFillOptions) {
                    ((HatchFillOptions)drawOptions.FillStyle.Options).HatchStyle = (HatchStyle)Enum.Parse(typeof(HatchStyle), pDataSet.BarGradientMode, true);
                }
                #endregion

                #region Label
                // The left label gets an arrow prefix when the row is selected and the right label
                // a leading space; either is cleared when its setting is empty.
                if (!string.IsNullOrEmpty(pDataSet.BarLabelTextLeftOfBar)) {
                    pe.Series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    pe.LabelText = (pGanttDataRow.Selected ? "-> " : "") + pGanttDataRow.GetFormattedString(pDataSet.BarLabelTextLeftOfBar);
                }
                else
                    pe.LabelText = "";


                if (!string.IsNullOrEmpty(pDataSet.BarLabelTextRightOfBar)) {
                    pe.Series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    pe.SecondLabelText = " " + pGanttDataRow.GetFormattedString(pDataSet.BarLabelTextRightOfBar);
                }
                else
                    pe.SecondLabelText = "";

                // Rows other than Normal never get labels, whatever the settings say.
                if (pGanttDataRow.GanttDataType != GanttDataType.Normal) {
                    pe.LabelText = "";
                    pe.SecondLabelText = "";
                }

                #endregion
            }
            catch (Exception ex) {
                // Exceptions are logged with the method name and message only; settings applied
                // before the failure stay on the draw options.
                BRAVEBEX.QA.Log.AddLogMessage(pLogSource, BRAVEBEX.QA.LogInfoType.ERROR, "Error in GridCanttControl.SetCustomDrawBarProperties:" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the drawing options of the progressbar.
        /// </summary>
        /// <param name="pDataSet">details on the data source of the Gantt bar </param>
        /// <param name="pe">event arguments for the custom drawing of the series point.</param>
        /// <param name="pSeriesView">a view of a series, which allows to work with extended set of views based on the OverlappedGanttChart </param>
        /// <param name="pIndex">the index of the custom drawing event</param>
        /// <param name="pGanttDataRow"></param>
        /// <param name="pMinDate"></param>
        /// <param name="pMaxDate"></param>
        /// <param name="pWidth"></param>
        /// <param name="pLogSource"></param>
        private static void SetCustomDrawProgBarProperties(ProteusDataSet pDataSet, CustomDrawSeriesPointEventArgs pe, 
            OverlappedGanttSeriesView pSeriesView, int pIndex, GanttDataRow pGanttDataRow, DateTime pMinDate, DateTime pMaxDate, int pWidth, string pLogSource) {
            try {
                // Styles the progress bar point from the ProgBar* settings in the same way as the
                // normal bar, except that fill mode and colour are parsed without an empty check
                // and the right label depends on the room left before the range end.
                GanttDrawOptions drawOptions = (GanttDrawOptions)pe.SeriesDrawOptions;

                //Die Zeit berechnen
                TimeSpan lAllDates = pMaxDate - pMinDate;

                //Labelschrift wird hier bereitgestellt
                string lFontName = "Arial";
                float lFontSize = 7;
                string lFontStyle = "Regular";
                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelFontName))
                    lFontName = pDataSet.ProgBarLabelFontName;

                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelFontSize))
                    lFontSize = float.Parse(pDataSet.ProgBarLabelFontSize);

                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelFontStyle))
                    lFontStyle = pDataSet.ProgBarLabelFontStyle;

                Font lFont = new Font(lFontName, lFontSize, (FontStyle)Enum.Parse(typeof(FontStyle), lFontStyle, true), GraphicsUnit.Point);
                Graphics g = Graphics.FromHwnd(IntPtr.Zero);

                #region Fill DataBar
                (drawOptions.FillStyle).FillMode = (DevExpress.XtraCharts.FillMode)Enum.Parse(typeof(DevExpress.XtraCharts.FillMode), pGanttDataRow.GetFormattedString(pDataSet.ProgBarFillMode), true);
                drawOptions.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.ProgBarColor));
                if (!string.IsNullOrEmpty(pDataSet.ProgBarColor2) && drawOptions.FillStyle.FillMode == FillMode.Gradient) {
                    ((FillOptionsColor2Base)drawOptions.FillStyle.Options).Color2 = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.ProgBarColor2));
                }

                if (!string.IsNullOrEmpty(pDataSet.ProgBarColor2) && drawOptions.FillStyle.FillMode == FillMode.Hatch) {
                    ((HatchFillOptions)drawOptions.FillStyle.Options).Color2 = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.ProgBarColor2));
                }
                #endregion

                #region Border

                if (!string.IsNullOrEmpty(pDataSet.ProgBarBorderColor)) {
                    drawOptions.Border.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.ProgBarBorderColor));
                }

                if (!string.IsNullOrEmpty(pDataSet.ProgBarBorderWidth)) {
                    int lBorderWidth = int.Parse(pGanttDataRow.GetFormattedString(pDataSet.ProgBarBorderWidth));
                    if (lBorderWidth > 0)
                        drawOptions.Border.Thickness = lBorderWidth;
                    drawOptions.Border.Visibility = lBorderWidth > 0 ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
                }
                #endregion

                #region Shadow

                if (!string.IsNullOrEmpty(pDataSet.ProgBarShadowColor)) {
                    drawOptions.Shadow.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pDataSet.ProgBarShadowColor));
                }

                if (!string.IsNullOrEmpty(pDataSet.ProgBarShadowSize)) {
                    if (pDataSet.BarShadowSize == "0")
                        drawOptions.Shadow.Visible = false;
                    else
                        drawOptions.Shadow.Size = int.Parse(pGanttDataRow.GetFormattedString(pDataSet.ProgBarShadowSize));
                }
                #endregion

                #region Gradient
                if (!string.IsNullOrEmpty(pDataSet.ProgBarGradientMode) && drawOptions.FillStyle.Options is RectangleGradientFillOptions) {
                    ((RectangleGradientFillOptions)drawOptions.FillStyle.Options).GradientMode = (RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), pDataSet.ProgBarGradientMode, true);
                }

                if (!string.IsNullOrEmpty(pDataSet.ProgBarGradientMode) && drawOptions.FillStyle.Options is HatchFillOptions) {
                    ((HatchFillOptions)drawOptions.FillStyle.Options).HatchStyle = (HatchStyle)Enum.Parse(typeof(HatchStyle), pDataSet.ProgBarGradientMode, true);
                }
                #endregion

                #region Label
                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelTextLeftOfBar)) {
                    pe.Series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;
                    pe.LabelText = pGanttDataRow.GetFormattedString(pDataSet.ProgBarLabelTextLeftOfBar);
                }
                else
                    pe.LabelText = "";


                if (!string.IsNullOrEmpty(pDataSet.ProgBarLabelTextRightOfBar)) {
                    // The unformatted right label template is measured and its pixel width turned
                    // into days of the visible range: width / pWidth * total days, truncated.
                    // Example: a 50 pixel label, pWidth 500 and a 100 day range give 10 days; if
                    // the row's Finish plus 10 days lies past pMaxDate the right label is left
                    // empty.
                    SizeF lTextSize = g.MeasureString(pDataSet.ProgBarLabelTextRightOfBar, lFont);
                    int lTestGrößeProPixel = (int)((float)lTextSize.Width / pWidth * lAllDates.Days);
                    pe.Series.LabelsVisibility = DevExpress.Utils.DefaultBoolean.True;

                    if (pMaxDate < (pGanttDataRow.Finish + new TimeSpan(lTestGrößeProPixel, 0, 0, 0))) {
                        pe.SecondLabelText = "";
                    }
                    else
                        pe.SecondLabelText = " " + pGanttDataRow.GetFormattedString(pDataSet.ProgBarLabelTextRightOfBar);
                }
                else
                    pe.SecondLabelText = "";

                if (pGanttDataRow.GanttDataType != GanttDataType.Normal) {
                    pe.LabelText = "";
                    pe.SecondLabelText = "";
                }
                #endregion

            }
            catch (Exception ex) {
                BRAVEBEX.QA.Log.AddLogMessage(pLogSource, BRAVEBEX.QA.LogInfoType.ERROR, "Error in GridCanttControl.SetCustomDrawProgBarProperties:" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the drawing options of a Gantt marker.
        /// </summary>
        /// <param name="pe"></param>
        /// <param name="pSeriesView"></param>
        /// <param name="pIndex"></param>
        /// <param name="pGanttMarker"></param>
        /// <param name="pGanttDataRow"></param>
        /// <param name="pLogSource"></param>
        private static void SetCustomDrawGanttMarkerProperties(CustomDrawSeriesPointEventArgs pe, 
            OverlappedGanttSeriesView pSeriesView, int pIndex, GanttMarker pGanttMarker, GanttDataRow pGanttDataRow, string pLogSource) {
            try {
                // Styles a marker point from a GanttMarker's settings, each passed through the
                // row's GetFormattedString before parsing.
                GanttDrawOptions drawOptions = (GanttDrawOptions)pe.SeriesDrawOptions;

                #region Fill DataBar
                if (!string.IsNullOrEmpty(pGanttMarker.FillMode)) {
                    (drawOptions.FillStyle).FillMode = (DevExpress.XtraCharts.FillMode)Enum.Parse(typeof(DevExpress.XtraCharts.FillMode), pGanttDataRow.GetFormattedString(pGanttMarker.FillMode), true);
                }

                // The colour is resolved even when its setting is empty but only applied when the
                // setting is given; it also serves as Color2 when no Color2 is set, which gives a
                // single-coloured gradient or hatch.
                Color lColor = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pGanttMarker.Color));
                if (!string.IsNullOrEmpty(pGanttMarker.Color))
                    drawOptions.Color = lColor;

                Color lColor2;
                if (!string.IsNullOrEmpty(pGanttMarker.Color2))
                    lColor2 = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pGanttMarker.Color2));
                else
                    lColor2 = lColor;

                if (drawOptions.FillStyle.FillMode == FillMode.Gradient) {
                    ((FillOptionsColor2Base)drawOptions.FillStyle.Options).Color2 = lColor2;
                }

                if (drawOptions.FillStyle.FillMode == FillMode.Hatch) {
                    ((HatchFillOptions)drawOptions.FillStyle.Options).Color2 = lColor2;
                }
                #endregion
                #region Border

                Color lBorderColor = Color.Empty;
                if (!string.IsNullOrEmpty(pGanttMarker.BorderColor))
                    lBorderColor = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pGanttMarker.BorderColor));

                // Without DateField2 the marker stands for a single date: the bar border is hidden
                // and the end marker shows unless IsDateValueFixed reports DateField1 as fixed. A
                // border colour gives the end marker that border and a size from Size, with
                // default argument 10.
                if (string.IsNullOrEmpty(pGanttMarker.DateField2)) {
                    if (pGanttDataRow.IsDateValueFixed(pGanttMarker.DateField1))
                        drawOptions.MaxValueMarkerVisible = false;
                    else
                        drawOptions.MaxValueMarkerVisible = true;

                    drawOptions.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
                    drawOptions.Border.Color = Color.Transparent;

                    if (lBorderColor != Color.Empty) {
                        drawOptions.MaxValueMarker.BorderColor = lBorderColor;

                        int lMarkerSize = GeneralUtil.SafeConvertToInt(pGanttDataRow.GetFormattedString(pGanttMarker.Size), 10);
                        ((SimpleMarker)drawOptions.MaxValueMarker).Size = lMarkerSize;
                        drawOptions.MaxValueMarker.BorderVisible = true;
                    }
                    else
                        drawOptions.MaxValueMarker.BorderVisible = false;
                }
                else {
                    // With DateField2 the marker spans two dates: the end marker loses its border
                    // and the bar border is shown, in BorderColor when one is set.
                    drawOptions.MaxValueMarker.BorderVisible = false;
                    if (lBorderColor != Color.Empty) {
                        drawOptions.Border.Color = lBorderColor;
                        drawOptions.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
                    }
                    else
                        drawOptions.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
                }



                // This width step decides the final bar border visibility and overrides the
                // settings above: an empty setting gives 0 and hides it, conversion uses default
                // argument 1, and any positive width shows the border with that thickness.
                int lBorderWidth = 0;
                if (!string.IsNullOrEmpty(pGanttMarker.BorderWidth))
                    lBorderWidth = GeneralUtil.SafeConvertToInt(pGanttDataRow.GetFormattedString(pGanttMarker.BorderWidth), 1);

                if (lBorderWidth > 0) {
                    drawOptions.Border.Thickness = lBorderWidth;
                    drawOptions.Border.Visibility = DevExpress.Utils.DefaultBoolean.True;
                }
                else
                    drawOptions.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
                #endregion

                #region Shadow

                // Shadow colour falls back to transparent, and the shadow only shows for a
                // positive width, using the same 0 and 1 defaults as the border.
                if (!string.IsNullOrEmpty(pGanttMarker.ShadowColor)) {
                    drawOptions.Shadow.Color = ColorHelper.ColorFromString(pGanttDataRow.GetFormattedString(pGanttMarker.ShadowColor));
                }
                else
                    drawOptions.Shadow.Color = Color.Transparent;


                int lShadowWidth = 0;
                if (!string.IsNullOrEmpty(pGanttMarker.ShadowWidth))
                    lShadowWidth = GeneralUtil.SafeConvertToInt(pGanttDataRow.GetFormattedString(pGanttMarker.ShadowWidth), 1);

                if (lShadowWidth > 0) {
                    drawOptions.Shadow.Visible = true;
                    drawOptions.Shadow.Size = lShadowWidth;
                }
                else
                    drawOptions.Shadow.Visible = false;
                #endregion

                #region Gradient

                // Unlike in the bar methods, the gradient mode here is passed through
                // GetFormattedString before it is parsed.
                if (!string.IsNullOrEmpty(pGanttMarker.GradientMode) && drawOptions.FillStyle.Options is RectangleGradientFillOptions) {
                    ((RectangleGradientFillOptions)drawOptions.FillStyle.Options).GradientMode = (RectangleGradientMode)Enum.Parse(typeof(RectangleGradientMode), pGanttDataRow.GetFormattedString(pGanttMarker.GradientMode), true);
                }

                if (!string.IsNullOrEmpty(pGanttMarker.GradientMode) && drawOptions.FillStyle.Options is HatchFillOptions) {
                    ((HatchFillOptions)drawOptions.FillStyle.Options).HatchStyle = (HatchStyle)Enum.Parse(typeof(HatchStyle), pGanttDataRow.GetFormattedString(pGanttMarker.GradientMode), true);
                }
                #endregion
            }
            catch (Exception ex) {
                BRAVEBEX.QA.Log.AddLogMessage(pLogSource, BRAVEBEX.QA.LogInfoType.ERROR, "Error in GridCanttControl.SetCustomDrawGanttMarkerProperties:" + ex.Message);
            }

        }

        /// <summary>
        /// Hides the regarded series point.
        /// </summary>
        /// <param name="e"></param>
        private static void HideSeriesPoint(CustomDrawSeriesPointEventArgs e)
        {
            // Makes a point invisible without removing it: labels cleared, transparent colour,
            // empty fill, no border or shadow, and both end markers switched off where they exist.
            GanttDrawOptions lDrawOptions = (GanttDrawOptions)e.SeriesDrawOptions;
            e.LabelText = "";
            e.SecondLabelText = "";
            lDrawOptions.Color = Color.Transparent;
            lDrawOptions.FillStyle.FillMode = FillMode.Empty;
            lDrawOptions.Border.Visibility = DevExpress.Utils.DefaultBoolean.False;
            lDrawOptions.Shadow.Visible = false;
            if (lDrawOptions.MinValueMarker != null)
                lDrawOptions.MinValueMarkerVisible = false;
            if (lDrawOptions.MaxValueMarker != null)
                lDrawOptions.MaxValueMarkerVisible = false;
        }

        /// <summary>
        /// Changes the points appearance when the CustomDrawSeriesPoint event occurs.
        /// </summary>
        /// <param name="pDataSets"></param>
        /// <param name="e">Provides data for the CustomDrawSeriesPoint event.</param>
        /// <param name="pGanttDataTable"></param>
        /// <param name="pMinDate"></param>
        /// <param name="pMaxDate"></param>
        /// <param name="pWidth"></param>
        /// <param name="pLogSource"></param>
        public static void DoCustomDrawSeriesPoint(ProteusDataSets pDataSets,
                            CustomDrawSeriesPointEventArgs e, 
                            GanttDataTable pGanttDataTable,
                            DateTime pMinDate,
                            DateTime pMaxDate,
                            int     pWidth,
                            string pLogSource)
        {
            // Called for each drawn point: the series Tag must be a GanttSeriesInfo naming the
            // kind of series, and the point's argument is the row index into pGanttDataTable.
            try {
                //Wenn wir nicht wissen wo die Bars hin sollen brechen wir ab.
                if (e.Series.Tag == null)
                    return;

                GanttDataRow lGanttDataRow = null;
                // With an empty table lGanttDataRow stays null and the point keeps the options it
                // came with; an argument outside the table throws and is logged below.
                if (pGanttDataTable.Rows.Count > 0) {
                    int lPointIndex = Convert.ToInt32(e.SeriesPoint.Argument);
                    lGanttDataRow = (GanttDataRow)pGanttDataTable.Rows[lPointIndex];
                }

                if (lGanttDataRow != null)
                {
                    // Rows without valid start and finish dates are hidden in the else branch at
                    // the end.
                    if (lGanttDataRow.ValidStartAndFinishDate)
                    {
                        //Get Draw options and Label (clear default label !)
                        GanttDrawOptions lDrawOptions = (GanttDrawOptions)e.SeriesDrawOptions;
                        e.LabelText = "";
                        e.SecondLabelText = "";

                        //Die Dataset Informationen zur Row rausfinden. Evtl. sind diese speziell fuer diesen Typ.
                        ProteusDataSet lProteusDataSet = pDataSets.Find(lGanttDataRow.Index);

                        // The data set is looked up by the row's Index, and the same Index is the
                        // key for matching marker series further down.
                        OverlappedGanttSeriesView lSeriesView = (OverlappedGanttSeriesView)e.Series.View;
                        int lIndex = lGanttDataRow.Index;

                        GanttSeriesInfo lSeriesInfo = (GanttSeriesInfo) e.Series.Tag;
                        // The series type as int chooses the style for normal rows: 1 gives bars,
                        // 2 progress bars, any other value up to 2 the source table colour, and
                        // values above 2 marker series.
                        int lBarType = (int)lSeriesInfo.GanttSeriesType;
                        // On the grouping series a group header row is drawn as a bar with black
                        // inverted triangles of size 8 at both ends; the bar is green when Level
                        // is below -999 and black otherwise.
                        if (lSeriesInfo.GanttSeriesType == GanttSeriesType.Ganttseriestype_Grouping && lGanttDataRow.GanttDataType == GanttDataType.GroupHeader) {
                            if (lGanttDataRow.Level < -999)
                                lDrawOptions.Color = Color.FromArgb(255, Color.Green);
                            else
                                lDrawOptions.Color = Color.FromArgb(255, Color.Black);

                            lDrawOptions.MaxValueMarker.Kind = MarkerKind.InvertedTriangle;
                            lDrawOptions.MaxValueMarkerVisible = true;
                            ((SimpleMarker)lDrawOptions.MaxValueMarker).Size = 8;
                            lDrawOptions.MaxValueMarker.Color = Color.FromArgb(255, Color.Black);
                            lDrawOptions.MinValueMarker.Kind = MarkerKind.InvertedTriangle;
                            lDrawOptions.MinValueMarkerVisible = true;
                            ((SimpleMarker)lDrawOptions.MinValueMarker).Size = 8;
                            lDrawOptions.MinValueMarker.Color = Color.FromArgb(255, Color.Black);
                        }
                        else {                              
                            //Wenn es keine normale gantt row ist
                            if(lGanttDataRow.GanttDataType != GanttDataType.Normal) {

                                // Non-normal rows are first stripped: transparent second colour
                                // and shadow, a transparent border for series types above 0, a
                                // fully transparent fill colour and no end markers. The switch
                                // then gives column header, column footer and detail tab rows a
                                // solid colour and hides group headers entirely; any other type
                                // stays transparent.
                                lDrawOptions.Color = Color.Red;

                                if (lDrawOptions.FillStyle.FillMode == FillMode.Gradient)
                                    ((FillOptionsColor2Base)lDrawOptions.FillStyle.Options).Color2 = Color.Transparent;

                                if (lDrawOptions.FillStyle.FillMode == FillMode.Hatch)
                                    ((HatchFillOptions)lDrawOptions.FillStyle.Options).Color2 = Color.Transparent;

                                if (lBarType > 0)
                                    lDrawOptions.Border.Color = Color.Transparent;

                                lDrawOptions.Shadow.Color = Color.Transparent;
                                lDrawOptions.Color = Color.FromArgb(0, 0, 0, 0);
                                lDrawOptions.MaxValueMarkerVisible = false;
                                lDrawOptions.MinValueMarkerVisible = false;

                                switch (lGanttDataRow.GanttDataType) {
                                    case GanttDataType.GroupHeader:
                                        HideSeriesPoint(e);
                                        break;
                                    case GanttDataType.ColumnHeader:
                                        lDrawOptions.Color = Color.FromArgb(255, Color.LightBlue);
                                        break;
                                    case GanttDataType.ColumnFooter:
                                        lDrawOptions.Color = Color.FromArgb(255, Color.Silver);
                                        break;
                                    case GanttDataType.ShowDetailTabs:
                                        lDrawOptions.Color = Color.FromArgb(255, Color.Blue);
                                        break;
                                }
                            }
                            else {

                                if (lBarType <= 2) {
                                    if (lBarType == 1) {
                                        //Default Bars                                        
                                        SetCustomDrawBarProperties(lProteusDataSet, e, lSeriesView, lIndex, lGanttDataRow, pMinDate, pMaxDate, pWidth, pLogSource);
                                    }
                                    else if (lBarType == 2) {
                                        //Prog Bars
                                        SetCustomDrawProgBarProperties(lProteusDataSet, e, lSeriesView, lIndex, lGanttDataRow, pMinDate, pMaxDate, pWidth, pLogSource);
                                    }
                                    else {
                                        // The bar takes its colour from the row's source table at
                                        // alpha 10, or at alpha 50 when the row is selected.
                                        Color lPDSColor = ((BRAVEBEX.Proteus.Data.Data.PDSTable)lGanttDataRow.PDSTableRow.Table).Color;
                                        lDrawOptions.Color = Color.FromArgb(10, lPDSColor);
                                        if (lGanttDataRow.Selected) {
                                            lDrawOptions.Color = Color.FromArgb(50, lPDSColor);
                                        }
                                    }
                                } 
                                else {
                                    // Marker series carry their GanttMarker in the series info's
                                    // Tag; a point is drawn only on the row whose Index equals the
                                    // marker's Index and is hidden on every other row.
                                    GanttMarker lSGanttMarker = (GanttMarker)lSeriesInfo.Tag;
                                    if (lSGanttMarker != null && lGanttDataRow.Index == lSGanttMarker.Index) {
                                        //Marker Bars
                                        SetCustomDrawGanttMarkerProperties(e, lSeriesView, lIndex, lSGanttMarker, lGanttDataRow, pLogSource);
                                    }
                                    else {
                                        HideSeriesPoint(e);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        HideSeriesPoint(e);
                    }
                }
            }
            catch (Exception ex) {
                // Any failure is logged with its message, and the point keeps whatever options
                // were set before the failure.
                BRAVEBEX.QA.Log.AddLogMessage(pLogSource, BRAVEBEX.QA.LogInfoType.ERROR, "Error in GridCanttControl.gGanttChartControl_CustomDrawSeriesPoint:" + ex.Message);
            }
        }
    }
}
