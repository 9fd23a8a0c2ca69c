/*
 * Draws the time-scale header of a printed Gantt chart as printing bricks. The control renders as
 * a PanelBrick. When the report fills that brick, its height is split into one row per time unit
 * of the attached GanttXRChart. Each row gets a light-gray panel of cells whose widths are
 * proportional to the days they cover within the chart's CurrMinDate to CurrMaxDate span.
 * Neighbouring entries are merged into one cell when their labels would not fit, and nothing is
 * drawn while GanttXRChart is null.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using DevExpress.XtraCharts;
using System.Drawing;
using DevExpress.XtraPrinting;
using Proteus.Tools;
using Proteus.Data;

namespace Proteus.Reporting
{
    public class GridGanttXAxis : XRControl
    {
        public GanttXRChart GanttXRChart { get; set; }
        public TimeUnits TimeUnits { get; set; }

        /// <summary>
        /// Builds a rectangle from any two opposite corners, taking the smaller X and Y as the
        /// origin; e.g. (10,5) and (2,8) give X 2, Y 5, width 8, height 3.
        /// </summary>
        public static RectangleF CreateRectangleF(PointF corner1, PointF corner2)
        {
            float x = (corner1.X < corner2.X) ? corner1.X : corner2.X;
            float y = (corner1.Y < corner2.Y) ? corner1.Y : corner2.Y;
            float width = Math.Abs(corner1.X - corner2.X);
            float height = Math.Abs(corner1.Y - corner2.Y);
            return new RectangleF(x, y, width, height);
        }

        /// <summary>
        /// Lays out one row of cells for a time unit inside pRect and adds them, under a new panel
        /// brick, to pMainPanelBrick; every width is pRect.Width scaled by a day count over
        /// vTotalNoDays.
        /// </summary>
        private void DrawTimeUnit(GanttXRChart pGanttXRChart, BaseTimeUnit pGeneralTimeUnit, RectangleF pRect, PanelBrick pMainPanelBrick)
        {
            Font vFont = new Font("Arial", 10);
            SolidBrush vCellBrush = new SolidBrush(Color.LightGray);
            Pen vPen = new Pen(Color.Black, 1);

            DateTime vMinDate = pGanttXRChart.CurrMinDate;
            DateTime vMaxDate = pGanttXRChart.CurrMaxDate;
            // Both end days plus one more are counted, so the guard below fails only when
            // CurrMaxDate lies two or more days before CurrMinDate.
            float vTotalNoDays = (vMaxDate - vMinDate).Days + 2;
            float vStart = 0;
            int vDrawnWidth = 0;
            if (vTotalNoDays > 0)
            {
                // An empty list draws nothing, not even the row's background panel.
                List<TimeData> vTimeData = pGeneralTimeUnit.GetChanged();
                if (vTimeData.Count > 0)
                {
                    float vActualWidthTotal = pRect.X;
                    float vActualWidth = 0;
                    float vYStart = pRect.Y;

                    PanelBrick vPanelBrick = new PanelBrick();
                    vPanelBrick.Rect = new RectangleF(pRect.X, pRect.Y, pRect.Width, pRect.Height);
                    vPanelBrick.BackColor = Color.LightGray;
                    vPanelBrick.BorderWidth = 1;
                    pMainPanelBrick.Bricks.Add(vPanelBrick);

                    Graphics vGraphics = Graphics.FromHwnd(IntPtr.Zero);

                    TimeData vFirstTimeData = vTimeData[0];
                    SizeF vFirstTextSize = vGraphics.MeasureString(vFirstTimeData.Value, vFont);

                    // How many copies of the first label fit across the row, at least 1 so the
                    // division below can never divide by zero.
                    int vMaxFitInWidth = Math.Max(1, (int)(pRect.Width / vFirstTextSize.Width));
                    int vNoOfTimeUnitsPerPanel = 1;

                    // When entries outnumber their labels, they are grouped. The first guess is
                    // Count / fit, then the group grows until that many first-entry widths exceed
                    // the label width by 1. E.g. width 500 and label 50 give fit 10, so 30 entries
                    // give groups of 3; if the first entry is 7 of 100 days, 35 × 3 = 105 ≥ 51 and
                    // 3 stays.
                    if (vMaxFitInWidth < vTimeData.Count)
                    {
                        vNoOfTimeUnitsPerPanel = vTimeData.Count / vMaxFitInWidth;
                        float vWidth = (vFirstTimeData.Date - vFirstTimeData.StartDate).Days + 1;
                        float vActualWidthFirst = pRect.Width * (vWidth / vTotalNoDays);
                        while (vActualWidthFirst * vNoOfTimeUnitsPerPanel < vFirstTextSize.Width + 1) vNoOfTimeUnitsPerPanel++;
                    }
                    int vCounter = 1;
                    DateTime vStartDate = DateTime.MaxValue;
                    DateTime vEndDate = new DateTime();
                    string vText = "";
                    // vCounter is 1-based, so with groups of g a cell is emitted at every g-th
                    // entry; entries left over after the last full group emit no cell.
                    foreach (TimeData lTimeData in vTimeData)
                    {
                        vEndDate = lTimeData.Date;
                        if (vNoOfTimeUnitsPerPanel == 1)
                        {
                            vStartDate = (lTimeData.StartDate >= vMinDate) ? lTimeData.StartDate : vMinDate;
                            vText = lTimeData.Value;
                        }
                        // Closes a group; with groups of 1 this is every entry, using the start
                        // and label set just above.
                        if (vCounter % vNoOfTimeUnitsPerPanel == 0)     // FÃ¶ljande ligger i grupp
                        {
                            // No opening entry recorded a start, so this entry supplies both the
                            // start and the label.
                            if (vStartDate == DateTime.MaxValue)
                            {
                                vStartDate = (lTimeData.StartDate >= vMinDate) ? lTimeData.StartDate : vMinDate;
                                vText = lTimeData.Value;
                            }
                            float vWidth = (vEndDate - vStartDate).Days + 1;
                            vStart += vWidth;
                            // Each cell is rounded on its own, then corrected against the rounded
                            // cumulative position so rounding errors never add up. E.g. three
                            // 1-day cells over 3 days at width 100 give 33, then 33 corrected to
                            // 34 because round(66.67) is 67, then 33, totalling 100.
                            int vNewWidth = (int)Math.Round(pRect.Width * (vWidth / vTotalNoDays));
                            vDrawnWidth += vNewWidth;
                            int vActualWidth2 = (int)Math.Round(pRect.Width * (vStart / vTotalNoDays));
                            if (vActualWidth2 != vDrawnWidth)
                            {
                                int vDiff = vActualWidth2 - vDrawnWidth;
                                vNewWidth += vDiff;
                                vDrawnWidth += vDiff;
                            }
                            Axis2D vXAxis = pGanttXRChart.XYDiagram.AxisX;
                            Point vLocation = pGanttXRChart.XYDiagram.DiagramToPoint((string)vXAxis.Range.MinValue, vStartDate).Point;

                            TextBrick vTimeUnitBrick = new TextBrick();
                            // X lags one cell behind: vActualWidthTotal + vActualWidth equals
                            // pRect.X plus all earlier widths, so each cell starts where the
                            // previous one ended.
                            vTimeUnitBrick.Rect = GridGanttXAxis.CreateRectangleF(new PointF(vActualWidthTotal + vActualWidth, vYStart), new PointF(vActualWidthTotal + vActualWidth + vNewWidth, vYStart + pRect.Height));
                            SizeF vTextSize = vGraphics.MeasureString(vText, vFont);
                            // A label that is not strictly narrower than its cell is left out; the
                            // empty cell is still drawn.
                            if (vTextSize.Width < vNewWidth) vTimeUnitBrick.Text = vText;
                            vPanelBrick.Bricks.Add(vTimeUnitBrick);

                            vActualWidthTotal += vActualWidth;
                            vActualWidth = vNewWidth;
                            vStartDate = DateTime.MaxValue;
                        }
                        else if (vCounter % vNoOfTimeUnitsPerPanel == 1)    // FÃ¶rsta i grupp
                        {
                            // The first entry of a group records its start, clamped to
                            // CurrMinDate, and supplies the group's label.
                            vStartDate = (lTimeData.StartDate >= vMinDate) ? lTimeData.StartDate : vMinDate;
                            vText = lTimeData.Value;
                        }
                        vCounter++;
                    }
                }
            }
        }

        /// <summary>
        /// PutStateToBrick casts this brick to PanelBrick to add the rows, so the brick must stay a
        /// PanelBrick.
        /// </summary>
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
        {
            return new PanelBrick(this);
        }
                
        protected override void PutStateToBrick(VisualBrick brick, PrintingSystemBase ps)
        {
            base.PutStateToBrick(brick, ps);
            if (GanttXRChart != null)
            {
                Axis2D vXAxis = GanttXRChart.XYDiagram.AxisX;
                Axis2D vYAxis = GanttXRChart.XYDiagram.AxisY;

                int i = 0;
                // The brick height minus 2 at the top and 6 at the bottom is shared equally by the
                // time units; with no units the loop below never runs.
                float vHeight = (brick.Rect.Height - 2 - 6) / GanttXRChart.TimeUnits.Count;
                while (i < GanttXRChart.TimeUnits.Count)
                {
                    BaseTimeUnit lTimeUnit = GanttXRChart.TimeUnits[i];
                    // Rows are stacked downward from y 2, each spanning the brick's full width.
                    RectangleF vRect = new RectangleF(0, 2 + i * vHeight, brick.Rect.Width, vHeight);
                    DrawTimeUnit(GanttXRChart, lTimeUnit, vRect, (PanelBrick)brick);
                    i++;
                }
            }
        }
    }
}
