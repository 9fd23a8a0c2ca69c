/*
 * Serves as the abstract base for overlay shapes, keeping fill, outline, text and tooltip settings
 * and raising PropertyChanged whenever a notifying setter stores a different value. Subclasses
 * supply drawing and the center point, and may override hit testing, editing and the mouse hooks.
 * Each of them receives a PaddingAndScale alongside the graphics or mouse data. Mouse clicks and
 * double clicks arrive as MouseEventArgs, are wrapped into ShapeMouseEventArgs and then raised as
 * the shape's own events. The static parsers turn stored text such as "Polygon:[x, y]-[x, y]" into
 * a shape, or "[x, y]" into a PointF.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;
using BRAVEBEX.Windows.Utilities;
using System.Windows.Forms.Design;
using System.Text.RegularExpressions;
using System.ComponentModel;

namespace BRAVEBEX.Diagrams.AreaOverlay
{
    /// <summary>
    /// simple shape object
    /// </summary>
    public abstract class Shape : INotifyPropertyChanged
    {
        /// <summary>
        /// Matches a bracketed pair with an optional minus sign and optional fraction on each
        /// number, with spaces allowed around the comma; for "[12.5, -3]" the x group captures
        /// "12.5" and the y group captures "-3".
        /// </summary>
        public const string COORDINATE_REGEX_PATTERN = @"\[(?<x>(\-)?\d+(.\d+)?)\s*,\s*(?<y>(\-)?\d+(.\d+)?)\]";
        private Pen gOutline;
        private Color gFillColor;
        private Color gSecondFillColor;
        private ShapeFillMode gFillMode;
        private PolygonGradientMode gGradientMode;
        private HatchStyle gHatchStyle;
        private string gText;
        private string gToolTip;
        private PointF gTextOffset;
        private Object gData;

        /// <summary>
        /// indicates if the shape is being edited
        /// </summary>
        public bool IsEditing { get; private set; }

        /// <summary>
        /// Background color for solid filling
        /// </summary>
        public Color FillColor
        {
            get { return gFillColor; }
            set
            {
                // The comparison keeps listeners from being notified when the same value is
                // assigned again; the other notifying setters follow the same pattern.
                if (gFillColor != value)
                {
                    gFillColor = value;
                    // FillColor, SecondFillColor, FillMode, GradientMode and HatchStyle all report
                    // the single name "Fill" rather than their own names, so a listener can react
                    // to any fill change by checking one name.
                    OnPropertyChanged("Fill");
                }
            }
        }

        /// <summary>
        /// Second fill color for gradient filling
        /// </summary>
        public Color SecondFillColor
        {
            get { return gSecondFillColor; }
            set
            {
                if (gSecondFillColor != value)
                {
                    gSecondFillColor = value;
                    OnPropertyChanged("Fill");
                }
            }
        }

        /// <summary>
        /// Fill mode of a shape
        /// </summary>
        public ShapeFillMode FillMode
        {
            get { return gFillMode; }
            set
            {
                if (gFillMode != value)
                {
                    gFillMode = value;
                    OnPropertyChanged("Fill");
                }
            }
        }

        /// <summary>
        /// gradient fill mode if FillMode is set as ShapeFillMode.Gradient
        /// </summary>
        public PolygonGradientMode GradientMode
        {
            get { return gGradientMode; }
            set
            {
                if (gGradientMode != value)
                {
                    gGradientMode = value;
                    OnPropertyChanged("Fill");
                }
            }
        }

        /// <summary>
        /// hatch style for the polygon if FillMode is ShapeFillMode.Hatch
        /// </summary>
        public HatchStyle HatchStyle
        {
            get { return gHatchStyle; }
            set
            {
                if (gHatchStyle != value)
                {
                    gHatchStyle = value;
                    OnPropertyChanged("Fill");
                }
            }
        }

        public Pen Outline
        {
            get { return gOutline; }
            set
            {
                // Pens are compared by reference, so assigning a new Pen with identical color and
                // width still counts as a change and raises "Outline".
                if (gOutline != value)
                {
                    gOutline = value;
                    OnPropertyChanged("Outline");
                }
            }
        }

        /// <summary>
        /// FontBrush, Font and FontOutline are plain auto-properties, so changing them raises no
        /// PropertyChanged event.
        /// </summary>
        public Brush FontBrush
        {
            get; set;
        }

        public Font Font { get; set; }
        public Pen FontOutline { get; set; }

        public string Text
        {
            get { return gText; }
            set
            {
                if (gText != value)
                {
                    gText = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        public string ToolTip
        {
            get { return gToolTip; }
            set
            {
                if (gToolTip != value)
                {
                    gToolTip = value;
                    OnPropertyChanged("ToolTip");
                }
            }
        }

        public PointF TextOffset
        {
            get { return gTextOffset; }
            set
            {
                if (value != gTextOffset)
                {
                    gTextOffset = value;
                    OnPropertyChanged("TextOffset");
                }
            }
        }

        public Object Data
        {
            get { return gData; }
            set
            {
                // Data is typed as object, so this comparison is by reference; two boxed copies of
                // an equal value count as different and raise "Data".
                if (gData != value)
                {
                    gData = value;
                    OnPropertyChanged("Data");
                }
            }
        }

        /// <summary>
        /// Subclasses must implement both members; each receives the PaddingAndScale that the mouse
        /// handlers also take.
        /// </summary>
        public abstract void Draw(Graphics pGraphics, PaddingAndScale pPadding);
        public abstract PointF GetCenter(PaddingAndScale pPadding);

        public event ShapeMouseClickEvent MouseClick;
        public event ShapeMouseClickEvent MouseDoubleClick;

        /// <summary>
        /// Outline is assigned through its setter, but no handler can be attached yet, so no event
        /// is seen; TextOffset already equals PointF.Empty, so that setter stores nothing and
        /// raises nothing.
        /// </summary>
        public Shape()
        {
            Outline = new Pen(Color.Blue, 1.5f);
            TextOffset = PointF.Empty;
        }

        /// <summary>
        /// Returns false for every point unless a subclass overrides it.
        /// </summary>
        public virtual bool HitTest(Point point, PaddingAndScale pPadding)
        {
            return false;
        }

        /// <summary>
        /// Raises "IsEditing" on every call, even when the shape is already in editing mode;
        /// EndEdit behaves the same way.
        /// </summary>
        public virtual void Edit()
        {
            IsEditing = true;
            OnPropertyChanged("IsEditing");
        }

        public virtual void EndEdit()
        {
            IsEditing = false;
            OnPropertyChanged("IsEditing");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string pPropertyName)
        {
            // The null check covers a shape with no subscribers, where invoking the event would
            // throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(pPropertyName));
        }

        #endregion

        #region database conversion methods

        /// <summary>
        /// Converts a string to a shape object
        /// </summary>
        /// <param name="pValue">
        /// a string representation with the following form1: 
        /// 
        /// Polygon:[Point1Lat, Point1Lon]-[Point2Lat, Point2Lon]-...
        /// 
        /// where the first keyword (Polygon) indicates the shape type, and the number of points in[x,y] format: 
        /// 1. Point1
        /// 2. Point2
        /// 3. ...
        /// 4. ...
        /// 
        /// </param>
        /// <returns>
        /// Shape object
        /// </returns>
        public static Shape FromString(string pValue)
        {
            // The pattern is not anchored, so it uses the first "word:rest" it finds;
            // "Polygon:[1,2]-[3,4]" yields type "Polygon" and data "[1,2]-[3,4]". Text with no
            // colon fails the match, and the method returns null.
            Match m = Regex.Match(pValue, @"(?<ShapeType>\w+)\:(?<ShapeData>.+)");
            if (m.Success)
            {
                string lShapeType = m.Groups["ShapeType"].Value;
                string lShapeData = m.Groups["ShapeData"].Value;
                // The match on the type name is case sensitive, so "polygon" falls to the default
                // branch and throws.
                switch (lShapeType)
                {
                    case "Polygon":
                        return Polygon.FromString(lShapeData);
                    default:
                        throw new Exception("Shape type " + lShapeType + " is not supported");
                }
            }
            return null;
        }

        /// <summary>
        /// Returns pDefaultValue for null, empty or unmatched text; otherwise the captured x
        /// becomes X and y becomes Y, whatever the local variable names say.
        /// </summary>
        public static PointF PointFromString(string pText, PointF pDefaultValue)
        {
            if (string.IsNullOrEmpty(pText))
                return pDefaultValue;

            // Only the first bracketed pair is used, and any text around it is ignored.
            Match m = Regex.Match(pText, COORDINATE_REGEX_PATTERN);

            if (m.Success)
            {
                // InvariantInfo makes "." the decimal separator regardless of the current culture,
                // so "[1.5,2]" parses the same way on every machine.
                float lLatitude = float.Parse(m.Groups["x"].Value, NumberFormatInfo.InvariantInfo);
                float lLongitude = float.Parse(m.Groups["y"].Value, NumberFormatInfo.InvariantInfo);
                return new PointF(lLatitude, lLongitude);
            }
            else
                return pDefaultValue;
        }

        /// <summary>
        /// The base implementation ignores its input; subclasses that persist extra data override
        /// it.
        /// </summary>
        public virtual void ReadFromString(string pData)
        {

        }
        #endregion

        /// <summary>
        /// Delegates to the ShapeMouseEventArgs overload, so a subclass that overrides only that
        /// overload still sees clicks from both entry points.
        /// </summary>
        public virtual void OnMouseClick(MouseEventArgs pMouseClickArgs, PaddingAndScale pPadding)
        {
            OnMouseClick(new ShapeMouseEventArgs(this, pMouseClickArgs, pPadding));
        }

        public virtual void OnMouseClick(ShapeMouseEventArgs pArgs)
        {
            if (MouseClick != null)
                MouseClick(this, pArgs);
        }

        public virtual void OnMouseDoubleClick(MouseEventArgs pMouseClickArgs, PaddingAndScale pPadding)
        {
            OnMouseDoubleClick(new ShapeMouseEventArgs(this, pMouseClickArgs, pPadding));
        }

        public virtual void OnMouseDoubleClick(ShapeMouseEventArgs pArgs)
        {
            if (MouseDoubleClick != null)
                MouseDoubleClick(this, pArgs);
        }

        /// <summary>
        /// Up, down and move are empty hooks for subclasses, for example to support dragging while
        /// IsEditing is set.
        /// </summary>
        public virtual void OnMouseUp(MouseEventArgs e, PaddingAndScale pPadding)
        {
            
        }

        public virtual void OnMouseDown(MouseEventArgs e, PaddingAndScale pPadding)
        {

        }

        public virtual void OnMouseMove(MouseEventArgs e, PaddingAndScale pPadding)
        {

        }

        /// <summary>
        /// Treats two nulls as equal, and two SolidBrush objects as equal when their Color values
        /// are equal; any other pairing, including the same hatch or gradient brush instance passed
        /// twice, returns false.
        /// </summary>
        protected bool IsSameBrush(Brush pBrush1, Brush pBrush2)
        {
            if (pBrush1 == null && pBrush2 == null)
                return true;
            else if (pBrush1 != null && pBrush2 != null)
            {
                if (pBrush1 is SolidBrush && pBrush2 is SolidBrush)
                {
                    return ((SolidBrush)pBrush1).Color.Equals(((SolidBrush)pBrush2).Color);
                }
                else
                    return false;
            }
            return false;
        }
        /// <summary>
        /// The base version uses only FillColor and ignores FillMode, SecondFillColor, GradientMode
        /// and HatchStyle; it builds a new SolidBrush on each call.
        /// </summary>
        protected virtual Brush GetFillBrush(PaddingAndScale pPadding)
        {
            return new SolidBrush(FillColor);
        }
    }
}
