using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using BRAVEBEX.Proteus.Configuration.Data;
using BRAVEBEX.Proteus.Util;


namespace BRAVEBEX.Proteus.Configuration.CodeExtensions.GridEditors
{
    /// <summary>
    /// Spezialclass für Gantt-Chart Themen im Grid (wird von allen daraus abgleiteten Columns zusätzlich geerbt)
    /// </summary>
    public class BitmapTimeColumn : BitmapColumn {
        #region structures, definitions

        /// <summary>
        /// since v2.3: (diagrams) automatically change timeline definition from year to day
        /// </summary>
        protected enum TimeScaleModeEnum {
            Year,
            Month,
            Week,
            Day
        }

        /// <summary>
        /// enthält alle Parameter, um einen Balken oder Trapez zu zeichnen
        /// </summary>
        protected class Bar {
            public Color FillColor {
                get;
                internal set;
            }

            public Color FillColor2 {
                get;
                internal set;
            }

            public DevExpress.XtraCharts.FillMode FillMode {
                get;
                internal set;
            }

            public Font Font
            {
                get;
                internal set;
            }

            public string GradientMode {
                get;
                internal set;
            }

            public Color OutlineColor {
                get;
                internal set;
            }

            public float OutlineWidth {
                get;
                internal set;
            }

            public RectangleF Rect {
                get;
                internal set;
            }

            public Color ShadowColor {
                get;
                internal set;
            }

            public float ShadowOffset {
                get;
                internal set;
            }

            public Color TextColor {
                get;
                internal set;
            }

            public string TextLeft {
                get;
                internal set;
            }

            public string TextRight {
                get;
                internal set;
            }
        }

        #endregion


        #region properties

        /// <summary>
        /// since v2.3: (diagrams) user can cycle this by clicking the column header
        /// </summary>
        protected TimeScaleModeEnum TimeScaleMode { get; set; } = TimeScaleModeEnum.Month;

        /// <summary>
        /// gibt als Vorgabe von aussen (z.B. Datumswert in (erstem) Datarow)
        /// den Bereich der aktuellen Plan (im Gantt-Chart) vor
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// = TimeNowDateEvaluated (v2.3.8)
        /// </summary>
        protected DateTime TimeNowDate => Repository.Current.LastLoadedWorkspace.TimeNowDateEvaluated;

        /// <summary>
        /// Bereich des GanttCharts
        /// gibt als Vorgabe von aussen (z.B. Datumswert in (erstem) Datarow)
        /// den Bereich der aktuellen Plan (im Gantt-Chart) vor
        /// </summary>
        public DateTime Finish { get; set; }

        #endregion


        #region gridcolumn methods creating the repositoryitem for drawing
        /// <summary>
        /// lediglich die Spezialtreatments für Diagramme,
        /// NACH Aufruf der Methode von übergeordneter Klasse, da diese lediglich
        /// bis auf BitmapImage den Hintergrund überschreibt.
        /// </summary>
        /// <param name="pView">GridView</param>
        /// <param name="pColumn">GridColumn, über die was gemacht wird</param>
        /// <param name="pParameters">diese Parameter werden aus auszuwertendem Ausdruck gewonnen</param>
        /// <returns></returns>
        public override RepositoryItem CreateGridEditorControl(BaseView pView, DevExpress.XtraGrid.Columns.GridColumn pColumn, string[] pParameters) {
            if (pView is GridView) {
                GridView vView = (GridView)pView;

                // the table behind the view's tag provides the period of the plan
                dynamic vTableRow = pView.Tag;
                dynamic vTable = vTableRow?.PDSTable;
                // Without a table on the view's tag, Start and Finish keep their previous values.
                if (vTable != null) {
                    Start = (DateTime)vTable.PDSTableList.Day_First;
                    Finish = (DateTime)vTable.PDSTableList.Day_Last;
                }
                // The handler is added every time an editor is created for this view, so each call
                // adds another header-click handler.
                vView.Click += (o, e) => {
                    // look for mouse click
                    DXMouseEventArgs vArgs = e as DXMouseEventArgs;
                    if (vArgs != null && vArgs.Button == MouseButtons.Left) {
                        GridHitInfo vInfo = vView.CalcHitInfo(vArgs.Location);
                        if (vInfo.InColumn && vInfo.Column.Name == pColumn.Name) {
                            // v2.3: switch time scale of the header ruler
                            TimeScaleMode = (TimeScaleModeEnum)((((int)TimeScaleMode) + 1) % 4);
                            // redraw column!
                            vView.InvalidateColumnHeader(vInfo.Column);
                        }
                    }
                };
            }

            // create default BitmapImage
            RepositoryItem vRepositoryItem = base.CreateGridEditorControl(pView, pColumn, pParameters);

            return vRepositoryItem;
        }

        /// <summary>
        /// the main method of all the classes generated via the extensions
        /// gets called every time a cell is repainted
        /// takes care of all drawing
        /// </summary>
        /// <param name="pGraphics">Graphics-objekt</param>
        /// <param name="pRow">the current Row of Data (object to allow for interpretation)</param>
        protected override void CustomDrawBitmap(Graphics pGraphics, object pRow) {
            // draw timestripes in the background
            DrawGanttTimeStripes(pGraphics, Start, Finish);

            // then draw the column-content in foreground
            DrawColumnContent(pGraphics, pRow);

            // v2.3.8: NOW-line drawing! -> take it over to here. also used for histos
            DrawTimeNowLine(pGraphics, Start, Finish);
        }


        /// <summary>
        /// this gets overwritten for all diagram-types needing something more sophisticated
        /// </summary>
        /// <param name="pGraphics"></param>
        /// <param name="pRow"></param>
        protected virtual void DrawColumnContent(Graphics pGraphics, object pRow) {
            // the standard diagram only draws the lines
        }
        #endregion


        #region drawing 
        /// <summary>
        /// draw a simple timeline with date ticks (since v2.3.4)
        /// Draw Date-Scale
        /// </summary>
        /// <param name="pGraphics">target Graphics</param>
        /// <param name="pBounds">target Bounds</param>
        /// <param name="pFrom">start</param>
        /// <param name="pTo">end</param>
        /// <param name="pAppearance">visual style</param>
        protected void DrawTimeline(Graphics pGraphics, Rectangle pBounds, DateTime pFrom, DateTime pTo, AppearanceObject pAppearance) {
            // An empty or reversed range would give a zero or negative scale, so nothing is drawn.
            if (pTo <= pFrom)
                return;

            // print time-bar for defined column
            // set up clipping to just the bounds of the column, so CustomDrawColumnHeader doesn't bleed out
            var originalClip = pGraphics.ClipBounds;
            pGraphics.SetClip(pBounds);
            pGraphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // get styles
            Color color = pAppearance.ForeColor;
            if (color == Color.Empty)
                color = ColorTranslator.FromHtml("#3b3b3b"); // dark "AppWorkspace"
            Color perTenDayTextColor = color;

            // split up dates
            double pixelsPerDay = pBounds.Width / (pTo - pFrom).TotalDays;
            // above 1.5 px a day the year row is kept narrow
            bool showDates = pixelsPerDay > 1.5;
            const string daysPerLine = "yyyy\r\n[D]";
            const string weeksPerLine = "yy\r\nww";
            const string monthsPerLine = "yyyy\r\nMMM";
            const string yearsPerLine = "yyyy";
            // Only the week scale uses this format; the day and month scales use their own
            // constants.
            string formatPerLineText = daysPerLine;
            switch (TimeScaleMode) {
                case TimeScaleModeEnum.Day:
                    formatPerLineText = daysPerLine;
                    break;
                case TimeScaleModeEnum.Week:
                    formatPerLineText = weeksPerLine;
                    break;
                case TimeScaleModeEnum.Month:
                    formatPerLineText = monthsPerLine;
                    break;
                case TimeScaleModeEnum.Year:
                    formatPerLineText = yearsPerLine;
                    break;
            }

            switch (TimeScaleMode) {
                case TimeScaleModeEnum.Day:
                    // for days, each chunk shows date in its own line, each line since v2.3.1
                    // estimate how stepwidth: calculate how wide such a text would be...
                    string formattedDay = GeneralUtil.GetFormattedDateTime(pFrom, daysPerLine);
                    float widthPerDayLetter = pGraphics.MeasureString(formattedDay, pAppearance.Font).Width;
                    // now convert it to how many px we really will need...
                    int chunksize = (int)((widthPerDayLetter / pixelsPerDay) * 1.8 / 7) * 7; //also need space between chunks, and each chunk will be a week
                    // A narrow label or a wide column can give zero days; one week is the smallest
                    // step, so the loop always advances.
                    if (chunksize < 7)
                        chunksize = 7;
                    // Labels start on the first of the start month, which can lie before pFrom;
                    // GetXFromDate then pins that label to the left edge.
                    for (DateTime iDate = new DateTime(pFrom.Year, pFrom.Month, 1); iDate <= pTo; iDate = iDate.AddDays(chunksize)) {
                        float x1 = (int)GetXFromDate(iDate, pBounds, pFrom, pTo);
                        float x2 = (int)GetXFromDate(iDate.AddDays(chunksize), pBounds, pFrom, pTo);
                        // Both ends are clipped to the header, so a label never spills into other
                        // columns and its box shrinks at the edges.
                        if (x1 < pBounds.Left)
                            x1 = pBounds.Left;
                        if (x2 > pBounds.Right)
                            x2 = pBounds.Right;

                        // define day-section
                        var rectangle = new RectangleF(x1, pBounds.Y, x2 - x1, pBounds.Height);
                        var format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        formattedDay = GeneralUtil.GetFormattedDateTime(iDate, daysPerLine);
                        pGraphics.DrawString(formattedDay, pAppearance.Font, new SolidBrush(perTenDayTextColor), rectangle, format);
                    }
                    break;
                case TimeScaleModeEnum.Week:
                    // for weeks, each chunk shows date in its own line, each line since v2.3.1
                    // estimate how stepwidth: calculate how wide such a text would be...
                    formattedDay = GeneralUtil.GetFormattedDateTime(pFrom, formatPerLineText);
                    widthPerDayLetter = pGraphics.MeasureString(formattedDay, pAppearance.Font).Width;
                    // now convert it to how many px we really will need...
                    chunksize = (int)((widthPerDayLetter / pixelsPerDay) * 1.8 / 7) * 7; //also need space between chunks, and each chunk will be a week
                    if (chunksize < 7)
                        chunksize = 7;
                    for (DateTime iDate = new DateTime(pFrom.Year, pFrom.Month, 1); iDate <= pTo; iDate = iDate.AddDays(chunksize)) {
                        float x1 = (int)GetXFromDate(iDate, pBounds, pFrom, pTo);
                        float x2 = (int)GetXFromDate(iDate.AddDays(chunksize), pBounds, pFrom, pTo);
                        if (x1 < pBounds.Left)
                            x1 = pBounds.Left;
                        if (x2 > pBounds.Right)
                            x2 = pBounds.Right;

                        // define day-section
                        var rectangle = new RectangleF(x1, pBounds.Y, x2 - x1, pBounds.Height);
                        var format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        formattedDay = GeneralUtil.GetFormattedDateTime(iDate, formatPerLineText);
                        pGraphics.DrawString(formattedDay, pAppearance.Font, new SolidBrush(perTenDayTextColor), rectangle, format);
                    }
                    break;
                case TimeScaleModeEnum.Month:
                    // for months, chunk show date each on same line, if fits, else sparse out
                    // estimate how stepwidth: calculate how wide such a text would be...
                    formattedDay = GeneralUtil.GetFormattedDateTime(pFrom, formatPerLineText);
                    widthPerDayLetter = pGraphics.MeasureString(formattedDay, pAppearance.Font).Width;
                    // now convert it to how many px we really will need...
                    int chunksizeMonths = (int)((widthPerDayLetter / pixelsPerDay) * 1.5 / 30);// also need space between chunks, and each chunk will be a month
                    // Below one month the loop would never advance, so one month is the floor.
                    if (chunksizeMonths < 1)
                        chunksizeMonths = 1;
                    // Stepping by AddMonths keeps every label on the first of a month, whatever
                    // the month length.
                    for (DateTime iDate = new DateTime(pFrom.Year, pFrom.Month, 1); iDate <= pTo; iDate = iDate.AddMonths(chunksizeMonths)) {
                        float x1 = (int)GetXFromDate(iDate, pBounds, pFrom, pTo);
                        float x2 = (int)GetXFromDate(iDate.AddMonths(chunksizeMonths), pBounds, pFrom, pTo);
                        if (x1 < pBounds.Left)
                            x1 = pBounds.Left;
                        if (x2 > pBounds.Right)
                            x2 = pBounds.Right;

                        // define day-section
                        var rectangle = new RectangleF(x1, pBounds.Y, x2 - x1, pBounds.Height);
                        var format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        // The label always uses the month format here, whatever formatPerLineText
                        // holds.
                        formattedDay = GeneralUtil.GetFormattedDateTime(iDate, monthsPerLine);
                        pGraphics.DrawString(formattedDay, pAppearance.Font, new SolidBrush(perTenDayTextColor), rectangle, format);
                    }
                    break;
                case TimeScaleModeEnum.Year:
                    // for year, just do it!
                    float height = showDates ? 10f : pBounds.Height;
                    // One box per calendar year from the start year to the end year inclusive;
                    // boxes are clipped to the bounds.
                    for (int i = pFrom.Year; i <= pTo.Year; i++) {
                        float x1 = (int)GetXFromDate(new DateTime(i, 1, 1), pBounds, pFrom, pTo);
                        float x2 = (int)GetXFromDate(new DateTime(i, 1, 1).AddYears(1), pBounds, pFrom, pTo);
                        if (x1 < pBounds.Left)
                            x1 = pBounds.Left;
                        if (x2 > pBounds.Right)
                            x2 = pBounds.Right;

                        // define year-section
                        var rectangle = new RectangleF(x1, pBounds.Y, x2 - x1, height);

                        // A clipped first or last year with a box no wider than twice its height
                        // is left without a label, so a cut-off year number is not drawn.
                        var year = (i == pFrom.Year || i == pTo.Year) && rectangle.Width <= height * 2;
                        if (!year) {
                            var format = new StringFormat(StringFormatFlags.FitBlackBox | StringFormatFlags.NoWrap);
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            pGraphics.DrawString(i.ToString(), pAppearance.Font, new SolidBrush(color), rectangle, format);
                        }
                    }
                    break;
            }

            // clean up
            pGraphics.SetClip(originalClip);
        }

        /// <summary>
        /// space to draw a bar (position y, height h, color, and text) (used in ganttbars and matrixbars)
        /// </summary>
        /// <param name="pGraphics"></param>
        /// <param name="pBar"></param>
        protected void DrawBar(Graphics pGraphics, Bar pBar) {
            // draw only if there and with at least some width and height
            if (pBar == null || pBar.Rect.Width <= 0 || pBar.Rect.Height <= 0)
                return;

            // draw shadow (from left-bottom up to right)
            if (pBar.ShadowOffset > 0) {
                // The shadow is two strips: one under the bar shifted right, one right of the bar
                // shifted down; the right strip starts 2 px higher so the two strips meet.
                RectangleF rectBottom = new RectangleF(pBar.Rect.X + pBar.ShadowOffset, pBar.Rect.Y + pBar.Rect.Height, pBar.Rect.Width, pBar.ShadowOffset);
                RectangleF rectRight = new RectangleF(pBar.Rect.X + pBar.Rect.Width, pBar.Rect.Y + pBar.ShadowOffset - 2, pBar.ShadowOffset, pBar.Rect.Height);
                pGraphics.FillRectangle(new SolidBrush(pBar.ShadowColor), rectBottom);
                pGraphics.FillRectangle(new SolidBrush(pBar.ShadowColor), rectRight);
            }

            // Fill modes other than Gradient, Hatch and Solid leave the bar unfilled, with only
            // shadow, text and outline.
            switch (pBar.FillMode) {
                case DevExpress.XtraCharts.FillMode.Gradient:
                    pGraphics.FillRectangle(new LinearGradientBrush(pBar.Rect, pBar.FillColor, pBar.FillColor2, LinearGradientMode.Vertical), pBar.Rect);
                    break;
                case DevExpress.XtraCharts.FillMode.Hatch:
                    HatchStyle hatchStyle = HatchStyle.BackwardDiagonal;
                    // GradientMode must name a HatchStyle member; Enum.Parse throws on any other
                    // text.
                    if (!string.IsNullOrEmpty(pBar.GradientMode)) {
                        hatchStyle = (HatchStyle)Enum.Parse(typeof(HatchStyle), pBar.GradientMode);
                    }
                    pGraphics.FillRectangle(new HatchBrush(hatchStyle, pBar.FillColor, pBar.FillColor2), pBar.Rect);
                    break;
                case DevExpress.XtraCharts.FillMode.Solid:
                    // simple Fill
                    pGraphics.FillRectangle(new SolidBrush(pBar.FillColor), pBar.Rect);
                    break;
                default:
                    break;
            }


            // v2.3. % Δ: Texte links und rechts am Balken drucken
            if (!string.IsNullOrEmpty(pBar.TextLeft)) {
                SizeF tSizeLeft = pGraphics.MeasureString(pBar.TextLeft, pBar.Font);
                // These settings stay on the Graphics, so the right-hand text and the outline are
                // drawn with them too.
                pGraphics.SmoothingMode = SmoothingMode.None;
                pGraphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
                pGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                pGraphics.CompositingQuality = CompositingQuality.HighQuality;

                // Left text ends 4 px before the bar and is centred on the bar vertically; the
                // right text starts 4 px after the bar.
                pGraphics.DrawString(pBar.TextLeft, pBar.Font, new SolidBrush(pBar.TextColor), pBar.Rect.X - tSizeLeft.Width - 4, (float)(pBar.Rect.Y + pBar.Rect.Height / 2 - tSizeLeft.Height / 2));
            }

            if (!string.IsNullOrEmpty(pBar.TextRight)) {
                SizeF tSizeRight = pGraphics.MeasureString(pBar.TextRight, pBar.Font);
                pGraphics.DrawString(pBar.TextRight, pBar.Font, new SolidBrush(pBar.TextColor), pBar.Rect.X + pBar.Rect.Width + 4, (float)(pBar.Rect.Y + pBar.Rect.Height / 2 - tSizeRight.Height / 2));
            }


            // draw outline
            pGraphics.DrawRectangle(new Pen(pBar.OutlineColor, pBar.OutlineWidth), pBar.Rect.X, pBar.Rect.Y, pBar.Rect.Width, pBar.Rect.Height);
        }

        /// <summary>
        /// - Hole gibt für aktuell anzuzeigenden Datenbereich (pDataRow+pPeriodStart/End) für einen Balken im
        ///   Gantt-Chart Position und Abmessungen des zu zeichnenden Rechtecks
        /// </summary>
        /// <param name="pGraphics">aktuelles Zeichenobjekt</param>
        /// <param name="pDataRow">aktuelle Datenzeile</param>
        /// <param name="pPeriodStart">Zeitbereich</param>
        /// <param name="pPeriodEnd">Zeitbereich</param>
        /// <param name="pBarRange">Anfang/Ende des darzustellen Balken</param>
        /// <returns></returns>
        protected RectangleF GetRectangle(Graphics pGraphics, DataRow pDataRow, string pBarWidthString, DateTime pPeriodStart, DateTime pPeriodEnd, Tuple<DateTime, DateTime?> pBarRange) {
            // Spaltenbreit am Bildschirm in px
            float pxWidthInPlot = (float)(pGraphics.VisibleClipBounds.Width / (pPeriodEnd.Subtract(pPeriodStart).TotalDays));

            // Balkenhöhe im Gantt-Chart
            float vPlotLength = pGraphics.VisibleClipBounds.Height;
            // One per cent of the cell height; bar height values are read as a percentage, 90 by
            // default.
            float vTrapezRelativeLength = (float)(vPlotLength / 100.0f);

            // Position des linken unteren Eckpunkts des Parallelogramms oder Rechtecks sowie dessen Breite und Höhe
            float vFromX = (float)((pBarRange.Item1 - pPeriodStart).TotalDays * pxWidthInPlot);
            float vFromY = 1;
            if (pBarRange.Item2 != null) {
                // Despite its name, vFromY holds the bar width in px; with no end date the width
                // stays 1 px.
                vFromY = (float)(((DateTime)pBarRange.Item2 - pBarRange.Item1).TotalDays * pxWidthInPlot);
            }
            // A bar that starts and ends on the same date still shows as a 1 px line.
            if (vFromY == 0) {
                vFromY = 1;
            }
            float vRelWidth = (float)(vTrapezRelativeLength * GetFloat(pDataRow, pBarWidthString, 90f));
            if (vRelWidth == 0) {
                vRelWidth = 1;
            } // dh auch wenn von außen etwas fehlt, hier soll ein Strich erscheinen
            // Centres the bar vertically, then moves it 1.7 px up: e.g. a 20 px cell with a height
            // value of 90 gives an 18 px bar at y = (20 - 18) / 2 - 1.7 = -0.7.
            float vPlotYPosition = (float)(vPlotLength - vRelWidth) / 2 - 1.7f;

            return new RectangleF(vFromX, vPlotYPosition, vFromY, vRelWidth);
        }

        /// <summary>
        /// - Holt von den im Grid gehaltenen Start- und Endedaten des aktuellen Balkens im GanttChart
        /// die Start-und Endwerte (letztere können optional) und liefert diese im Tuple zurück
        /// </summary>
        /// <param name="pDataRow">aktuelle Datenzeile</param>
        /// <param name="pStartColumnName">Name der Startspalte im Grid</param>
        /// <param name="pEndColumnName">Name der Endespalte im Grid</param>
        /// <returns>Anfang/Ende des darzustellenden Balken</returns>
        protected Tuple<DateTime, DateTime?> GetBarRange(DataRow pDataRow, string pStartColumnName, String pEndColumnName) {
            DateTime? vFrom = null;
            DateTime? vTo = null;
            if (pStartColumnName != null && pDataRow.Table.Columns.Contains(pStartColumnName)) {
                // A DBNull or non-date value gives null through the as cast rather than throwing.
                vFrom = pDataRow[pStartColumnName] as DateTime?;
            }
            if (pEndColumnName != null && pDataRow.Table.Columns.Contains(pEndColumnName)) {
                vTo = pDataRow[pEndColumnName] as DateTime?;
            }
            // A row without a start date, or without the start column, gives null, so callers must
            // check for null before use.
            if (vFrom == null)
                return null;
            else
                return new Tuple<DateTime, DateTime?>((DateTime)vFrom, vTo);
        }

        /// <summary>
        /// - Holt die Font-Größe und setzt sie der GGf übergebenen Fontgröße entsprechend
        /// - gleiches gilt für Fontstriche
        /// </summary>
        /// <param name="pFontName">FontName</param>
        /// <param name="pFontSizeString">FontSize</param>
        /// <param name="pFontStyleString">FontStringBold, +-Italic, +-Underline</param>
        /// <returns>resultierender Font</returns>
        protected Font GetFont(string pFontName, string pFontSizeString, string pFontStyleString) {
            string vFontName = "Calibri";
            if (!string.IsNullOrEmpty(pFontName)) {
                vFontName = pFontName;
            }
            FontStyle vFontStyle = FontStyle.Regular;
            if (!string.IsNullOrEmpty(pFontStyleString)) {
                // The style must name a FontStyle member, such as Bold; other text makes
                // Enum.Parse throw.
                vFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), pFontStyleString);
            }
            // A missing or unreadable size falls back to 8 pt.
            return new Font(vFontName, (float)GeneralUtil.SafeConvertToDouble(pFontSizeString, 8d), vFontStyle);
        }
        /// <summary>
        /// - Holt (aus pDataRow) und reformatiert für die Berechnung benötigte Floatgrößen
        /// </summary>
        /// <param name="pDataRow">aktuelle Datenzeile</param>
        /// <param name="pFloatString">Name der Spalte in der floatzahl im Ausdruck hinterlegt sind</param>
        /// <param name="pDefaultValue">falls hier was fehlt, dann nimm hier einen Defaultwert</param>
        /// <returns></returns>
        protected float GetFloat(DataRow pDataRow, string pFloatString, float pDefaultValue) {
            string vFormat = GridUtil.GetFormattedString(pDataRow, pFloatString);
            // Unreadable or missing values fall back to pDefaultValue.
            return (float)GeneralUtil.SafeConvertToDouble(vFormat, pDefaultValue);
        }
        /// <summary>
        /// - Holt die gewünschte Farbe aus dem im Grid vorgehaltenen Zeichenstring
        /// </summary>
        /// <param name="pDataRow">aktueller Datensatz</param>
        /// <param name="pColorString">Name der gewünschten Spalte</param>
        /// <returns></returns>
        protected Color GetColor(DataRow pDataRow, string pColorString) {
            string vColorString = GridUtil.GetFormattedString(pDataRow, pColorString);
            return ColorHelper.ColorFromString(vColorString);
        }
        /// <summary>
        /// - Zeichnet abwechselnd gefärbte Monatsstreifen hinter die Gantt-Chart-Balken, damit diese mehr im Hintergrund liegen
        /// </summary>
        public void DrawGanttTimeStripes(Graphics pGraphics, DateTime pPeriodStart, DateTime pPeriodEnd) {
            ProteusDataSet vProteusDataSet = this.ProteusDataSet;
            // Without a data set there is no base colour, so no stripes are drawn.
            if (vProteusDataSet == null)
                return;

            Color vGridColor = ColorHelper.ColorFromString("Silver,50%");

            int vPeriodSpan = (int)pPeriodEnd.Subtract(pPeriodStart).TotalDays;
            float pxWidthInPlot = (float)(pGraphics.VisibleClipBounds.Width / (pPeriodEnd.Subtract(pPeriodStart).TotalDays));
            float vDiagrammInPxHeight = pGraphics.VisibleClipBounds.Height + 1;

            int vAlpha_AlternatingTimeStripe1 = 10;
            int vAlpha_AlternatingTimeStripe2 = 30;
            double vEven = 0;
            double vOdd = 65;

            int vMonthSplitPos = 0;
            int vStripeIndex = 0;
            for (int vOffset = 0; vOffset <= vPeriodSpan; vOffset++) {
                // A stripe closes on the last day of each month, and also on the final day so a
                // partial last month still gets its stripe.
                if (pPeriodStart.AddDays(vOffset).Month != pPeriodStart.AddDays(vOffset + 1).Month || vOffset == vPeriodSpan) { // <- nach Monatswechsel
                    float vRect_OffsetLeft = (float)(vMonthSplitPos * pxWidthInPlot);
                    // Each stripe spans from the previous split to this day; stripes after the
                    // first begin one day before the month starts.
                    float vRect_Width = (float)((vOffset - vMonthSplitPos) * pxWidthInPlot);

                    RectangleF vRect = new RectangleF(vRect_OffsetLeft, 0, vRect_Width, vDiagrammInPxHeight);
                    // Even stripes use the plain default colour and odd stripes blend 65 towards
                    // grey; the alpha values 10 and 30 keep both faint behind the bars.
                    Color vColor = ColorHelper.ColorInterpolate(ColorHelper.ColorFromString(vProteusDataSet.DefaultColor), Color.Gray, vStripeIndex % 2 == 0 ? vEven : vOdd);
                    vColor = Color.FromArgb(vStripeIndex++ % 2 == 0 ? vAlpha_AlternatingTimeStripe1 : vAlpha_AlternatingTimeStripe2, vColor);

                    pGraphics.FillRectangle(new SolidBrush(vColor), vRect);

                    // Monatsdemarkation zeichnen
                    vRect = new RectangleF(vRect_OffsetLeft, 0, 1, vDiagrammInPxHeight);
                    pGraphics.FillRectangle(new SolidBrush(vGridColor), vRect);

                    // The next stripe starts at this day's offset.
                    vMonthSplitPos = vOffset;
                }
            }
        }

        /// <summary>
        /// - Zeichnet vertikale Linie für den Zeitpunkt NUN
        /// </summary>
        /// <param name="pGraphics">Zeichenobjekt-Handle</param>
        /// <param name="pPeriodStart">Start des Diagrammbereichs</param>
        /// <param name="pPeriodEnd">Ende des Diagrammbereichs</param>
        public void DrawTimeNowLine(Graphics pGraphics, DateTime pPeriodStart, DateTime pPeriodEnd) {
            int vPeriodSpan = (int)pPeriodEnd.Subtract(pPeriodStart).TotalDays;
            float pxWidthInPlot = (float)(pGraphics.VisibleClipBounds.Width / (pPeriodEnd.Subtract(pPeriodStart).TotalDays));
            // Dates before the period give a negative x, so the line falls outside the cell and is
            // not seen.
            float vNowPosition = (float)(TimeNowDate.Subtract(pPeriodStart).TotalDays * pxWidthInPlot);

            Pen pen = new Pen(Color.Red);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            pGraphics.DrawLine(pen, vNowPosition, 0, vNowPosition, pGraphics.VisibleClipBounds.Height);
        }
        /// <summary>
        /// - (für hierarchisches Histogramm) zeichnet einen Balken der Projektphase
        /// </summary>
        /// <param name="pGraphics">Zeichenobjekt-Handler</param>
        /// <param name="pFillColor">Füllfarbstring</param>
        /// <param name="pOulineColor">Balkenumrandungsfarbe</param>
        /// <param name="pStart">Start der Projektphase</param>
        /// <param name="pEnd">Ende der Projektphase</param>
        /// <param name="pValue">Summenblock der Projektphase</param>
        /// <param name="pPeriodStart">Start-Ende des Diagrammbereichs an der GanttAchse</param>
        /// <param name="pPeriodEnd">Start-Ende des Diagrammbereichs an der GanttAchse</param>
        /// <param name="pMaxValue">Maximalwert in der Balkendiagrammhöhe, die dann ensprechend heruntergeteilt wird</param>
        protected void DrawHistogramBar(Graphics pGraphics, string pFillColor, string pOulineColor, DateTime pStart, DateTime pEnd, double pValue, DateTime pPeriodStart, DateTime pPeriodEnd, double pMaxValue) {
            DateTime vPeriodStart = pPeriodStart;
            // The period used is widened to take in Start and Finish, so histogram blocks share
            // the scale of the stripes and the ruler.
            if (vPeriodStart > Start) {
                vPeriodStart = Start;
            }
            DateTime vPeriodEnd = pPeriodEnd;
            if (vPeriodEnd < Finish) {
                vPeriodEnd = Finish;
            }
            // Spaltenbreit am Bildschirm in px
            float vXWidthInPlot = (float)(pGraphics.VisibleClipBounds.Width / (vPeriodEnd.Subtract(vPeriodStart).TotalDays));

            // Berechnung der Auftragsbalkenhöhe im HistoDiagramm
            float vPlotLength = pGraphics.VisibleClipBounds.Height - 2;
            // Block height is scaled by pMaxValue: e.g. a 40 px cell with 2 px kept free has 38
            // px; with max 100, a value of 50 gives 19 px. A max of zero gives an infinite scale.
            float vTrapezRelativeLength = (float)(vPlotLength / pMaxValue);

            // Position des linken unteren Eckpunkts des Balkens sowie dessen Breite und Höhe
            float vFromX = (float)((pStart - vPeriodStart).TotalDays * vXWidthInPlot);
            float vWidth = (float)((pEnd - pStart).TotalDays * vXWidthInPlot);
            float vInnerWidth = (float)(pValue * vTrapezRelativeLength);
            // Blocks stand on the bottom edge and grow upward.
            float vFromY = vPlotLength - vInnerWidth;

            // Balken füllen
            RectangleF vRectangle = new RectangleF(vFromX, vFromY, vWidth, vInnerWidth);
            pGraphics.FillRectangle(new SolidBrush(ColorHelper.ColorFromString(pFillColor)), vRectangle);
            pGraphics.DrawRectangle(new Pen(ColorHelper.ColorFromString(pOulineColor), 1), vFromX, vFromY, vWidth, vInnerWidth);
        }

        #endregion


        #region static methods
        /// <summary>
        /// v2.3: (optional) special treatment only for >this column where x-Axis layout is to be changed (time)
        /// draws a time bar in most gantt-chart diagrams
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void CustomDrawColumnHeader(Object sender, ColumnHeaderCustomDrawEventArgs e) {
            // let standard drawing take place first
            base.CustomDrawColumnHeader(sender, e);

            // if column is visible.... add the timeline to its header
            if (e.Column.Visible) {
                // Marking the event handled stops the grid from drawing its own header over the
                // ruler.
                DrawTimeline(e.Graphics, e.Bounds, Start, Finish, e.Column.AppearanceHeader);
                e.Handled = true;
            }
        }

        /// <summary>
        /// - Neu V2.3: liefert die x-Position eines Datums innerhalb der Grenzen (auf die Grenzen beschränkt)
        /// </summary>
        public static float GetXFromDate(DateTime pDate, RectangleF pBounds, DateTime pFrom, DateTime pTo) {
            // v2.3: new methods to (re)synchronize graph and ruler
            float pxWidthInPlot = (float)(pBounds.Width / (pTo - pFrom).TotalDays);
            // Unlike the cell drawing, x here is offset by the bounds' left edge, since header
            // bounds sit inside the whole grid.
            float vX = (float)(pBounds.Left + ((pDate - pFrom).TotalDays * pxWidthInPlot));
            // Dates outside the range are clamped to the nearest edge, so off-range labels fall
            // into zero-width or edge boxes.
            if (vX >= pBounds.Left && vX <= pBounds.Right)
                return vX;
            else {
                if (vX < pBounds.Left)
                    return pBounds.Left;
                else
                    return pBounds.Right;
            }
        }
        #endregion
    }
}
