/*
 * Draws Gantt visuals into a time-based bitmap grid column. For each row it paints the main bar,
 * then a progress bar, then any configured markers, within the column's Start–Finish period. Each
 * visual is first built as a Bar whose colors, widths, fill mode and labels come from
 * ProteusDataSet settings, with each setting resolved against the row so values can differ per
 * row. The inherited DrawBar draws these Bars. Markers with two date fields are drawn as bars, and
 * markers with one date are drawn as scaled polygon shapes. Building a bar also writes default
 * font settings back into the shared dataset.
 */
using DevExpress.XtraCharts;
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using FillMode = DevExpress.XtraCharts.FillMode;

namespace BRAVEBEX.Proteus.Configuration.CodeExtensions.GridEditors
{
    public class GanttBarColumn : BitmapTimeColumn
    {
        /// <summary>
        /// The draw order sets the layering: the progress bar paints over the main bar, and markers
        /// paint over both. Rows that are not DataRowView draw nothing.
        /// </summary>
        protected override void DrawColumnContent(Graphics pGraphics, object pRow)
        {
            if (pRow is DataRowView)
            {
                var dataRowView = (DataRowView)pRow;

                DrawGanttBar(pGraphics, dataRowView.Row, Start, Finish);
                DrawGanttProgressBar(pGraphics, dataRowView.Row, Start, Finish);
                DrawGanttMarkers(pGraphics, dataRowView.Row, Start, Finish);
            }
        }

        /// <summary>
        /// Skipped unless a dataset is set and both a start column and a finish column are named.
        /// </summary>
        public void DrawGanttBar(Graphics pGraphics, DataRow pDataRow, DateTime pPeriodStart, DateTime pPeriodEnd)
        {
            if (ProteusDataSet != null
                && !string.IsNullOrEmpty(ProteusDataSet.ColumnStart)
                && !string.IsNullOrEmpty(ProteusDataSet.ColumnFinish))
            {
                Bar bar = CreateBarFromPDS(pGraphics, ProteusDataSet, pDataRow, pPeriodStart, pPeriodEnd);
                DrawBar(pGraphics, bar);
            }
        }

        /// <summary>
        /// Needs a start column and a progress column. The finish column is not used, because the
        /// range ends at the row's "_ProgressDate" field.
        /// </summary>
        public void DrawGanttProgressBar(Graphics pGraphics, DataRow pDataRow, DateTime pPeriodStart, DateTime pPeriodEnd)
        {
            if (ProteusDataSet != null
                && !string.IsNullOrEmpty(ProteusDataSet.ColumnStart)
                && !string.IsNullOrEmpty(ProteusDataSet.ColumnProgress))
            {
                Bar bar = CreateProgressBarFromPDS(pGraphics, ProteusDataSet, pDataRow, pPeriodStart, pPeriodEnd);
                DrawBar(pGraphics, bar);
            }
        }

        public void DrawGanttMarkers(Graphics pGraphics, DataRow pDataRow, DateTime pPeriodStart, DateTime pPeriodEnd)
        {
            if (ProteusDataSet != null)
            {
                foreach (Data.GanttMarker ganttMarker in ProteusDataSet.GanttMarkers)
                {
                    Bar ganttMarkerBar = CreateBarFromGanttMarker(pGraphics, ganttMarker, pDataRow, pPeriodStart, pPeriodEnd);

                    // A null bar means the marker's date range could not be built for this row, so
                    // the marker is skipped.
                    if (ganttMarkerBar != null)
                    {
                        // A second date field gives the marker a span, so it is drawn like a bar.
                        // With one date it is drawn as a shape instead.
                        if (!string.IsNullOrEmpty(ganttMarker.DateField2))
                        {
                            DrawBar(pGraphics, ganttMarkerBar);
                        }
                        else
                        {
                            // Kind and Size are resolved against the row, so each row can choose
                            // its own shape and size.
                            string shapeString = Util.GridUtil.GetFormattedString(pDataRow, ganttMarker.Kind);
                            string size = Util.GridUtil.GetFormattedString(pDataRow, ganttMarker.Size);
                            // The shape coordinates span 200 units (-100 to 100), so the size is
                            // divided by 200; the fallback size 12 gives 0.06, and 200 × 0.06 =
                            // 12.
                            float bendingFactor = Util.GeneralUtil.SafeConvertToSingle(size, 12) / 200f;

                            // An unrecognised shape name yields an empty path.
                            string polygonPath = GetPolygonPathForMarkerShape(shapeString);
                            RectangleF polygonBoundingRectangle;
                            // The shape is placed at the marker rectangle's X and one unit below
                            // its top edge, with the same factor used for both axes.
                            PointF[] polygonPointsArray = Evaluator.TextConverterHelper.GetPointFArrayFromPolygonString(ganttMarkerBar.Rect.X, ganttMarkerBar.Rect.Y + 1, bendingFactor, bendingFactor, polygonPath, out polygonBoundingRectangle);

                            // Any FillMode other than these three fills nothing, which leaves only
                            // the outline drawn below.
                            switch (ganttMarkerBar.FillMode)
                            {
                                case FillMode.Gradient:
                                    // The gradient axis runs along a fixed x range of 0 to 200 in
                                    // graphics coordinates, whatever the marker's position. Beyond
                                    // that range the brush repeats its pattern, because its
                                    // default wrap mode is Tile.
                                    pGraphics.FillPolygon(new LinearGradientBrush(new Point(0, 10),
                                    new Point(200, 10), ganttMarkerBar.FillColor, ganttMarkerBar.FillColor2), polygonPointsArray);
                                    break;
                                case FillMode.Hatch:
                                    // BackwardDiagonal applies when no GradientMode is given.
                                    // Otherwise the text must be an exact HatchStyle name, because
                                    // Enum.Parse throws on an unknown name.
                                    HatchStyle hatchMode = HatchStyle.BackwardDiagonal;
                                    if (!string.IsNullOrEmpty(ganttMarkerBar.GradientMode))
                                        hatchMode = (HatchStyle)Enum.Parse(typeof(HatchStyle), ganttMarkerBar.GradientMode);
                                    pGraphics.FillPolygon(new HatchBrush(hatchMode, ganttMarkerBar.FillColor,
                                        ganttMarkerBar.FillColor2), polygonPointsArray);
                                    break;
                                case FillMode.Solid:
                                    pGraphics.FillPolygon(
                                        new SolidBrush(ganttMarkerBar.FillColor), polygonPointsArray);
                                    break;
                            }

                            // The marker's BorderWidth is resolved against the row, with 1 as the
                            // default.
                            float outlineWidth = GetFloat(pDataRow, ganttMarker.BorderWidth, 1f);
                            pGraphics.DrawPolygon(new Pen(ganttMarkerBar.OutlineColor, outlineWidth), polygonPointsArray);
                        }
                    }
                }
            }
        }

        #region Protected/Private Methods

        /// <summary>
        /// The rectangle is set only when a date range exists for the row. Every other bar property
        /// is resolved from the dataset's bar settings against this row.
        /// </summary>
        private Bar CreateBarFromPDS(Graphics pGraphics, Data.ProteusDataSet pPDS, DataRow pDataRow, DateTime pPeriodStart, DateTime pPeriodEnd)
        {
            Bar bar = new Bar();
            Tuple<DateTime, DateTime?> range = GetBarRange(pDataRow, pPDS);

            if (range != null)
                bar.Rect = GetRectangle(pGraphics, pDataRow, pPDS.BarWidth, pPeriodStart, pPeriodEnd, range);

            bar.FillColor = GetColor(pDataRow, pPDS.BarColor);
            bar.FillColor2 = GetColor(pDataRow, pPDS.BarColor2);
            bar.OutlineColor = GetColor(pDataRow, pPDS.BarBorderColor);
            bar.TextColor = GetColor(pDataRow, pPDS.BarLabelTextColor);
            bar.ShadowColor = GetColor(pDataRow, pPDS.BarShadowColor);
            bar.OutlineWidth = GetFloat(pDataRow, pPDS.BarBorderWidth, 1);
            bar.ShadowOffset = GetFloat(pDataRow, pPDS.BarShadowSize, 0);
            bar.FillMode = GetFillMode(pDataRow, pPDS.BarFillMode);
            bar.GradientMode = Util.GridUtil.GetFormattedString(pDataRow, pPDS.BarGradientMode);

            bar.TextLeft = GetBarText(pDataRow, pPDS, pPDS.BarLabelTextLeftOfBar);
            bar.TextRight = GetBarText(pDataRow, pPDS, pPDS.BarLabelTextRightOfBar);

            // These defaults are written into the dataset itself, so after the first drawn row the
            // settings read Arial and 7 for every later caller.
            if (string.IsNullOrEmpty(pPDS.BarLabelFontName)) pPDS.BarLabelFontName = "Arial";
            if (string.IsNullOrEmpty(pPDS.BarLabelFontSize)) pPDS.BarLabelFontSize = "7";
            bar.Font = GetFont(pPDS.BarLabelFontName, pPDS.BarLabelFontSize, pPDS.BarLabelFontStyle);

            return bar;
        }

        /// <summary>
        /// Swaps the placeholder tokens for the configured column names before the text is resolved
        /// against the row. For example, "{Column_Progress}%" with ColumnProgress "Pct" becomes
        /// "{Pct}%". A null label stays null through ?., and a null column name removes its token.
        /// </summary>
        private string GetBarText(DataRow pDataRow, Configuration.Data.ProteusDataSet pPDS, string pFormattedLabelText)
        {
            string replacedText = pFormattedLabelText?.Replace("Column_UniqueID", pPDS.ColumnUniqueID).Replace("Column_Progress", pPDS.ColumnProgress);
            return Util.GridUtil.GetFormattedString(pDataRow, replacedText);
        }

        /// <summary>
        /// Built like the main bar but from the ProgBar settings. The shadow color is always
        /// Transparent, although the shadow offset is still read.
        /// </summary>
        private Bar CreateProgressBarFromPDS(Graphics pGraphics, Data.ProteusDataSet pPDS, DataRow pDataRow, DateTime pPeriodStart, DateTime pPeriodEnd)
        {
            Bar bar = new Bar();
            Tuple<DateTime, DateTime?> range = GetProgressBarRange(pDataRow, pPDS);

            if (range != null)
                bar.Rect = GetRectangle(pGraphics, pDataRow, pPDS.ProgBarWidth, pPeriodStart, pPeriodEnd, range);

            bar.FillColor = GetColor(pDataRow, pPDS.ProgBarColor);
            bar.FillColor2 = GetColor(pDataRow, pPDS.ProgBarColor2);
            bar.OutlineColor = GetColor(pDataRow, pPDS.ProgBarBorderColor);
            bar.TextColor = GetColor(pDataRow, pPDS.ProgBarLabelTextColor);
            bar.ShadowColor = Color.Transparent;
            bar.ShadowOffset = GetFloat(pDataRow, pPDS.ProgBarShadowSize, 0);
            bar.OutlineWidth = GetFloat(pDataRow, pPDS.ProgBarBorderWidth, 1);
            bar.FillMode = GetFillMode(pDataRow, pPDS.ProgBarFillMode);
            bar.GradientMode = Util.GridUtil.GetFormattedString(pDataRow, pPDS.ProgBarGradientMode);

            bar.TextLeft = GetBarText(pDataRow, pPDS, pPDS.ProgBarLabelTextLeftOfBar);
            bar.TextRight = GetBarText(pDataRow, pPDS, pPDS.ProgBarLabelTextRightOfBar);

            if (string.IsNullOrEmpty(pPDS.ProgBarLabelFontName)) pPDS.ProgBarLabelFontName = "Arial";
            if (string.IsNullOrEmpty(pPDS.ProgBarLabelFontSize)) pPDS.ProgBarLabelFontSize = "7";
            bar.Font = GetFont(pPDS.ProgBarLabelFontName, pPDS.ProgBarLabelFontSize, pPDS.ProgBarLabelFontStyle);

            return bar;
        }

        /// <summary>
        /// Unlike the other two builders, this one returns null when there is no range, and the
        /// caller then skips the marker. The marker's Size stands in for the bar width.
        /// </summary>
        private Bar CreateBarFromGanttMarker(Graphics pGraphics, Data.GanttMarker pGanttMarker, DataRow pDataRow, DateTime pPeriodStart, DateTime pPeriodEnd)
        {
            Bar bar = new Bar();
            Tuple<DateTime, DateTime?> range = GetGanttMarkerRange(pDataRow, pGanttMarker);
            if (range == null)
                return null;

            bar.Rect = GetRectangle(pGraphics, pDataRow, pGanttMarker.Size, pPeriodStart, pPeriodEnd, range);
            bar.FillColor = GetColor(pDataRow, pGanttMarker.Color);
            bar.FillColor2 = GetColor(pDataRow, pGanttMarker.Color2);
            bar.OutlineColor = GetColor(pDataRow, pGanttMarker.BorderColor);
            bar.OutlineWidth = GetFloat(pDataRow, pGanttMarker.BorderWidth, 1);
            bar.FillMode = GetFillMode(pDataRow, pGanttMarker.FillMode);
            bar.GradientMode = Util.GridUtil.GetFormattedString(pDataRow, pGanttMarker.GradientMode);

            return bar;
        }

        private Tuple<DateTime, DateTime?> GetGanttMarkerRange(DataRow pDataRow, Data.GanttMarker pGanttMarker)
        {
            return GetBarRange(pDataRow, pGanttMarker.DateField1, pGanttMarker.DateField2);
        }

        /// <summary>
        /// A blank setting gives Solid. A failed TryParse overwrites retVal with the enum's default
        /// value, so the Solid start value does not survive an unknown name. The parse is also
        /// case-sensitive, so "gradient" fails where "Gradient" parses.
        /// </summary>
        private FillMode GetFillMode(DataRow pDataRow, string pFillModeString)
        {
            string fillModeStr = Util.GridUtil.GetFormattedString(pDataRow, pFillModeString);
            if (string.IsNullOrEmpty(fillModeStr))
                return FillMode.Solid;

            else
            {
                FillMode retVal = FillMode.Solid;
                Enum.TryParse<FillMode>(fillModeStr, out retVal);
                return retVal;
            }
        }

        /// <summary>
        /// Returns polygon text for a named shape, with points in a -100 to 100 space around the
        /// marker's origin. Names match case-insensitively, and any other name returns an empty
        /// string.
        /// </summary>
        public string GetPolygonPathForMarkerShape(string pShapeName)
        {
            switch (pShapeName.ToLower())
            {
                case "plus":
                    return "Polygon: {[38,93], [38,38], [93,38], [93,-38], [38,-38], [38,-93], [-38,-93], [-38,-38], [-93,-38], [-93,38], [-38,38], [-38,93]}";
                case "cross":
                    return "Polygon: {[39,92], [93,37], [50,0], [92,-39], [37,-93], [0,-50], [-39,-92], [-93,-37], [-50,0], [-92,39], [-37,93], [0,50]}";
                case "triangle":
                    return "Polygon: {[0,-100], [-87,50], [87,50]}";
                case "invertedtriangle":
                    return "Polygon: {[0,100], [87,-50], [-87,-50]}";
                case "square":
                    return "Polygon: {[100,100], [100,-100], [-100,-100], [-100,100]}";
                case "diamond":
                    return "Polygon: {[0,100], [100,0], [0,-100], [-100,0]}";
                case "star":
                    return "Polygon: {[0,100], [29,40], [95,31], [48,-15], [59,-81], [0,-50], [-59,-81], [-48,-15], [-95,31], [-29,40]}";
                case "pentagon":
                    return "Polygon: {[0,100], [95,31], [59,-81], [-59,-81], [-95,31]}";
                case "hexagon":
                    return "Polygon: {[0,100], [87,50], [87,-50], [0,-100], [-87,-50], [-87,50]}";
                case "circle":
                    return "Polygon: {[0,100], [41,91], [74,67], [95,31], [99,-10], [87,-50], [59,-81], [21,-98], [-21,-98], [-59,-81], [-87,-50], [-99,-10], [-95,31], [-74,67], [-41,91]}";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The progress bar runs from the dataset's start column to the row's "_ProgressDate"
        /// field.
        /// </summary>
        private Tuple<DateTime, DateTime?> GetProgressBarRange(DataRow pDataRow, Data.ProteusDataSet pPDS)
        {
            return GetBarRange(pDataRow, pPDS.ColumnStart, "_ProgressDate");
        }

        /// <summary>
        /// Resolves the main bar's range from the dataset's start and finish column names through
        /// the field-name overload.
        /// </summary>
        protected Tuple<DateTime, DateTime?> GetBarRange(DataRow pDataRow, Data.ProteusDataSet pPDS)
        {
            return GetBarRange(pDataRow, pPDS.ColumnStart, pPDS.ColumnFinish);
        }
        #endregion
    }
}
