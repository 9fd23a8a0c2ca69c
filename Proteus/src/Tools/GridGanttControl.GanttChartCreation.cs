/*
 * Builds and configures a DevExpress Gantt chart for this grid/Gantt tool and handles related UI
 * actions. CreateGanttChartControl brackets its setup between BeginInit/EndInit and
 * SuspendLayout/ResumeLayout. It lays out four overlapped placeholder series, routes the chart's
 * drawing and mouse events to handlers of this partial class, and marks the time axis with
 * constant lines for the current time, the optional work-schedule bounds and the project start and
 * finish. The range control and two buttons push a visible date window into the gGanttChartControl
 * field. Column values are read from the visible rows of the tab's top-most grid view and can be
 * copied to the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;

namespace Proteus.Tools
{
    public partial class GridGanttControl : ProteusToolControl
    {
        #region Gantt Chart Creation, Initialization and Event Handling

        /// <summary>
        /// Returns a fully initialised chart that has not yet been placed on a form.
        /// pProjectDay_First equal to DateTime.MaxValue, or pProjectDay_Last equal to
        /// DateTime.MinValue, means that project line stays hidden. The two work-schedule lines may
        /// be null. When they are given, they are styled and added in place, so the caller keeps a
        /// reference to the same objects that end up on the chart.
        /// </summary>
        private GanttChartControl CreateGanttChartControl(string pControlPrefix, DateTime pProjectDay_First, DateTime pProjectDay_Last,
          DateTime pTimeNow, ConstantLine pConstLineWschLeft, ConstantLine pConstLineWschRight,
          Boolean pHideVerticalLines, Boolean pAllowGanttLabelOverlap)
        {
            GanttChartControl cGanttChartControl = new GanttChartControl();
            DevExpress.XtraCharts.GanttDiagram cGanttDiagram = new DevExpress.XtraCharts.GanttDiagram();
            // Each series below gets a label, two seed points and its own overlapped view. Only
            // those listed in SeriesSerializable further down become part of the chart.
            Series lSeries1 = new Series();
            RangeBarSeriesLabel lSeriesLabel1 = new RangeBarSeriesLabel();
            SeriesPoint lSeriesPoint1 = new SeriesPoint(1D, new object[] { new DateTime(2014, 1, 1, 0, 0, 0, 0), new DateTime(2014, 6, 9, 21, 54, 3, 140) }, 0); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            SeriesPoint lSeriesPoint2 = new SeriesPoint(2D, new object[] { new DateTime(2014, 1, 10, 0, 0, 0, 0), new DateTime(2014, 5, 9, 0, 0, 0, 0) }, 1); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            OverlappedGanttSeriesView cSeriesView1 = new OverlappedGanttSeriesView();
            PolygonGradientFillOptions cpolygongradientfilloptions1 = new PolygonGradientFillOptions();
            Series lSeries2 = new Series();
            RangeBarSeriesLabel lSeriesLabel2 = new RangeBarSeriesLabel();
            SeriesPoint lSeriesPoint3 = new SeriesPoint("1", new object[] { new DateTime(2014, 3, 1, 0, 0, 0, 0), new DateTime(2014, 6, 9, 21, 55, 45, 108) }, 0); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            SeriesPoint lSeriesPoint4 = new SeriesPoint("2", new object[] { new DateTime(2014, 2, 1, 0, 0, 0, 0), new DateTime(2014, 4, 9, 0, 0, 0, 0) }, 1); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            OverlappedGanttSeriesView cSeriesView2 = new OverlappedGanttSeriesView();
            Series series3 = new Series();
            RangeBarSeriesLabel lSeriesLabel3 = new RangeBarSeriesLabel();
            SeriesPoint lSeriesPoint5 = new SeriesPoint(1D, new object[] { new DateTime(2014, 1, 1, 0, 0, 0, 0), new DateTime(2014, 4, 9, 0, 0, 0, 0) }, 0); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            SeriesPoint lSeriesPoint6 = new SeriesPoint(2D, new object[] { new DateTime(2014, 1, 10, 0, 0, 0, 0), new DateTime(2014, 3, 9, 0, 0, 0, 0) }, 1); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            OverlappedGanttSeriesView cSeriesView3 = new OverlappedGanttSeriesView();
            Series series4 = new Series();
            RangeBarSeriesLabel lSeriesLabel4 = new RangeBarSeriesLabel();
            SeriesPoint lSeriesPoint7 = new SeriesPoint("1", new object[] { new DateTime(2014, 1, 1, 0, 0, 0, 0), new DateTime(2014, 2, 9, 0, 0, 0, 0) }, 0); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            SeriesPoint lSeriesPoint8 = new SeriesPoint("2", new object[] { new DateTime(2014, 2, 1, 0, 0, 0, 0), new DateTime(2014, 3, 9, 0, 0, 0, 0) }, 1); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            OverlappedGanttSeriesView cSeriesView4 = new OverlappedGanttSeriesView();
            Series lSeries5 = new Series();
            RangeBarSeriesLabel lSeriesLabel5 = new RangeBarSeriesLabel();
            SeriesPoint lSeriesPoint9 = new SeriesPoint("1", new object[] { new DateTime(2014, 1, 1, 0, 0, 0, 0), new DateTime(2014, 2, 9, 0, 0, 0, 0) }, 0); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            SeriesPoint lSeriesPoint10 = new SeriesPoint("2", new object[] { new DateTime(2014, 2, 1, 0, 0, 0, 0), new DateTime(2014, 3, 9, 0, 0, 0, 0) }, 1); // NOTE: DateTimes are dummies to force serializer to include multiple writes
            OverlappedGanttSeriesView cSeriesView5 = new OverlappedGanttSeriesView();

            ((System.ComponentModel.ISupportInitialize)(cGanttChartControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cGanttDiagram)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lSeries1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lSeries2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView5)).BeginInit();
            // This suspends layout on this control, not on the chart being built; it is resumed
            // after the EndInit calls below.
            SuspendLayout();

            cGanttDiagram.AxisX.VisibleInPanesSerializable = "-1";

            // In a Gantt diagram the value axis (AxisY) carries each bar's DateTime start and end.
            // For that reason the time-related settings and every constant line in this method go
            // on AxisY, while AxisX holds the row arguments.
            cGanttDiagram.AxisY.VisibleInPanesSerializable = "-1";
            cGanttDiagram.AxisX.Label.Visible = true;
            // Without this the date axis could be stretched back to its zero level instead of
            // fitting the shown time span.
            cGanttDiagram.AxisY.WholeRange.AlwaysShowZeroLevel = false;
            cGanttDiagram.AxisY.VisibleInPanesSerializable = "-1";
            cGanttDiagram.AxisY.Interlaced = true;
            cGanttDiagram.AxisY.Label.Font = new Font("Tahoma", 7F);
            cGanttDiagram.AxisY.MinorCount = 3;
            // With automatic range off and zero side margins, the axis does not refit itself to
            // the points and adds no padding beyond the range it is given.
            cGanttDiagram.AxisY.WholeRange.Auto = false;
            cGanttDiagram.AxisY.WholeRange.SideMarginsValue = 0;
            cGanttDiagram.AxisY.Thickness = 6;
            cGanttDiagram.AxisY.Tickmarks.Length = 4;
            cGanttDiagram.AxisY.Tickmarks.MinorLength = 1;
            cGanttDiagram.AxisY.VisibleInPanesSerializable = "-1";
            cGanttDiagram.AxisY.Visibility = DevExpress.Utils.DefaultBoolean.True;
            cGanttDiagram.AxisY.Alignment = DevExpress.XtraCharts.AxisAlignment.Near;
            // Zero pane distance leaves no gap between panes.
            cGanttDiagram.PaneDistance = 0;

            // Set control properties
            cGanttChartControl.Diagram = cGanttDiagram;
            cGanttChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            cGanttChartControl.Location = new System.Drawing.Point(0, 0);
            // The name is fixed and does not use pControlPrefix, so several charts built by this
            // method share it; the series names carry the prefix instead.
            cGanttChartControl.Name = "chartControl1";

            // 
            // Series 1
            // 
            lSeries1.ArgumentScaleType = ScaleType.Numerical;
            lSeries1.ShowInLegend = false;
            lSeriesLabel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            lSeriesLabel1.Indent = 10;
            // The overlap flag is stored on the label even though labels are switched off on the
            // next lines, so it only shows once label visibility is enabled.
            SetAllowGanttLabelOverlap(lSeriesLabel1, pAllowGanttLabelOverlap);
            lSeries1.Label = lSeriesLabel1;
            lSeries1.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            lSeries1.Name = pControlPrefix + "Series 0";
            lSeries1.Points.AddRange(new SeriesPoint[] {
            lSeriesPoint1,
            lSeriesPoint2});
            // With point-option synchronisation off, per-series label and point settings are not
            // pushed onto each point.
            lSeries1.SynchronizePointOptions = false;
            lSeries1.ValueScaleType = ScaleType.DateTime;
            // A bar width of 1 fills a whole row unit. Series 3 (0.3) and series 4 (0.1) are
            // narrower, so for the same row argument their bars sit as thinner bands inside this
            // one in the overlapped view.
            cSeriesView1.BarWidth = 1D;
            cSeriesView1.Border.Color = System.Drawing.Color.PeachPuff;
            cSeriesView1.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Solid;
            cSeriesView1.LinkOptions.Visible = false;
            // The star and triangle markers decorate the view's maximum and minimum value points.
            // The star uses a red border and a red-to-orange gradient through the polygon fill
            // options.
            cSeriesView1.MaxValueMarker.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            cSeriesView1.MaxValueMarker.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Gradient;
            cpolygongradientfilloptions1.Color2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            cSeriesView1.MaxValueMarker.FillStyle.Options = cpolygongradientfilloptions1;
            cSeriesView1.MaxValueMarker.Kind = DevExpress.XtraCharts.MarkerKind.Star;
            cSeriesView1.MinValueMarker.FillStyle.FillMode = DevExpress.XtraCharts.FillMode.Gradient;
            cSeriesView1.MinValueMarker.Kind = DevExpress.XtraCharts.MarkerKind.Triangle;
            // DevExpress transparency runs from 0 (opaque) to 255, so series 1 fills are fully
            // transparent and mainly the PeachPuff border shows. Series 3 at 50 stays mostly
            // opaque.
            cSeriesView1.Transparency = ((byte)(255));
            lSeries1.View = cSeriesView1;
            lSeriesLabel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            lSeriesLabel2.Indent = 10;
            SetAllowGanttLabelOverlap(lSeriesLabel2, pAllowGanttLabelOverlap);
            lSeries2.Label = lSeriesLabel2;
            lSeries2.LabelsVisibility = DevExpress.Utils.DefaultBoolean.False;
            lSeries2.Name = pControlPrefix + "Series 1";
            lSeries2.ShowInLegend = false;
            lSeries2.Points.AddRange(new SeriesPoint[] {
            lSeriesPoint3,
            lSeriesPoint4});
            lSeries2.SynchronizePointOptions = false;
            lSeries2.ValueScaleType = ScaleType.DateTime;
            // Series 2 keeps default view settings apart from what the view type itself implies.
            lSeries2.View = cSeriesView2;
            // 
            // Series 3
            // 
            series3.ArgumentScaleType = ScaleType.Numerical;
            // Unlike the first two series, this name has no prefix.
            series3.Name = "Series 3";
            series3.ShowInLegend = false;
            series3.Points.AddRange(new SeriesPoint[] {
            lSeriesPoint5,
            lSeriesPoint6});
            series3.SynchronizePointOptions = false;
            series3.ValueScaleType = ScaleType.DateTime;
            cSeriesView3.BarWidth = 0.3D;
            cSeriesView3.Transparency = ((byte)(50));
            series3.View = cSeriesView3;

            // 
            // Series 4
            // 
            series4.Name = "Series 4";
            series4.ShowInLegend = false;
            series4.Points.AddRange(new SeriesPoint[] {
            lSeriesPoint7,
            lSeriesPoint8});
            series4.SynchronizePointOptions = false;
            series4.ValueScaleType = ScaleType.DateTime;


            cSeriesView4.BarWidth = 0.1D;
            series4.View = cSeriesView4;

            // Array order fixes the series indices, so index 0 is lSeries1, which is renamed by
            // index further down.
            cGanttChartControl.SeriesSerializable = new Series[] {
            lSeries1,
            lSeries2,
            series3,
            series4};


            // The template applies to series the chart generates itself from bound data; they use
            // cSeriesView5 and no point-option synchronisation.
            cGanttChartControl.SeriesTemplate.SynchronizePointOptions = false;
            cGanttChartControl.SeriesTemplate.View = cSeriesView5;

            // 
            // chartControl1
            // 
            cGanttChartControl.Size = new System.Drawing.Size(632, 278);
            cGanttChartControl.TabIndex = 0;

            cGanttChartControl.SeriesSerializable[0].Name = pControlPrefix + "Series 0";

            cGanttChartControl.TabIndex = 2;
            // The built-in crosshair is off; hover feedback comes from the ObjectHotTracked and
            // MouseMove handlers wired below.
            cGanttChartControl.CrosshairEnabled = DefaultBoolean.False;
            cGanttChartControl.Legend.Visibility = DefaultBoolean.False;


            // Every series point is drawn through gGanttChartControl_CustomDrawSeriesPoint, which
            // can change its appearance at paint time.
            cGanttChartControl.CustomDrawSeriesPoint += new CustomDrawSeriesPointEventHandler(gGanttChartControl_CustomDrawSeriesPoint);

            // Click, drag and hover behaviour relies on these five handlers of this class, all
            // bound to the chart built here rather than to the gGanttChartControl field.
            cGanttChartControl.MouseUp += new System.Windows.Forms.MouseEventHandler(gGanttChartControl_MouseUp);
            cGanttChartControl.DoubleClick += new System.EventHandler(gGanttChartControl_DoubleClick);
            cGanttChartControl.MouseMove += new System.Windows.Forms.MouseEventHandler(gGanttChartControl_MouseMove);
            cGanttChartControl.MouseDown += new System.Windows.Forms.MouseEventHandler(gGanttChartControl_MouseDown);
            cGanttChartControl.ObjectHotTracked += new HotTrackEventHandler(gGanttChartControl_ObjectHotTracked);

            // The red dotted line marks pTimeNow and is always added and visible, unlike the other
            // constant lines.
            ConstantLine lConstLineTimeNow = new ConstantLine("TimeNow", pTimeNow);

            lConstLineTimeNow.ShowInLegend = false;
            lConstLineTimeNow.Color = Color.Red;
            lConstLineTimeNow.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.Dot;
            ((XYDiagram)GetGanttDiagram(cGanttChartControl)).AxisY.ConstantLines.Add(lConstLineTimeNow);

            // The work-schedule lines are given a semi-transparent green (alpha 200) and start
            // hidden; nothing in this method makes them visible.
            if (pConstLineWschLeft != null)
            {
                pConstLineWschLeft.ShowInLegend = false;
                pConstLineWschLeft.Color = Color.FromArgb(200, Color.Green);
                pConstLineWschLeft.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.DashDot;
                pConstLineWschLeft.Visible = false;
            }
            if (pConstLineWschRight != null)
            {
                pConstLineWschRight.ShowInLegend = false;
                pConstLineWschRight.Color = Color.FromArgb(200, Color.Green);
                pConstLineWschRight.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.DashDot;
                pConstLineWschRight.Visible = false;
            }

            // DateTime.Now is only an initial axis value. The line stays hidden unless a real
            // project start arrives, in which case it is moved to that date further down.
            ConstantLine lConstLine_ProjectDay_First = new ConstantLine("Project Start", DateTime.Now);
            lConstLine_ProjectDay_First.ShowInLegend = false;
            lConstLine_ProjectDay_First.Color = Color.FromArgb(200, Color.Blue);
            lConstLine_ProjectDay_First.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.DashDot;
            lConstLine_ProjectDay_First.Visible = false;

            ConstantLine lConstLine_ProjectDay_Last = new ConstantLine("Project Finish", DateTime.Now);
            lConstLine_ProjectDay_Last.ShowInLegend = false;
            lConstLine_ProjectDay_Last.Color = Color.FromArgb(200, Color.Blue);
            lConstLine_ProjectDay_Last.LineStyle.DashStyle = DevExpress.XtraCharts.DashStyle.DashDot;
            lConstLine_ProjectDay_Last.Visible = false;

            // Lines are added to AxisY in a fixed order: time now, optional work-schedule left and
            // right, then project start and finish.
            if (pConstLineWschLeft != null) ((XYDiagram)GetGanttDiagram(cGanttChartControl)).AxisY.ConstantLines.Add(pConstLineWschLeft);
            if (pConstLineWschRight != null) ((XYDiagram)GetGanttDiagram(cGanttChartControl)).AxisY.ConstantLines.Add(pConstLineWschRight);

            ((XYDiagram)GetGanttDiagram(cGanttChartControl)).AxisY.ConstantLines.Add(lConstLine_ProjectDay_First); // "TimeRange - Project Start"
            ((XYDiagram)GetGanttDiagram(cGanttChartControl)).AxisY.ConstantLines.Add(lConstLine_ProjectDay_Last); // "TimeRange - Project End"

            ((XYDiagram)GetGanttDiagram(cGanttChartControl)).AxisX.Visibility = DevExpress.Utils.DefaultBoolean.False;
            ((XYDiagram2D)GetGanttDiagram(cGanttChartControl)).EnableAxisXScrolling = false;
            ((XYDiagram2D)GetGanttDiagram(cGanttChartControl)).EnableAxisYScrolling = false;

            ((XYDiagram2D)GetGanttDiagram(cGanttChartControl)).EnableAxisXZooming = false;
            ((XYDiagram2D)GetGanttDiagram(cGanttChartControl)).EnableAxisYZooming = false;

            // Sentinel check: for example, pProjectDay_First = DateTime.MaxValue leaves the start
            // line hidden at its DateTime.Now placeholder, while any other date moves the line
            // there and shows it. The finish line uses DateTime.MinValue as its sentinel.
            if (pProjectDay_First != DateTime.MaxValue)
            {
                lConstLine_ProjectDay_First.AxisValue = pProjectDay_First;
                lConstLine_ProjectDay_First.Visible = true;
            }
            if (pProjectDay_Last != DateTime.MinValue)
            {
                lConstLine_ProjectDay_Last.AxisValue = pProjectDay_Last;
                lConstLine_ProjectDay_Last.Visible = true;
            }

            ((System.ComponentModel.ISupportInitialize)(cGanttDiagram)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lSeries1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lSeries2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cSeriesView5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(cGanttChartControl)).EndInit();
            // Pairs with the SuspendLayout call before configuration, once every EndInit has run.
            ResumeLayout();

            // Add annotations to chart for Major Milestones
            try
            {
                // Annotations are added only after initialisation ends. Any exception here is
                // logged and the chart is still returned, just without milestone annotations.
                System.Data.DataTable lAnnotationsTable = Workspace.TimeRangeAnnotations.GetAnnotationsDataTable();
                BRAVEBEX.Proteus.Util.GeneralUtil.CreateTimeRangeAnnotations(lAnnotationsTable, cGanttChartControl, "Gantt");
            }
            catch (Exception lExc)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.eError, "Error setting Annotations in Gantt Chart", lExc);
            }

            return cGanttChartControl;
        }

        #endregion

        #region Time Range Selector related

        /// <summary>
        /// Converts the range control's minimum and maximum objects to DateTime and pushes them
        /// into the current window of the gGanttChartControl field. A bound that cannot be
        /// converted throws out of the handler.
        /// </summary>
        void cTimelineRangeControl_RangeChanged(object sender, RangeControlRangeEventArgs range)
        {
            DateTime timeRange_MinDate = System.Convert.ToDateTime(range.Range.Minimum);
            DateTime timeRange_MaxDate = System.Convert.ToDateTime(range.Range.Maximum);

            gGanttChartControl.CurrMinDate = timeRange_MinDate;
            gGanttChartControl.CurrMaxDate = timeRange_MaxDate;
        }

        private void cBtnApplyWorkSchedule_Click(object sender, EventArgs e)
        {
            // Delegates entirely to ApplyWorkScheduleRange.
            ApplyWorkScheduleRange();
        }

        private void cBtnShowFullRange_Click(object sender, EventArgs e)
        {
            // Resets the visible window to the chart's MinDate..MaxDate, its full data span.
            SetVisibleTimeRange(gGanttChartControl.MinDate, gGanttChartControl.MaxDate);
        }

        #endregion

        #region Column Handling

        /// <summary>
        /// Returns the column's values in visible-row order, nulls included. On any exception it
        /// logs and returns null, so callers must handle a null result.
        /// </summary>
        public Object[] GetColumnValues(Int32 pTabIndex, String pColumnName, Boolean pSetToClipBoard)
        {
            try
            {
                List<Object> lValues = new List<object>();
                // The values come only from the top-most grid view of the given tab, so rows
                // hidden by filtering or collapsing are not included.
                DevExpress.XtraGrid.Views.Grid.GridView lGridView = GetTopMostGridView(pTabIndex);

                Int32 lVisibleRowIndex = 0;
                Int32 lRowHandle = lGridView.GetVisibleRowHandle(lVisibleRowIndex);
                // GetVisibleRowHandle returns Int32.MinValue once the visible index runs past the
                // last row, which ends the loop.
                while (lRowHandle != Int32.MinValue)
                {
                    lValues.Add(lGridView.GetRowCellValue(lRowHandle, pColumnName));
                    lVisibleRowIndex = lGridView.GetNextVisibleRow(lVisibleRowIndex);
                    lRowHandle = lGridView.GetVisibleRowHandle(lVisibleRowIndex);
                }

                // The clipboard text skips null and empty values and ends each kept value with
                // CRLF. For example, values "A", null and "B" give "A\r\nB\r\n", while the
                // returned array still has three entries.
                if (pSetToClipBoard)
                {
                    String lValue = "";
                    foreach (Object _value in lValues)
                    {
                        if (_value != null && _value.ToString().Length > 0)
                            lValue = lValue + _value.ToString() + "\r\n";
                    }
                    System.Windows.Forms.Clipboard.SetText(lValue);
                }

                return lValues.ToArray();
            }
            catch (Exception lExc)
            {
                BRAVEBEX.QA.Log.AddLogMessage(BRAVEBEX.QA.LogInfoType.eError, "Error in GridGanttControl.GetColumnValues()", lExc);
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Only sets gFilterSelectedOnly and reports true; this method does no export itself.
        /// </summary>
        public bool ExportSelectedRowsToExcel()
        {
            try
            {
                gFilterSelectedOnly = true;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Managed components are disposed only on an explicit Dispose (disposing true), while
        /// base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
