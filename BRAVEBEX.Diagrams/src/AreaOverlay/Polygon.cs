/*
 * Holds a polygon as a list of world-coordinate points and lets the user draw and edit it on a
 * picture. Every method converts the points to picture coordinates through the PaddingAndScale
 * passed in, so drawing, hit testing and mouse handling agree on where the vertices sit. While
 * IsEditing is set, OnMouseDown selects a vertex handle, inserts a vertex at an edge midpoint,
 * deletes a vertex on right click, or starts moving the whole shape or its label. OnMouseMove
 * applies the drag and OnMouseUp ends it. The label's hit area is recorded by Draw, so label hits
 * follow the most recent paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace BRAVEBEX.Diagrams.AreaOverlay {
    public class Polygon : Shape {
        /// <summary>
        /// Index of the vertex whose handle is being dragged, or -1 for none; Draw fills that
        /// handle gray.
        /// </summary>
        private int gCurrentEditor = -1;
        /// <summary>
        /// Set when a left press lands on the polygon body; while it is set, OnMouseMove shifts
        /// every point.
        /// </summary>
        private bool gIsMovingShape;
        /// <summary>
        /// Set when a left press lands on the label rectangle; while it is set, OnMouseMove changes
        /// TextOffset.
        /// </summary>
        private bool gIsMovingText;
        /// <summary>
        /// Picture-coordinate anchor from which the next drag delta is measured. It is reset after
        /// each move step, so deltas are never applied twice.
        /// </summary>
        private PointF gMovingFromPoint;
        /// <summary>
        /// Picture-space bounds of the label, set by Draw and read by HitTest and OnMouseDown; it
        /// stays empty until Draw has drawn text.
        /// </summary>
        private RectangleF gTextRectangle;


        public Polygon() {
            this.Points = new List<PointF>();
        }

        /// <summary>
        /// The setter is private: ReadFromString replaces the whole list, and the mouse handlers
        /// change it in place.
        /// </summary>
        public List<PointF> Points {
            get;
            private set;
        }

        public override void Draw(Graphics pGraphics, PaddingAndScale pPadding) {
            // Saves the rendering settings so they can be restored at the end, because the text
            // drawing switches to antialiased, high-quality modes.
            var res = new { pGraphics.SmoothingMode, pGraphics.PixelOffsetMode, pGraphics.InterpolationMode, pGraphics.CompositingQuality, pGraphics.TextRenderingHint, pGraphics.CompositingMode };
            var transformedPoints = new PointF[this.Points.Count];
            for (int i = 0; i < transformedPoints.Length; ++i) transformedPoints[i] = pPadding.ToPictureCoordinates(this.Points[i]);
            // A null brush means the polygon is not filled; a null Outline means it has no border.
            var brush = this.GetFillBrush(pPadding);
            if (brush != null) pGraphics.FillPolygon(brush, transformedPoints);
            if (this.Outline != null) pGraphics.DrawPolygon(this.Outline, transformedPoints);
            if (!string.IsNullOrEmpty(this.Text)) {
                var sz = pGraphics.MeasureString(this.Text, this.Font);
                // Centers the text on the bounding-box center by subtracting half its measured
                // size.
                var textPoint = PointF.Subtract(this.GetCenter(pPadding), new SizeF(sz.Width / 2f, sz.Height / 2f));
                // TextOffset is in world units, so the text point is converted to world, shifted,
                // and converted back to picture coordinates.
                if (!this.TextOffset.IsEmpty) {
                    var wpoint = pPadding.ToWorldCoordinates(textPoint);
                    wpoint.X += this.TextOffset.X;
                    wpoint.Y += this.TextOffset.Y;
                    textPoint = pPadding.ToPictureCoordinates(wpoint);
                }
                this.gTextRectangle = new RectangleF(textPoint, sz);
                var path = new GraphicsPath();
                var format = new StringFormat();
                // The font size is converted from points to pixels at the device's vertical DPI: a
                // 12 pt font at 96 dpi gives 12 * 96 / 72 = 16.
                path.AddString(Text, this.Font.FontFamily, (int)this.Font.Style, Font.Size * pGraphics.DpiY / 72, this.gTextRectangle.Location, format);
                pGraphics.SmoothingMode = SmoothingMode.AntiAlias;
                pGraphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                pGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                if (this.FontOutline != null) pGraphics.DrawPath(this.FontOutline, path);
                pGraphics.FillPath(this.FontBrush, path);
                // While editing, a dashed frame marks the label's draggable area.
                if (this.IsEditing) {
                    pGraphics.DrawRectangle(new Pen(this.FontBrush, 1) { DashStyle = DashStyle.Dash }, this.gTextRectangle.X, this.gTextRectangle.Y, this.gTextRectangle.Width, this.gTextRectangle.Height);
                }
            }

            if (this.IsEditing) {
                // Draws 7x7 vertex handles and fills the one being dragged gray.
                var editorHandles = this.GetEditorHandles(transformedPoints);
                for (int i = 0; i < editorHandles.Length; ++i) {
                    var handle = editorHandles[i];
                    if (i == this.gCurrentEditor)
                        pGraphics.FillRectangle(Brushes.Gray, handle);
                    else
                        pGraphics.FillRectangle(Brushes.White, handle);
                    pGraphics.DrawRectangle(Pens.Black, handle.X, handle.Y, handle.Width, handle.Height);
                }

                // Draws one light blue midpoint handle per edge, including the closing edge from
                // the last point back to the first.
                var newEditorHandles = this.GetNewEditorHandles(transformedPoints, new SizeF(7, 7));
                for (int i = 0; i < newEditorHandles.Length; ++i) {
                    var handle = newEditorHandles[i];
                    pGraphics.FillRectangle(Brushes.LightBlue, handle);
                    var pen = new Pen(Brushes.Gray, 1);
                    pen.DashStyle = DashStyle.Dash;
                    pGraphics.DrawRectangle(pen, handle.X, handle.Y, handle.Width, handle.Height);
                }
            }
            // Restores every setting saved at the start, so other shapes drawn on the same
            // Graphics are not affected.
            pGraphics.CompositingQuality = res.CompositingQuality;
            pGraphics.InterpolationMode = res.InterpolationMode;
            pGraphics.PixelOffsetMode = res.PixelOffsetMode;
            pGraphics.SmoothingMode = res.SmoothingMode;
            pGraphics.CompositingMode = res.CompositingMode;
            pGraphics.TextRenderingHint = res.TextRenderingHint;
        }

        /// <summary>
        /// Replaces only the point list with the one parsed by FromString; all other settings stay
        /// unchanged.
        /// </summary>
        public override void ReadFromString(string pData) {
            this.Points = Polygon.FromString(pData).Points;
        }

        /// <summary>
        /// Example: points (1.5,2) and (3,4) give "Polygon: {[1.5,2], [3,4]}". The invariant
        /// culture keeps "." as the decimal separator, and the doubled braces produce literal
        /// braces.
        /// </summary>
        public override string ToString() {
            string[] points = new string[this.Points.Count];
            for (int i = 0; i < points.Length; ++i)
                points[i] = string.Format(NumberFormatInfo.InvariantInfo, "[{0},{1}]", this.Points[i].X, this.Points[i].Y);
            return string.Format("Polygon: {{{0}}}", string.Join(", ", points));
        }

        /// <summary>
        /// pPoint is in picture coordinates. Three or more points are tested as a filled area. Two
        /// points form a line, which is widened by the Outline pen when there is one. Fewer points
        /// leave the path empty.
        /// </summary>
        public override bool HitTest(Point pPoint, PaddingAndScale pPadding) {
            var translated = this.GetTranslatedPoints(pPadding);
            var path = new GraphicsPath();
            if (translated.Length > 2) path.AddPolygon(translated);
            else if (translated.Length == 2) {
                path.AddLine(translated[0], translated[1]);
                if (this.Outline != null) path.Widen(this.Outline);
            }
            if (path.IsVisible(pPoint)) return true;
            else {
                if (this.IsEditing) {
                    // While editing, the handles count as part of the shape at 10x10, larger than
                    // the 7x7 drawn, so they are easier to grab.
                    path.AddRectangles(this.GetEditorHandles(translated, new SizeF(10, 10)));
                    path.AddRectangles(this.GetNewEditorHandles(translated, new SizeF(10, 10)));
                    if (path.IsVisible(pPoint)) return true;
                }
                // The label counts as a hit, using the rectangle from the last Draw.
                if (!this.gTextRectangle.IsEmpty && this.gTextRectangle.Contains(pPoint)) return true;
                return false;
            }
        }

        /// <summary>
        /// Checks a left press in priority order: label, vertex handles, midpoint handles, then the
        /// body. The first match starts the matching edit and stops the search. A right press
        /// deletes the vertex whose handle is under the cursor.
        /// </summary>
        public override void OnMouseDown(MouseEventArgs e, PaddingAndScale pPadding) {
            base.OnMouseDown(e, pPadding);
            if (this.IsEditing) {
                var translated = this.GetTranslatedPoints(pPadding);
                var editorHandles = this.GetEditorHandles(translated, new SizeF(10, 10));
                if (e.Button == MouseButtons.Left) {
                    if (this.gTextRectangle.Contains(e.Location)) {
                        this.gIsMovingText = true;
                        this.gMovingFromPoint = e.Location;
                    } else {
                        // Each handle that misses resets gCurrentEditor to -1, and the first
                        // handle that hits selects that vertex and returns.
                        for (int i = 0; i < editorHandles.Length; ++i) {
                            var handle = editorHandles[i];
                            if (handle.Contains(e.Location)) {
                                Debug.WriteLine("Editor selected: " + handle);
                                this.gCurrentEditor = i;
                                base.OnPropertyChanged("Points");
                                return;
                            } else {
                                Debug.WriteLine("Editor not selected");
                                this.gCurrentEditor = -1;
                            }
                        }
                        // Midpoint handle i sits on the edge from point i to point i+1, so
                        // inserting at i+1 puts the new vertex between them. With 3 points, the
                        // closing edge's index 2 inserts at 3, which appends the vertex between
                        // the last and first points.
                        editorHandles = this.GetNewEditorHandles(translated, new SizeF(10, 10));
                        for (int i = 0; i < editorHandles.Length; ++i) {
                            var handle = editorHandles[i];
                            if (handle.Contains(e.Location)) {
                                Debug.WriteLine("NEW Editor selected: " + handle);
                                // The new vertex is placed at the click position converted to
                                // world coordinates, without snapping.
                                this.Points.Insert(i + 1, pPadding.ToWorldCoordinates(e.Location));
                                base.OnPropertyChanged("Points");
                                // Runs the press again so that the handle of the new vertex, now
                                // under the cursor, can be selected and dragged in the same
                                // gesture.
                                this.OnMouseDown(e, pPadding);
                                return;
                            }
                        }
                        // Uses the same body test as HitTest; a press inside starts moving the
                        // whole shape from this point.
                        var path = new GraphicsPath();
                        if (translated.Length > 2) path.AddPolygon(translated);
                        else if (translated.Length == 2) {
                            path.AddLine(translated[0], translated[1]);
                            if (this.Outline != null) path.Widen(this.Outline);
                        }
                        if (path.IsVisible(e.Location)) {
                            this.gIsMovingShape = true;
                            this.gMovingFromPoint = e.Location;
                        }
                    }
                } else if (e.Button == MouseButtons.Right) {
                    // Deletion is allowed only while more than two points exist, so at least two
                    // always remain; the handle count equals the point count.
                    if (editorHandles.Length > 2) {
                        for (int i = 0; i < editorHandles.Length; ++i) {
                            var handle = editorHandles[i];
                            if (handle.Contains(e.Location)) {
                                this.Points.RemoveAt(i);
                                this.gCurrentEditor = -1;
                                base.OnPropertyChanged("Points");
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a left release ends a drag. Releasing a vertex raises a Points change, so observers
        /// redraw it without the gray highlight.
        /// </summary>
        public override void OnMouseUp(MouseEventArgs e, PaddingAndScale pPadding) {
            if (e.Button == MouseButtons.Left) {
                if (this.gCurrentEditor >= 0) {
                    Debug.WriteLine("Editor released");
                    this.gCurrentEditor = -1;
                    base.OnPropertyChanged("Points");
                }
                this.gIsMovingShape = false;
                this.gIsMovingText = false;
            }
        }

        /// <summary>
        /// Drag steps are applied only while the left button is held and the shape is in editing
        /// mode.
        /// </summary>
        public override void OnMouseMove(MouseEventArgs e, PaddingAndScale pPadding) {
            base.OnMouseMove(e, pPadding);
            if (e.Button == MouseButtons.Left) {
                if (this.IsEditing) {
                    if (this.gCurrentEditor >= 0) {
                        if (this.gCurrentEditor >= 0) {
                            // The dragged vertex follows the cursor and is snapped when SnapToGrid
                            // is set.
                            this.Points[this.gCurrentEditor] = pPadding.ToWorldCoordinates(e.Location, true);
                            base.OnPropertyChanged("Points");
                        }
                    } else if (this.gIsMovingShape) {
                        // Adds the world delta between the anchor and the cursor to every point,
                        // snapping each point on its own.
                        var wsrc = pPadding.ToWorldCoordinates(this.gMovingFromPoint);
                        var wdst = pPadding.ToWorldCoordinates(e.Location, false);
                        var diff = new PointF(wdst.X - wsrc.X, wdst.Y - wsrc.Y);
                        for (int i = 0; i < this.Points.Count; ++i) {
                            this.Points[i] = pPadding.ApplySnap(new PointF(this.Points[i].X + diff.X, this.Points[i].Y + diff.Y));
                        }
                        base.OnPropertyChanged("Points");
                        // Moves the anchor to the snapped cursor position, so the next delta is
                        // measured from where the shape actually landed.
                        this.gMovingFromPoint = pPadding.ToPictureCoordinates(pPadding.ApplySnap(wdst));
                    } else if (this.gIsMovingText) {
                        var wsrc = pPadding.ToWorldCoordinates(this.gMovingFromPoint);
                        var wdst = pPadding.ToWorldCoordinates(e.Location, false);
                        var diff = new PointF(wdst.X - wsrc.X, wdst.Y - wsrc.Y);
                        // The label offset collects the raw world delta, but the anchor is still
                        // advanced to the snapped position.
                        this.TextOffset = new PointF(this.TextOffset.X + diff.X, this.TextOffset.Y + diff.Y);
                        this.gMovingFromPoint = pPadding.ToPictureCoordinates(pPadding.ApplySnap(wdst));
                    }
                }
            }
        }

        /// <summary>
        /// Each match of COORDINATE_REGEX_PATTERN adds one point from its named x and y groups,
        /// parsed in the invariant culture. No matches gives an empty polygon, and float.Parse
        /// throws a FormatException on text that is not a number.
        /// </summary>
        public static Polygon FromString(string pData) {
            var ret = new Polygon();
            foreach (Match m in Regex.Matches(pData, COORDINATE_REGEX_PATTERN))
                ret.Points.Add(new PointF(float.Parse(m.Groups["x"].Value, NumberFormatInfo.InvariantInfo), float.Parse(m.Groups["y"].Value, NumberFormatInfo.InvariantInfo)));
            return ret;
        }

        /// <summary>
        /// Returns the axis-aligned bounding box in picture coordinates, or an empty rectangle for
        /// no points. Example: (0,0), (4,2) and (1,5) give min (0,0) and max (4,5), so the size is
        /// 4x5.
        /// </summary>
        public RectangleF GetSurroundingRectangle(PaddingAndScale pPadding) {
            var ret = new RectangleF();
            var transformedPoints = pPadding.ToPictureCoordinates(this.Points.ToArray());
            if (transformedPoints != null && transformedPoints.Length > 0) {
                var min = transformedPoints[0];
                var max = transformedPoints[0];
                for (int i = 1; i < transformedPoints.Length; ++i) {
                    if (transformedPoints[i].X < min.X)
                        min.X = transformedPoints[i].X;
                    if (transformedPoints[i].Y < min.Y)
                        min.Y = transformedPoints[i].Y;
                    if (transformedPoints[i].X > max.X)
                        max.X = transformedPoints[i].X;
                    if (transformedPoints[i].Y > max.Y)
                        max.Y = transformedPoints[i].Y;
                }
                ret = new RectangleF(min, new SizeF(max.X - min.X, max.Y - min.Y));
            }
            return ret;
        }

        /// <summary>
        /// Uses the center of the bounding box, not the area centroid: a box at (0,0) sized 4x5
        /// gives (2,2.5). No points gives (0,0).
        /// </summary>
        public override PointF GetCenter(PaddingAndScale pPadding) {
            RectangleF ret = this.GetSurroundingRectangle(pPadding);
            return new PointF(ret.Left + ret.Width / 2, ret.Top + ret.Height / 2);
        }

        private PointF[] GetTranslatedPoints(PaddingAndScale pPadding) {
            var transformedPoints = new PointF[this.Points.Count];
            for (int i = 0; i < transformedPoints.Length; ++i) transformedPoints[i] = pPadding.ToPictureCoordinates(this.Points[i]);
            return transformedPoints;
        }


        private RectangleF[] GetEditorHandles(PaddingAndScale pPadding) {
            return this.GetEditorHandles(this.GetTranslatedPoints(pPadding));
        }

        private RectangleF[] GetEditorHandles(PointF[] pTranslated) {
            return this.GetEditorHandles(pTranslated, new SizeF(7, 7));
        }
        /// <summary>
        /// Centers a square of pSize on each picture-space vertex: vertex (20,30) with size 10x10
        /// gives a rectangle at (15,25). Drawing uses 7x7 handles and hit tests use 10x10.
        /// </summary>
        private RectangleF[] GetEditorHandles(PointF[] pTranslated, SizeF pSize) {
            RectangleF[] editorHandles = new RectangleF[pTranslated.Length];
            for (int i = 0; i < pTranslated.Length; ++i) {
                var offset = new SizeF(-pSize.Width / 2, -pSize.Height / 2);
                editorHandles[i] = new RectangleF(PointF.Add(pTranslated[i], offset), pSize);
            }
            return editorHandles;
        }

        /// <summary>
        /// Handle i sits at the midpoint between point i and the next point, wrapping to point 0.
        /// Points (0,0), (10,0) and (10,10) give (5,0), (10,5) and (5,5).
        /// </summary>
        private RectangleF[] GetNewEditorHandles(PointF[] pTranslated, SizeF pSize) {
            RectangleF[] editorHandles = new RectangleF[pTranslated.Length];
            for (int i = 0; i < pTranslated.Length; ++i) {
                var offset = new SizeF(-pSize.Width / 2, -pSize.Height / 2);
                var newPoint = new PointF((pTranslated[i].X + pTranslated[(i + 1) % pTranslated.Length].X) / 2,
                    (pTranslated[i].Y + pTranslated[(i + 1) % pTranslated.Length].Y) / 2);
                 
                editorHandles[i] = new RectangleF(PointF.Add(newPoint, offset), pSize);
            }
            return editorHandles;
        }

        /// <summary>
        /// A gradient spans the picture-space bounding box and runs from SecondFillColor to
        /// FillColor. A hatch draws SecondFillColor as the pattern over FillColor. Other modes use
        /// the base brush.
        /// </summary>
        protected override Brush GetFillBrush(PaddingAndScale pPadding) {
            switch (this.FillMode) {
                case BRAVEBEX.Windows.Utilities.ShapeFillMode.Gradient:
                    float angle = this.GetGradientAngle(this.GradientMode);
                    RectangleF totalArea = this.GetSurroundingRectangle(pPadding);
                    return new LinearGradientBrush(totalArea, this.SecondFillColor, this.FillColor, angle);
                case BRAVEBEX.Windows.Utilities.ShapeFillMode.Hatch:
                    return new HatchBrush(this.HatchStyle, this.SecondFillColor, this.FillColor);
            }
            return base.GetFillBrush(pPadding);
        }


        /// <summary>
        /// Maps each mode to the angle handed to LinearGradientBrush, in degrees clockwise from the
        /// x axis, where the gradient starts with SecondFillColor; unlisted modes give 0.
        /// </summary>
        private float GetGradientAngle(BRAVEBEX.Windows.Utilities.PolygonGradientMode vGradientMode) {
            switch (vGradientMode) {
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.BottomLeftToTopRight:
                    return 45.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.BottomRightToTopLeft:
                    return 135.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.BottomToTop:
                    return 90.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.LeftToRight:
                    return 180.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.RightToLeft:
                    return 0.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.TopLeftToBottomRight:
                    return 225.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.TopRightToBottomLeft:
                    return 315.0f;
                case BRAVEBEX.Windows.Utilities.PolygonGradientMode.TopToBottom:
                    return 270.0f;

            }
            return 0.0f;
        }
    }
}
