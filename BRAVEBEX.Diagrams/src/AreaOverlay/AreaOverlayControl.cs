/*
 * Shows a picture zoomed inside the panel and draws shapes over it, where each shape is built from
 * one row of a bound shape list through configurable field names. A second, optional image list
 * supplies the picture bytes, matched to rows by a key. TryDataBinding gets the currency managers
 * for both sources and subscribes to them. It then clears the shape cache, which the Shapes getter
 * rebuilds from the rows on its next read. Mouse events are turned into hit tests using the zoom
 * padding and scale. Clicking or hovering moves the list's current position, which updates
 * outlines and selects the matching image. Edits made on a shape are written back to its row, and
 * binding is held off until EndInit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Design;
using System.IO;

using BRAVEBEX.Windows.Utilities;

namespace BRAVEBEX.Diagrams.AreaOverlay
{
  /// <summary>
  /// A panel holding the zoomed picture and three navigation buttons. ISupportInitialize lets
  /// designer code set many binding properties without rebinding after each one.
  /// </summary>
  public class AreaOverlayControl : Panel, ISupportInitialize
  {
    /// <summary>
    /// Docked to fill the panel with Zoom sizing. All hit tests, painting and tooltip positions use
    /// this box's client coordinates.
    /// </summary>
    private PictureBox gPicture;
    private AreaOverlayButton vMoveRootButton;
    private AreaOverlayButton vMoveUpButton;
    private AreaOverlayButton vMoveDownButton;

    // properties
    private Object gData;
    /// <summary>
    /// Names of properties on each shape row. Each is looked up case-insensitively through the
    /// row's property descriptors. An empty name, or a name that is not found, leaves that part of
    /// the shape at its default.
    /// </summary>
    private String gShapeDataFieldName;
    private String gShapeFillFieldName;
    private String gShapeFill2FieldName;
    private String gShapeFillModeFieldName;
    private String gShapeFillSubModeFieldName;
    private String gShapeTextFieldName;
    private String gShapeToolTipFieldName;
    /// <summary>
    /// Together with the key field name, defines the hierarchy used by the navigation buttons: a
    /// row's parent is the first row whose key equals this row's parent-key value.
    /// </summary>
    private String gKeyFieldName;
    private String gParentKeyFieldName;
    /// <summary>
    /// Source of picture rows. Each row holds a key and image bytes, and is selected by matching
    /// the current shape row's image key.
    /// </summary>
    private Object gImageData;

    // event handlers
    private ListChangedEventHandler gListChangedHandler;
    /// <summary>
    /// Kept in fields so that the same delegate instances can be detached from a manager when
    /// TryDataBinding replaces it.
    /// </summary>
    private EventHandler gShapesPositionChangedHandler;
    private EventHandler gImagesPositionChangedHandler;

    // data binding
    private CurrencyManager gShapeDataManager;
    /// <summary>
    /// Manager over the picture rows. Its current row supplies both the displayed image and the
    /// image name that filters the visible shapes.
    /// </summary>
    private CurrencyManager gImagesDataManager;

    private bool gAllowEdit;
    /// <summary>
    /// The shape currently in edit mode. While it is editing, every mouse move goes to it instead
    /// of to the nearest shape.
    /// </summary>
    private Shape gEditingShape;
    private bool gShowGrid;
    private int gGridSize;
    private Pen gGridPen;
    /// <summary>
    /// One ToolTip serves both the buttons and the shapes. For shape tips, its Tag records which
    /// shape the tip is currently shown for.
    /// </summary>
    private ToolTip gToolTip = new ToolTip();
    /// <summary>
    /// Mouse position where the shape tip was last shown. The tip is shown again only when the
    /// mouse moves more than 5 pixels from it or onto another shape.
    /// </summary>
    private Point gToolTipLocation;
    private String gImageDataKeyFieldName;
    private String gImageDataFieldName;
    /// <summary>
    /// True while vShape_Changed writes a shape's change into its row, so that the resulting
    /// ItemChanged notification does not rebuild that same shape.
    /// </summary>
    private bool gShapeIsChanging = false;
    /// <summary>
    /// While true, TryDataBinding does nothing. The constructor sets it and only EndInit clears it,
    /// so EndInit must be called before any binding takes effect.
    /// </summary>
    private bool gIsInitializing;

    public event ShapeMouseClickEvent ShapeClicked;
    public event ShapeMouseClickEvent ShapeDoubleClicked;
    public event ShapeMouseHoverEvent ShapeMouseHover;
    public event ShowToolTipEvent ShowToolTip;

    /// <summary>
    /// Builds the child controls, then assigns defaults. The property setters run after gPicture
    /// exists because several of them call gPicture.Refresh.
    /// </summary>
    public AreaOverlayControl()
    {

      // Set first so that the default assignments below cannot start binding.
      this.gIsInitializing = true;

      gPicture = new PictureBox();
      gPicture.Dock = DockStyle.Fill;
      gPicture.SizeMode = PictureBoxSizeMode.Zoom;

      gPicture.Paint += new PaintEventHandler(gPicture_Paint);
      gPicture.MouseMove += new MouseEventHandler(gPicture_MouseMove);
      gPicture.MouseClick += new MouseEventHandler(gPicture_MouseClick);
      gPicture.MouseDoubleClick += new MouseEventHandler(gPicture_MouseDoubleClick);
      gPicture.MouseDown += new MouseEventHandler(gPicture_MouseDown);
      gPicture.MouseUp += new MouseEventHandler(gPicture_MouseUp);

      // The three buttons sit side by side at x = 0, 20 and 40, each 18 pixels square, on top of
      // the picture.
      vMoveRootButton = new AreaOverlayButton();
      vMoveRootButton.Location = new Point(0, 5);
      vMoveRootButton.Size = new Size(18, 18);
      vMoveRootButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      vMoveRootButton.Image = Properties.Resources.bullet_arrow_top;
      vMoveRootButton.Click += new EventHandler(vMoveRootButton_Click);
      gToolTip.SetToolTip(vMoveRootButton, "Go to root");
      
      vMoveUpButton = new AreaOverlayButton();
      vMoveUpButton.Location = new Point(20, 5);
      vMoveUpButton.Size = new Size(18, 18);
      vMoveUpButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      vMoveUpButton.Image = Properties.Resources.bullet_arrow_up;
      vMoveUpButton.Click += new EventHandler(vMoveUpButton_Click);
      gToolTip.SetToolTip(vMoveUpButton, "Go up one level");

      vMoveDownButton = new AreaOverlayButton();
      vMoveDownButton.Location = new Point(40, 5);
      vMoveDownButton.Size = new Size(18, 18);
      vMoveDownButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
      vMoveDownButton.Image = Properties.Resources.bullet_arrow_down;
      vMoveDownButton.Click += new EventHandler(vMoveDownButton_Click);
      gToolTip.SetToolTip(vMoveDownButton, "Go down one level");

      this.ImageOffset = new PointF(0, 0);
      this.ImageSize = new SizeF(100, 100);
      this.SnapToGrid = false;

      // GridSize rejects values below 1, and the paint loop steps by this value, so it starts at a
      // positive size.
      this.GridSize = 5;
      this.ShowGrid = false;
      this.GridPen = new Pen(new SolidBrush(Color.FromArgb(100, Color.DarkBlue)));
      this.ToolTipOffset = new Point(7, 20);
      // Delegates are created once here, then attached and detached by TryDataBinding as the
      // managers change.
      this.gListChangedHandler = new ListChangedEventHandler(gShapeDataManager_ListChanged);
      this.gShapesPositionChangedHandler = new EventHandler(gShapeDataManager_PositionChanged);
      this.gImagesPositionChangedHandler = new EventHandler(gImagesDataManager_PositionChanged);
      this.ShapeTextFontBrush = Brushes.Black;
      this.ShapeTextFont = new Font("Arial", 10.5f);
      this.ShapeTextFontOutline = new Pen(Color.FromArgb(120, Color.White), 3.0f) { LineJoin = LineJoin.Round };
      // The buttons come before the picture in the collection, which puts them in front of the
      // docked picture in z-order so they stay visible and clickable.
      this.Controls.AddRange(new Control[] { this.vMoveDownButton, this.vMoveUpButton, this.vMoveRootButton, this.gPicture });
    }

    private void vMoveRootButton_Click(object sender, EventArgs e)
    {
      MoveRoot();
    }

    private void vMoveDownButton_Click(object sender, EventArgs e)
    {
      MoveDown();
    }

    private void vMoveUpButton_Click(object sender, EventArgs e)
    {
      MoveUp();
    }

    public Image Image
    {
      get { return gPicture.Image; }
      set
      {
        gPicture.Image = value;
      }
    }

    /// <summary>
    /// Relies on Shapes being kept parallel to the rows, so that the manager's position is also the
    /// shape's index. Returns null when nothing is bound or the list has no current row (position
    /// -1).
    /// </summary>
    public Shape CurrentShape
    {
      get
      {
        if (gShapeDataManager != null && gShapeDataManager.Position >= 0)
          return Shapes[gShapeDataManager.Position]; 
        else
          return null;
      }
    }

    public Pen DefaultOutline
    { get; set; }

    public Pen SelectedOutline
    { get; set; }

    public PointF ImageOffset
    { get; set; }

    public SizeF ImageSize
    { get; set; }

    private ShapeCollection gShapes;
    /// <summary>
    /// Built lazily. ResetShapes sets gShapes to null, and the next read rebuilds one shape per row
    /// through CreateShapes.
    /// </summary>
    public ShapeCollection Shapes
    {
      get
      {
        if (gShapes == null) 
          CreateShapes();
        return gShapes;
      }
    }

    public Brush ShapeTextFontBrush
    { get; set; }

    public Font ShapeTextFont
    { get; set; }

    public Pen ShapeTextFontOutline
    { get; set; }

    /// <summary>
    /// Turning editing off ends the edit of any shape still editing and clears gEditingShape.
    /// Turning it on starts no edit by itself.
    /// </summary>
    public bool AllowEdit
    {
      get { return gAllowEdit; }
      set
      {
        if (value != gAllowEdit)
        {
          gAllowEdit = value;
          if (!value)
          {
            foreach (Shape vShape in Shapes)
            {
              if (vShape.IsEditing)
              {
                vShape.EndEdit();
                gEditingShape = null;
              }
            }
          }
        }
      }
    }

    public bool SnapToGrid
    { get; set; }

    /// <summary>
    /// Values of zero or below are ignored, which keeps the paint loop's step positive. A change
    /// repaints the grid at once.
    /// </summary>
    public int GridSize
    {
      get { return gGridSize; }
      set
      {
        if (value != gGridSize && value > 0)
        {
          gGridSize = value;
          this.Invalidate();
          gPicture.Refresh();
        }
      }

    }

    public bool ShowGrid
    {
      get { return gShowGrid; }
      set
      {
        if (value != gShowGrid)
        {
          gShowGrid = value;
          this.Invalidate();
          gPicture.Refresh();
        }
      }
    }

    public Pen GridPen
    {
      get { return gGridPen; }
      set
      {
        if (value != gGridPen)
        {
          gGridPen = value;
          this.Invalidate();
          gPicture.Refresh();
        }
      }
    }

    /// <summary>
    /// Assigning rebinds even when the value is unchanged. Only a source that implements
    /// ICurrencyManagerProvider, such as a BindingSource, yields shapes; any other value leaves the
    /// control with no shape manager.
    /// </summary>
    [
    TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design"),
      RefreshProperties(RefreshProperties.Repaint)
    ]
    public object DataSource
    {
      get { return gData; }
      set
      {
        gData = value;
        TryDataBinding();
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeDataFieldName
    {
      get { return gShapeDataFieldName; }
      set
      {
        if (gShapeDataFieldName != value)
        {
          gShapeDataFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeFillFieldName
    {
      get { return gShapeFillFieldName; }
      set
      {
        if (gShapeFillFieldName != value)
        {
          gShapeFillFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeFill2FieldName
    {
      get { return gShapeFill2FieldName; }
      set
      {
        if (gShapeFill2FieldName != value)
        {
          gShapeFill2FieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeFillModeFieldName
    {
      get { return gShapeFillModeFieldName; }
      set
      {
        if (gShapeFillModeFieldName != value)
        {
          gShapeFillModeFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeFillSubModeFieldName
    {
      get { return gShapeFillSubModeFieldName; }
      set
      {
        if (gShapeFillSubModeFieldName != value)
        {
          gShapeFillSubModeFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeTextFieldName
    {
      get { return gShapeTextFieldName; }
      set
      {
        if (gShapeTextFieldName != value)
        {
          gShapeTextFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeToolTipFieldName
    {
      get { return gShapeToolTipFieldName; }
      set
      {
        if (gShapeToolTipFieldName != value)
        {
          gShapeToolTipFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string KeyFieldName
    {
      get { return gKeyFieldName; }
      set
      {
        if (gKeyFieldName != value)
        {
          gKeyFieldName = value;
          TryDataBinding();
        }
      }
    }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ParentKeyFieldName
    {
      get { return gParentKeyFieldName; }
      set
      {
        if (gParentKeyFieldName != value)
        {
          gParentKeyFieldName = value;
          TryDataBinding();
        }
      }
    }

    /// <summary>
    /// Accepts either an ICurrencyManagerProvider or any IEnumerable; the latter is wrapped in a
    /// new BindingSource on each rebind.
    /// </summary>
    [
      TypeConverter("System.Windows.Forms.Design.DataSourceConverter, System.Design"),
      RefreshProperties(RefreshProperties.Repaint)
    ]
    public object ImageDataSource
    {
      get { return gImageData; }
      set
      {
        gImageData = value;
        TryDataBinding();
      }
    }

    /// <summary>
    /// Unlike the shape field names, this setter rebinds even when the value is unchanged.
    /// </summary>
    public string ImageDataKeyFieldName
    {
      get { return gImageDataKeyFieldName; }
      set
      {
        gImageDataKeyFieldName = value;
        TryDataBinding();
      }
    }

    public string ImageDataFieldName
    {
      get { return gImageDataFieldName; }
      set
      {
        gImageDataFieldName = value;
        TryDataBinding();
      }
    }

    /// <summary>
    /// A plain property: setting it does not rebind. It is read on every GetCurrentShapes and
    /// RefreshImage call, so a change shows on the next paint or position change.
    /// </summary>
    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string ShapeImageKeyFieldName
    { get; set; }

    [
      DefaultValue(""),
      Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor)),
      TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"),
    ]
    public string TextOffsetFieldName { get; set; }

    /// <summary>
    /// Returns the shapes that belong to the current image: those whose row's image-key value
    /// equals the current image name, compared without case. If there is no image name or no such
    /// key field, every shape is returned. For example, with image "Floor1", rows keyed "floor1"
    /// and "Floor2" give only the first shape. Any exception stops the scan and returns the shapes
    /// gathered so far.
    /// </summary>
    private Shape[] GetCurrentShapes()
    {
      List<Shape> vRet = new List<Shape>();

      try
      {
        for (int i = 0; i < Shapes.Count; i++)
        {
          bool vAdd = true;
          String vName = GetCurrentImageName();
          // The Count > i test guards against Shapes and the bound list differing in length while
          // the list is being changed.
          if (vName != null && gShapeDataManager != null && gShapeDataManager.Current != null && gShapeDataManager.Count > i)
          {
            PropertyDescriptorCollection vProperties = gShapeDataManager.GetItemProperties();
            PropertyDescriptor vShapeImageKeyField = vProperties.Find(this.ShapeImageKeyFieldName, true);
            if (vShapeImageKeyField != null)
            {
              string vShapeName = vShapeImageKeyField.GetValue(gShapeDataManager.List[i]) as string;
              vAdd = string.Compare(vName, vShapeName, true) == 0;
            }
          }
          if (vAdd)
            vRet.Add(Shapes[i]);
        }
      }
      catch { }

      return vRet.ToArray();
    }

    /// <summary>
    /// Reads the key of the image list's current row. Returns null when there is no image manager,
    /// it is empty, there is no current row, the key field is not found, or the value is not a
    /// string.
    /// </summary>
    private string GetCurrentImageName()
    {
      if (gImagesDataManager != null && gImagesDataManager.Count > 0 && gImagesDataManager.Current != null)
      {
        PropertyDescriptorCollection vProperties = gImagesDataManager.GetItemProperties();
        PropertyDescriptor vImageKeyField = vProperties.Find(this.ImageDataKeyFieldName, true);
        if (vImageKeyField != null)
        {
          String vName = vImageKeyField.GetValue(gImagesDataManager.Current) as String;
          return vName;
        }
        else return null;
      }
      else return null;
    }

    /// <summary>
    /// Reconnects to the current data sources, then drops and rebuilds the shape cache and
    /// repaints. Every failure is swallowed, so a bad source simply leaves whatever state had been
    /// reached.
    /// </summary>
    private void TryDataBinding()
    {
      Debug.WriteLine("TryDataBinding");

      if (gIsInitializing) return;

      try
      {

        // The navigation buttons are shown only when both the key and parent-key field names are
        // set.
        vMoveRootButton.Visible = 
        vMoveDownButton.Visible =
        vMoveUpButton.Visible = !string.IsNullOrEmpty(this.ParentKeyFieldName) && !string.IsNullOrEmpty(this.KeyFieldName);

        CurrencyManager vNewShapeDataManager = null;
        CurrencyManager vNewImageDataManager = null;
        try
        {
          // A DataSource without a currency manager yields null here, and the code below then
          // detaches the previous shape manager.
          if (DataSource is ICurrencyManagerProvider)
            vNewShapeDataManager = ((ICurrencyManagerProvider)DataSource).CurrencyManager;

          if (ImageDataSource is ICurrencyManagerProvider)
            vNewImageDataManager = ((ICurrencyManagerProvider)ImageDataSource).CurrencyManager;
          else if (ImageDataSource is IEnumerable)
          {
            // A fresh BindingSource gives a new manager on each call, so an enumerable image
            // source is re-subscribed every time this runs.
            BindingSource vBindingSource = new BindingSource(ImageDataSource, (string)null);
            vNewImageDataManager = vBindingSource.CurrencyManager;
          }

        }
        catch (ArgumentException)
        {
          // An ArgumentException from either source aborts before anything is changed, so the
          // previous managers and shapes stay in place.
          return;
        }

        // A null new image manager does not replace an existing one; only a different non-null
        // manager takes over.
        if (vNewImageDataManager != null && vNewImageDataManager != gImagesDataManager)
        {
          if (gImagesDataManager != null)
          {
            gImagesDataManager.PositionChanged -= gImagesPositionChangedHandler;
          }
          gImagesDataManager = vNewImageDataManager;
          gImagesDataManager.PositionChanged += gImagesPositionChangedHandler;
        }

        if (vNewShapeDataManager != gShapeDataManager)
        {
          if (gShapeDataManager != null)
          {
            gShapeDataManager.ListChanged -= gListChangedHandler;
            gShapeDataManager.PositionChanged -= gShapesPositionChangedHandler;
          }
          gShapeDataManager = vNewShapeDataManager;
          if (gShapeDataManager != null)
          {
            gShapeDataManager.ListChanged += gListChangedHandler;
            gShapeDataManager.PositionChanged += gShapesPositionChangedHandler;
          }
        }

        // Clears shapes and picks the image for the current row. The shapes themselves are rebuilt
        // on the next read of Shapes, for example during the repaint below.
        ResetShapes();

        Invalidate();
        Refresh();

      }
      catch
      {

      }
    }

    /// <summary>
    /// Turns one row into a shape. If the data field is unset or empty, an EmptyShape is returned
    /// with no row, text or colors attached. Otherwise the shape is parsed from the data string and
    /// gets its text, offset, tooltip, font settings, fill and default outline from the control and
    /// the row.
    /// </summary>
    private Shape CreateShape(Object vRow)
    {
      Stopwatch vStopwatch = new Stopwatch();
      vStopwatch.Start();

      Shape vShape = new EmptyShape();

      PropertyDescriptorCollection vProperties = gShapeDataManager.GetItemProperties();
      PropertyDescriptor vDataField = string.IsNullOrEmpty(this.ShapeDataFieldName) ? null : vProperties.Find(this.ShapeDataFieldName, true);
      PropertyDescriptor vFillField = string.IsNullOrEmpty(this.ShapeFillFieldName) ? null : vProperties.Find(this.ShapeFillFieldName, true);
      PropertyDescriptor vFill2Field = string.IsNullOrEmpty(this.ShapeFill2FieldName) ? null : vProperties.Find(this.ShapeFill2FieldName, true);
      PropertyDescriptor vFillModeField = string.IsNullOrEmpty(this.ShapeFillModeFieldName) ? null : vProperties.Find(this.ShapeFillModeFieldName, true);
      PropertyDescriptor vFillSubModeField = string.IsNullOrEmpty(this.ShapeFillSubModeFieldName) ? null : vProperties.Find(this.ShapeFillSubModeFieldName, true);
      PropertyDescriptor vTextField = string.IsNullOrEmpty(this.ShapeTextFieldName) ? null : vProperties.Find(this.ShapeTextFieldName, true);
      PropertyDescriptor vToolTipField = string.IsNullOrEmpty(this.ShapeToolTipFieldName) ? null : vProperties.Find(this.ShapeToolTipFieldName, true);
      PropertyDescriptor vTextOffsetField = string.IsNullOrEmpty(this.TextOffsetFieldName) ? null : vProperties.Find(this.TextOffsetFieldName, true);

      string vData = vDataField == null ? null : vDataField.GetValue(vRow) as string;
      string vFill = vFillField == null ? null : vFillField.GetValue(vRow) as string;
      string vFill2 = vFill2Field == null ? null : vFill2Field.GetValue(vRow) as string;
      string vFillMode = vFillModeField == null ? null : vFillModeField.GetValue(vRow) as string;
      string vSubFillMode = vFillSubModeField == null ? null : vFillSubModeField.GetValue(vRow) as string;

      if (!string.IsNullOrEmpty(vData))
      {
        vShape = Shape.FromString(vData);
        vShape.Data = vRow;
        if (vTextField != null)
          vShape.Text = vTextField.GetValue(vRow) as string;
        if (vTextOffsetField != null)
          vShape.TextOffset = Shape.PointFromString(vTextOffsetField.GetValue(vRow) as String, PointF.Empty);
        if (vToolTipField != null)
          vShape.ToolTip = vToolTipField.GetValue(vRow) as string;
        vShape.FontBrush = this.ShapeTextFontBrush;
        vShape.Font = this.ShapeTextFont;
        vShape.FontOutline = this.ShapeTextFontOutline;

        // Color and mode parsing shares one try block, so a failure part way leaves the later fill
        // settings at the shape's defaults.
        try
        {
          vShape.FillColor = ColorHelper.ColorFromString(vFill);
          vShape.SecondFillColor = ColorHelper.ColorFromString(vFill2);
          // The fill mode falls back to UserFill. The sub-mode is read only for the exact strings
          // "Gradient" or "Hatch"; this comparison is case-sensitive, while EnumFromString ignores
          // case.
          vShape.FillMode = EnumFromString(vFillMode, ShapeFillMode.UserFill);
          if (vFillMode == "Gradient")
            vShape.GradientMode = EnumFromString(vSubFillMode, PolygonGradientMode.ForwardDiagonal);
          if (vFillMode == "Hatch")
            vShape.HatchStyle = EnumFromString(vSubFillMode, HatchStyle.BackwardDiagonal);
        }
        catch
        { }


        // Every new shape starts with the default outline. gShapeDataManager_PositionChanged later
        // swaps in SelectedOutline for the current row.
        vShape.Outline = this.DefaultOutline;
      }

      vStopwatch.Stop();

      return vShape;

    }

    private PointF[] ToPictureCoordinates(PointF[] pPoints)
    {
      PaddingAndScale vPadding = GetPaddingAndScale();
      PointF[] vRet = new PointF[pPoints.Length];

      for (int i = 0; i < vRet.Length; i++)
        vRet[i] = vPadding.ToPictureCoordinates(pPoints[i]);

      return vRet;

    }

    /// <summary>
    /// Inserts at the row's own index, which keeps Shapes parallel to the bound list. It also hooks
    /// vShape_Changed so that edits flow back to the row.
    /// </summary>
    private void AddItem(int i)
    {
      Object vRow = gShapeDataManager.List[i];

      Shape vShape = CreateShape(vRow);
      vShape.PropertyChanged += new PropertyChangedEventHandler(vShape_Changed);

      Shapes.Insert(i, vShape);
    }

    /// <summary>
    /// Replaces the shape at index i with one rebuilt from its row, moving the write-back handler
    /// from the old shape to the new one.
    /// </summary>
    private void UpdateItem(int i)
    {
      if (gShapeIsChanging)
        return; // don't update own updates

      // A count mismatch means Shapes is out of step with the list and will be rebuilt, so one
      // index cannot be patched safely.
      if (Shapes.Count != gShapeDataManager.Count)
        return; // refresh already called shape needs update

      Object vRow = gShapeDataManager.List[i];

      Shape vShape = CreateShape(vRow);

      // Removal works with a freshly created delegate because delegates compare equal when they
      // share the same target and method.
      Shapes[i].PropertyChanged -= new PropertyChangedEventHandler(vShape_Changed);
      Shapes[i] = vShape;
      Shapes[i].PropertyChanged += new PropertyChangedEventHandler(vShape_Changed);

    }

    /// <summary>
    /// Keeps Shapes parallel to the list when the manager reports a deleted row at this index.
    /// </summary>
    private void DeleteItem(int i)
    {
      Shapes.RemoveAt(i);
    }

    /// <summary>
    /// Parses an enum member by name, ignoring case. Null, empty or unknown text returns pDefault,
    /// because the parse exception is swallowed. For example, "cross" gives HatchStyle.Cross and
    /// "nonsense" gives the default.
    /// </summary>
    private T EnumFromString<T>(string pValue, T pDefault)
    {
      T vRet = pDefault;
      try
      {
        if (!string.IsNullOrEmpty(pValue))
          vRet = (T)Enum.Parse(typeof(T), pValue, true);
      }
      catch { }
      return vRet;
    }

    /// <summary>
    /// Reproduces the PictureBox Zoom layout: one uniform scale that fits the image, with the spare
    /// space split evenly on the axis that is not filled. For example, a 400x200 box with a 100x100
    /// image gives scale 200/100 = 2 and X padding (400-200)/2 = 100. Returns null when there is no
    /// image, and the mouse handlers check for that.
    /// </summary>
    private PaddingAndScale GetPaddingAndScale()
    {
      if (Image != null)
      {
        PointF vPadding = new PointF();

        float vScale = 1;
        // When the box is proportionally wider than the image, height limits the scale and the
        // padding goes left and right; otherwise width limits it and the padding goes top and
        // bottom.
        if ((float)gPicture.Width / (float)gPicture.Height > (float)Image.Width / (float)Image.Height)
        {
          vScale = (float)gPicture.Height / (float)Image.Height;
          vPadding.X = (gPicture.Width - vScale * Image.Width) / 2;
        }
        else
        {
          vScale = (float)gPicture.Width / (float)Image.Width;
          vPadding.Y = (gPicture.Height - vScale * Image.Height) / 2;
        }

        return new PaddingAndScale()
        {
          Padding = vPadding,
          Scale = vScale,
          ImageSize = (SizeF)Image.Size,
          WorldSize = this.ImageSize,
          GridSize = this.GridSize,
          SnapToGrid = this.SnapToGrid
        };
      }
      else
        return null;
    }

    /// <summary>
    /// Discards all shapes so that the Shapes getter rebuilds them, and reloads the image for the
    /// current row.
    /// </summary>
    private void ResetShapes()
    {
      this.SuspendLayout();

      if (gShapes != null)
      {
        // The handler is detached before Clear, so clearing this discarded collection does not
        // trigger its own repaint.
        gShapes.ListChanged -= new ListChangedEventHandler(gShapes_ListChanged);
        gShapes.Clear();
        gShapes = null;
      }

      RefreshImage();

      this.ResumeLayout();
      Invalidate();
      Refresh();
    }

    /// <summary>
    /// gShapes is assigned before the loop, so the Shapes getter inside AddItem sees a non-null
    /// collection and does not re-enter here. The change handler is attached only after loading, so
    /// the initial inserts do not each cause a repaint.
    /// </summary>
    private void CreateShapes()
    {
      this.SuspendLayout();

      gShapes = new ShapeCollection();
      
      if (gShapeDataManager != null)
      {
        for (int i = 0; i < gShapeDataManager.Count; i++)
        {
          AddItem(i);
        }
      }

      gShapes.ListChanged += new ListChangedEventHandler(gShapes_ListChanged);
      this.ResumeLayout();
      Invalidate();
      Refresh();

    }

    /// <summary>
    /// Returns the index of the first row whose pThisField value equals vRow's pOtherField value,
    /// or -1 if either name is empty or nothing matches. Rows with a null value are skipped, and a
    /// null target never matches. Values are compared with CompareTo when both are IComparable, and
    /// with Equals otherwise. For example, with key "Id", parent key "ParentId" and a row {Id 5,
    /// ParentId 2}, passing (Id, ParentId) finds the row with Id 2.
    /// </summary>
    private int GetFirstMatchIndex(String pThisField, String pOtherField, Object vRow)
    {
      if (!string.IsNullOrEmpty(pThisField) && !string.IsNullOrEmpty(pOtherField)) 
      {
        PropertyDescriptorCollection vProperties = gShapeDataManager.GetItemProperties();
        PropertyDescriptor vThisField = vProperties.Find(pThisField, true);
        PropertyDescriptor vOtherField = vProperties.Find(pOtherField, true);

        Object vOtherValue = vOtherField.GetValue(vRow);

        for (int i = 0; i < gShapeDataManager.Count; i++)
        {
          Object vCheckMatch = vThisField.GetValue(gShapeDataManager.List[i]);
          if (vCheckMatch != null)
          {
            if (vCheckMatch is IComparable && vOtherValue is IComparable)
            {
              if (((IComparable)vCheckMatch).CompareTo(vOtherValue) == 0)
              {
                return i;
              }
            }
            else if (vCheckMatch.Equals(vOtherValue))
              return i;
          }
        }
      }
      return -1;
    }

    /// <summary>
    /// Moves the shape list's position to the first match for the current row. Nothing changes when
    /// there is no current row or no match.
    /// </summary>
    private void SelectFirstMatch(String pThisField, String pOtherField)
    {
      if (gShapeDataManager.List != null && gShapeDataManager.Position >= 0)
      {
        int vOtherKeyIndex = GetFirstMatchIndex(pThisField, pOtherField, gShapeDataManager.Current);
        if (vOtherKeyIndex >= 0)
          gShapeDataManager.Position = vOtherKeyIndex;
      }
    }

    /// <summary>
    /// A left click selects the clicked shape's row; the position change then updates outlines and
    /// the image. With editing allowed, every other shape's edit ends before this one starts, so at
    /// most one shape is edited through this path. ShapeClicked is raised for any button.
    /// </summary>
    protected void OnShapeClicked(Shape pShape, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        if (gShapeDataManager != null)
        {
          int vIndex = Shapes.IndexOf(pShape);
          gShapeDataManager.Position = vIndex;
        }

        if (this.AllowEdit)
        {

          foreach (Shape vOtherShape in this.Shapes)
          {
            if (vOtherShape != pShape && vOtherShape.IsEditing)
            {
              gEditingShape = null;
              vOtherShape.EndEdit();
            }
          }

          if (!pShape.IsEditing)
          {
            pShape.Edit();
            gEditingShape = pShape;
          }

          

        }
      }
      if (ShapeClicked != null)
        ShapeClicked(this, new ShapeMouseEventArgs(pShape, e, GetPaddingAndScale()));
    }

    protected void OnShapeDoubleClicked(Shape pShape, MouseEventArgs e)
    {
      if (ShapeDoubleClicked != null)
        ShapeDoubleClicked(this, new ShapeMouseEventArgs(pShape, e, GetPaddingAndScale()));
    }

    /// <summary>
    /// Hovering selects the shape's row just as a left click does, before raising ShapeMouseHover.
    /// </summary>
    protected void OnShapeHover(Shape pShape, MouseEventArgs e)
    {
      if (gShapeDataManager != null)
      {
        int vIndex = Shapes.IndexOf(pShape);
        gShapeDataManager.Position = vIndex;
      }
      if (ShapeMouseHover != null)
        ShapeMouseHover(this, new ShapeMouseEventArgs(pShape, e, GetPaddingAndScale()));
    }

    /// <summary>
    /// Requires an image; with none, GetPaddingAndScale returns null and the call throws.
    /// </summary>
    public PointF ToWorldCoordinates(Point pImagePoint)
    {
      return GetPaddingAndScale().ToWorldCoordinates(pImagePoint);
    }

    public Point ToolTipOffset { get; set; }
    
    /// <summary>
    /// Goes to the parent row, the first row whose key equals the current row's parent key.
    /// </summary>
    public void MoveUp()
    {
      SelectFirstMatch(this.KeyFieldName, this.ParentKeyFieldName);
    }

    /// <summary>
    /// Goes to the first child row, whose parent key equals the current row's key.
    /// </summary>
    public void MoveDown()
    {
      SelectFirstMatch(this.ParentKeyFieldName, this.KeyFieldName);
    }

    /// <summary>
    /// Follows parent links until no parent is found, then selects the last row reached. The seen
    /// set stops the walk if the links form a loop. For example, with C -&gt; B -&gt; A and A's
    /// parent key null, starting at C reaches B, then A, and A has no parent, so A is selected.
    /// Nothing moves when the current row has no parent.
    /// </summary>
    public void MoveRoot()
    {
      if (gShapeDataManager.List != null && gShapeDataManager.Position >= 0) 
      {
        int vIndex = GetFirstMatchIndex(this.KeyFieldName, this.ParentKeyFieldName, gShapeDataManager.Current);
        int vRoot = -1;
        HashSet<int> vSeen = new HashSet<int>();
        while (vIndex >= 0 && vSeen.Add(vIndex))
        {
          vRoot = vIndex;

          Object vRow = gShapeDataManager.List[vIndex];

          vIndex = GetFirstMatchIndex(this.KeyFieldName, this.ParentKeyFieldName, vRow);
        }
        if (vRoot >= 0)
          gShapeDataManager.Position = vRoot;
      }
    }

    /// <summary>
    /// True when the current row has at least one child. It is used to enable the down button on
    /// each paint.
    /// </summary>
    public bool CanMoveDown()
    {
      if (gShapeDataManager.List != null && gShapeDataManager.Position >= 0)
        return GetFirstMatchIndex(this.ParentKeyFieldName, this.KeyFieldName, gShapeDataManager.Current) >= 0;
      else
        return false;
    }

    /// <summary>
    /// True when the current row has a parent. The root button shares this result, because a
    /// different root exists only when a parent does.
    /// </summary>
    public bool CanMoveUp()
    {
      if (gShapeDataManager.List != null && gShapeDataManager.Position >= 0)
        return GetFirstMatchIndex(this.KeyFieldName, this.ParentKeyFieldName, gShapeDataManager.Current) >= 0;
      else
        return false;
    }

    /// <summary>
    /// An editing shape receives the mouse-up even when the pointer is no longer over it, so a drag
    /// that ends outside the shape still finishes.
    /// </summary>
    private void gPicture_MouseUp(object sender, MouseEventArgs e)
    {
      PaddingAndScale vPadding = GetPaddingAndScale();
      if (vPadding != null)
      {
        Shape[] vShapes = GetCurrentShapes();
        foreach (Shape vShape in vShapes)
        {
          if (vShape.IsEditing || (vShape.HitTest(e.Location, vPadding)))
          {
            vShape.OnMouseUp(e, vPadding);
          }
        }
      }
    }

    /// <summary>
    /// Every visible shape under the pointer gets the mouse-down, not just the nearest one. A left
    /// press that hits no shape ends any edit in progress.
    /// </summary>
    private void gPicture_MouseDown(object sender, MouseEventArgs e)
    {
      PaddingAndScale vPadding = GetPaddingAndScale();
      bool vDone = false;
      if (vPadding != null)
      {
        Shape[] vShapes = GetCurrentShapes();
        foreach (Shape vShape in vShapes)
        {
          if (vShape.HitTest(e.Location, vPadding))
          {
            vShape.OnMouseDown(e, vPadding);
            vDone = true;
          }
        }
      }
      if (!vDone)
      {
        foreach (Shape vShape in GetCurrentShapes())
        {
          if (vShape.IsEditing && e.Button == System.Windows.Forms.MouseButtons.Left)
          {
            vShape.EndEdit();
            gEditingShape = null;
          }
        }
      }
    }

    /// <summary>
    /// The control's own MouseClick is raised first; then only the nearest hit shape handles the
    /// click and is reported through ShapeClicked.
    /// </summary>
    private void gPicture_MouseClick(object sender, MouseEventArgs e)
    {
      this.OnMouseClick(e);
      PaddingAndScale vPadding = GetPaddingAndScale();
      if (vPadding != null)
      {
        Shape vNearest = GetNearestShape(e.Location, vPadding);
        if (vNearest != null)
        {
          vNearest.OnMouseClick(e, vPadding);
          OnShapeClicked(vNearest, e); 
        }
      }
    }

    /// <summary>
    /// Among all visible shapes that pass the hit test, picks the one whose center is closest to
    /// the pointer. This resolves overlaps: a point inside two shapes goes to the one whose center
    /// is 3 pixels away rather than 10.
    /// </summary>
    private Shape GetNearestShape(Point pLocation, PaddingAndScale pPadding)
    {
      Shape vNearest = null;
      double vDistToNearest = -1;
      foreach (Shape vShape in GetCurrentShapes())
      {
        if (vShape.HitTest(pLocation, pPadding))
        {
          double vDist = Distance(vShape.GetCenter(pPadding), pLocation);
          if (vDistToNearest < 0 || vDist < vDistToNearest)
          {
            vDistToNearest = vDist;
            vNearest = vShape;
          }
        }
      }
      return vNearest;
    }

    /// <summary>
    /// Straight-line distance; for example, (0,0) to (3,4) is 5.
    /// </summary>
    private double Distance(PointF p1, PointF p2)
    {
      return Math.Sqrt(Math.Pow((double)(p2.X-p1.X), 2.0) + Math.Pow((double)(p2.Y - p1.Y), 2.0));
    }

    /// <summary>
    /// Same nearest-shape choice as a single click, reported through ShapeDoubleClicked.
    /// </summary>
    private void gPicture_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      this.OnMouseDoubleClick(e);      
      PaddingAndScale vPadding = GetPaddingAndScale();
      if (vPadding != null)
      {
        Shape vNearest = GetNearestShape(e.Location, vPadding);
        if (vNearest != null)
        {
          vNearest.OnMouseDoubleClick(e, vPadding);
          OnShapeDoubleClicked(vNearest, e);
        }
      }
    }

    /// <summary>
    /// While a shape is being edited, moves go only to it and no tooltips appear. Otherwise the
    /// nearest shape's tooltip is shown, and only when editing is not allowed.
    /// </summary>
    private void gPicture_MouseMove(object sender, MouseEventArgs e)
    {
      PaddingAndScale vPadding = GetPaddingAndScale();
      if (vPadding != null)
      {
        if (gEditingShape != null && gEditingShape.IsEditing)
        {
          gEditingShape.OnMouseMove(e, vPadding);
        }
        else
        {
          bool vToolTipFound = false;

          Shape vNearest = GetNearestShape(e.Location, vPadding);
          if (vNearest != null)
          {
            if (vNearest.IsEditing)
              vNearest.OnMouseMove(e, vPadding);

            if (!string.IsNullOrEmpty(vNearest.ToolTip) && !AllowEdit && !vToolTipFound)
            {
              vToolTipFound = true;
              // Showing the tip again only for a new shape or a move of more than 5 pixels stops
              // the tip from flickering on every small mouse move.
              if (gToolTip.Tag != vNearest || Distance(e.Location, gToolTipLocation) > 5)
              {
                gToolTip.Tag = vNearest;
                gToolTipLocation = e.Location;

                Point vToolTipLocation = gToolTipLocation;
                vToolTipLocation.Offset(this.ToolTipOffset);

                // Handlers of ShowToolTip can set Handled to draw their own tip and suppress the
                // built-in one.
                ShowToolTipEventArgs vEventArgs = new ShowToolTipEventArgs()
                {
                  Handled = false,
                  ToolTip = vNearest.ToolTip,
                  Location = vToolTipLocation,
                  Shape = vNearest
                };

                OnShowToolTip(vEventArgs);

                if (!vEventArgs.Handled)
                {
                  // The built-in tip is offset by ToolTipOffset from the pointer and hides after
                  // 3000 milliseconds.
                  gToolTip.Show(vNearest.ToolTip, gPicture, vToolTipLocation, 3000);
                }
              }
            }
          }

          if (!vToolTipFound)
          {
            // Hides the tip and clears its Tag, so the next shape reached shows its tip at once.
            gToolTip.Hide(gPicture);
            gToolTip.Tag = null;
          }

        }
      }
    }

    private void OnShowToolTip(ShowToolTipEventArgs e)
    {

      if (ShowToolTip != null)
        ShowToolTip(this, e);

    }

    /// <summary>
    /// Each paint updates the button states, draws the optional grid over the clip rectangle, then
    /// draws the visible shapes in collection order. Any exception is written to the console and
    /// ends the paint.
    /// </summary>
    private void gPicture_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        vMoveRootButton.Enabled = vMoveUpButton.Enabled = CanMoveUp();
        vMoveDownButton.Enabled = CanMoveDown();

        PaddingAndScale vPadding = GetPaddingAndScale();

        if (ShowGrid)
        {
          // The graphics modes are saved in an anonymous object and restored after the grid, so
          // that shape drawing is not affected by the grid settings.
          var vSave = new { e.Graphics.InterpolationMode, e.Graphics.SmoothingMode };
          e.Graphics.InterpolationMode = InterpolationMode.Bilinear;
          e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

          // Lines are spaced GridSize pixels apart, and each end point is passed through
          // SnapImagePoint before drawing.
          for (int i = e.ClipRectangle.Left; i < e.ClipRectangle.Right; i += this.GridSize)
          {
            PointF p1 = vPadding.SnapImagePoint(new Point(i, e.ClipRectangle.Top));
            PointF p2 = vPadding.SnapImagePoint(new Point(i, e.ClipRectangle.Bottom));
            e.Graphics.DrawLine(GridPen, p1, p2);
          }

          for (int i = e.ClipRectangle.Top; i < e.ClipRectangle.Bottom; i += this.GridSize)
          {
            PointF p1 = vPadding.SnapImagePoint(new Point(e.ClipRectangle.Left, i));
            PointF p2 = vPadding.SnapImagePoint(new Point(e.ClipRectangle.Right, i));
            e.Graphics.DrawLine(GridPen, p1, p2);
          }


          e.Graphics.InterpolationMode = vSave.InterpolationMode;
          e.Graphics.SmoothingMode = vSave.SmoothingMode;
        }

        if (vPadding != null)
        {
          Shape[] vShapes = GetCurrentShapes();
          for (int i = 0; i < vShapes.Length; i++)
          {
            Shape vShape = vShapes[i];
            // Removing before adding leaves exactly one repaint subscription per shape, however
            // many times the shape is painted.
            vShape.PropertyChanged -= new PropertyChangedEventHandler(vShape_PropertyChanged);
            vShape.PropertyChanged += new PropertyChangedEventHandler(vShape_PropertyChanged);
            vShape.Draw(e.Graphics, vPadding);
          }
        }
      }
      catch (Exception vException)
      {
        Console.WriteLine(vException.Message);
      }
    }

    /// <summary>
    /// Any structural change to the shape collection repaints the control.
    /// </summary>
    private void gShapes_ListChanged(object sender, ListChangedEventArgs e)
    {
      Invalidate();
      Refresh();
    }

    /// <summary>
    /// Writes a shape's change back into its row. "Points" stores the shape's string form, "Fill"
    /// stores the color as hex, and "TextOffset" stores "[x,y]" in invariant culture, or null when
    /// the offset is empty; for example, (3.5, -2) becomes "[3.5,-2]". The flag is set for the
    /// write and cleared in finally, so the resulting ItemChanged is ignored by UpdateItem even if
    /// the write throws.
    /// </summary>
    private void vShape_Changed(object sender, PropertyChangedEventArgs e)
    {
      gShapeIsChanging = true;
      try
      {
      Shape vWho = (Shape)sender;
      int i = Shapes.IndexOf(vWho);
      if (i >= 0 && i < gShapeDataManager.Count)
      {
        Object vRow = gShapeDataManager.List[i];
        PropertyDescriptorCollection vProperties = gShapeDataManager.GetItemProperties();

        if (e.PropertyName == "Points")
        {
          PropertyDescriptor vDataField = vProperties.Find(ShapeDataFieldName, true);
          vDataField.SetValue(vRow, vWho.ToString());
        }
        else if (e.PropertyName == "Fill")
        {
          PropertyDescriptor vFillField = vProperties.Find(ShapeFillFieldName, true);
          Color vFillColor = vWho.FillColor;
          vFillField.SetValue(vRow, ColorHelper.ConvertToHex(vFillColor));
        }
        else if (e.PropertyName == "TextOffset")
        {
          PropertyDescriptor vTextOffsetField = vProperties.Find(TextOffsetFieldName, true);
          string vTextOffsetValue = vWho.TextOffset.IsEmpty ? null : string.Format(CultureInfo.InvariantCulture, "[{0},{1}]", vWho.TextOffset.X, vWho.TextOffset.Y);
          vTextOffsetField.SetValue(vRow, vTextOffsetValue);
        }
      }
      }
      finally
      {
        gShapeIsChanging = false;
      }
    }

    /// <summary>
    /// Repaints on any shape property change, which is how edits in progress become visible.
    /// </summary>
    private void vShape_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      Invalidate();
      Refresh();
    }

    private void gImagesDataManager_PositionChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// A white bitmap the size of the panel, used whenever there is no image to show.
    /// </summary>
    private Image GetBlankImage()
    {
      Image vTempImage = new Bitmap(this.Width, this.Height);
      Graphics.FromImage(vTempImage).FillRectangle(System.Drawing.Brushes.White, this.ClientRectangle);
      return vTempImage;
    }

    /// <summary>
    /// Gives the current row's shape the selected outline and every other shape the default
    /// outline, then loads the image that belongs to the new current row.
    /// </summary>
    private void gShapeDataManager_PositionChanged(object sender, EventArgs e)
    {
      for (int i = 0; i < Shapes.Count; i++)
      {
        if (i == gShapeDataManager.Position)
          Shapes[i].Outline = this.SelectedOutline;
        else
          Shapes[i].Outline = this.DefaultOutline;
      }

      RefreshImage();

    }

    /// <summary>
    /// Moves the image list to the first row whose key equals the current shape row's image key,
    /// compared without case. It then decodes that row's bytes into the displayed image. A blank
    /// image is used when there are no image rows, no current image row, or no byte array. If
    /// decoding fails, the previous image stays.
    /// </summary>
    private void RefreshImage()
    {
      if (gImagesDataManager != null && gImagesDataManager.Count > 0)
      {

        if (gShapeDataManager.Count > 0 && gShapeDataManager.Current != null && gImageData != null && !string.IsNullOrEmpty(this.ImageDataKeyFieldName) && !string.IsNullOrEmpty(this.ShapeImageKeyFieldName))
        {
          PropertyDescriptorCollection vShapeProperties = gShapeDataManager.GetItemProperties();
          PropertyDescriptor vShapeImageKeyField = vShapeProperties.Find(this.ShapeImageKeyFieldName, true);

          PropertyDescriptorCollection vImageProperties = gImagesDataManager.GetItemProperties();
          PropertyDescriptor vImageKeyField = vImageProperties.Find(this.ImageDataKeyFieldName, true);

          if (vShapeImageKeyField != null && vImageKeyField != null)
          {
            string vName = vShapeImageKeyField.GetValue(gShapeDataManager.Current) as String;

            for (int i = 0; i < gImagesDataManager.Count; i++)
            {
              string vImageName = vImageKeyField.GetValue(gImagesDataManager.List[i]) as String;
              if (string.Compare(vName, vImageName, true) == 0)
              {
                // When the matching image row is already current, the handler is called directly
                // rather than setting Position to the value it already has.
                if (gImagesDataManager.Position == i)
                  gImagesDataManager_PositionChanged(gImagesDataManager, EventArgs.Empty);
                else
                  gImagesDataManager.Position = i;

                break;
              }
            }
          }
        }

        if (gImagesDataManager.Current != null)
        {
          PropertyDescriptorCollection vProperties = gImagesDataManager.GetItemProperties();
          PropertyDescriptor vImageDataField = vProperties.Find(this.ImageDataFieldName, true);

          byte[] vBuffer = vImageDataField.GetValue(gImagesDataManager.Current) as byte[];
          if (vBuffer != null)
          {
            MemoryStream vMemStream = new MemoryStream(vBuffer);

            try
            {
              this.Image = Image.FromStream(vMemStream);
            }
            catch
            {
            }
          }
          else
            this.Image = GetBlankImage();
        }
        else
        {
          this.Image = GetBlankImage();
        }
      }
      else
        this.Image = GetBlankImage();
    }

    /// <summary>
    /// Keeps Shapes in step with the bound list. Resets and schema changes rebuild everything,
    /// while single-row adds, changes and deletes patch one index. Other change types are ignored.
    /// </summary>
    private void gShapeDataManager_ListChanged(object sender, ListChangedEventArgs e)
    {
      switch (e.ListChangedType)
      {
        case ListChangedType.Reset:
        case ListChangedType.PropertyDescriptorChanged:
          ResetShapes();
          break;
        case ListChangedType.ItemAdded:
          AddItem(e.NewIndex);
          break;
        case ListChangedType.ItemChanged:
          UpdateItem(e.NewIndex);
          break;
        case ListChangedType.ItemDeleted:
          DeleteItem(e.NewIndex);
          break;
      }
    }

    #region ISupportInitialize Members

    /// <summary>
    /// Suspends binding until EndInit, so that setting related properties together rebinds only
    /// once.
    /// </summary>
    public void BeginInit()
    {
      this.gIsInitializing = true;
    }

    /// <summary>
    /// Clears the flag and performs the single deferred bind.
    /// </summary>
    public void EndInit()
    {
      this.gIsInitializing = false;
      TryDataBinding();
    }

    #endregion
  }
}
