/*
 * Shows a zoomable, pannable area overlay of shapes with legend labels and a right-click menu.
 * Init reads layout settings from an XML document and sets the overlay's field names, grid, fonts,
 * outlines, images and legend labels, then binds the hot-spot data source last. Edit permission is
 * worked out once in Init and stored in gCanEditHotSpots, which the popup menu reads each time it
 * opens. Resizing the scroller and moving the zoom slider both go through the same resize logic,
 * which keeps the view centred, while a mouse drag pans by changing the scroll position. Menu
 * items switch edit mode and grid options, move up a level, save or copy a rendered image, and
 * export the shapes to PowerPoint through a grid view built over the same data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using BRAVEBEX.Diagrams;
using BRAVEBEX.Diagrams.AreaOverlay;
using BRAVEBEX.Proteus.Configuration.Storage;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors.Controls;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// User control that puts an AreaOverlayControl inside a scrollable panel, with a zoom slider
    /// below it and a popup menu run by a bar manager attached to the overlay.
    /// </summary>
    public class QSOverlayControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Draws the shapes. It is the only child of cScroller and holds the legend labels and the
        /// bar dock controls, so all of these scroll together.
        /// </summary>
        private AreaOverlayControl cOverlayControl;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlTop;
        private BarManager gBarManager;
        private BarButtonItem gEditObjectBarButtonItem;
        private BarButtonItem gLoadObjectBarButtonItem;
        private BarButtonItem gSaveObjectBarButtonItem;
        private BarButtonItem gDeleteObjectBarButtonItem;
        private BarStaticItem barStaticItem1;
        private BarButtonItem gAddBarButtonItem;
        private BarCheckItem cBarEditModeItem;
        private PopupMenu cPopupMenu;
        private ToolTipController cToolTipController;
        private BarCheckItem cBarSnapToGridItem;
        private BarCheckItem cBarShowGridItem;
        private BarEditItem cBarGridSizeItem;
        private RepositoryItemSpinEdit cGridSizeSpinEdit;
        private LabelControl cLegendLabel;
        private BarButtonItem cBarMoveUpItem;
        private BarButtonItem cBarSaveToFileItem;
        private BarButtonItem cBarCopyToClipboardItem;
        private LabelControl cLegendText;
        private XtraScrollableControl cScroller;
        private ZoomTrackBarControl cZoom;
        private PanelControl panelControl1;
        private BarButtonItem cBarExportToPowerPoint;
        private BarButtonItem cBarFilterOnThisItem;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Gives callers direct access to the inner overlay, for example to read its current shape
        /// or data source.
        /// </summary>
        public AreaOverlayControl AreaOverLayControl { get { return cOverlayControl; } }

        /// <summary>
        /// Last mouse point of a drag pan, in overlay coordinates. MouseMove shifts it after every
        /// scroll step.
        /// </summary>
        private Point gMovingOverlayStartPosition;

        /// <summary>
        /// Starts false. Init sets it from the caller, then narrows it by the design expression and
        /// by whether the bound column is read-only. It only enables or disables the edit mode menu
        /// item.
        /// </summary>
        private bool gCanEditHotSpots = false;
        /// <summary>
        /// Coordinate system size used for the overlay's ImageSize and for the PowerPoint export.
        /// Init overwrites both values.
        /// </summary>
        private int gImageWidth = 1000;
        private int gImageHeight = 1000;
        /// <summary>
        /// Flag column that Shift or Control plus double-click toggles. While it is empty, every
        /// double click descends instead.
        /// </summary>
        private string gToggleFieldName = "";
        /// <summary>
        /// True from mouse down to mouse up. MouseMove only pans while it is set.
        /// </summary>
        private bool gIsMovingOverlay = false;

        /// <summary>
        /// Builds the designer controls only. The overlay has no fields, images or data until Init
        /// runs.
        /// </summary>
        public QSOverlayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides only the slider. The Zoom property keeps reading the slider value, so the current
        /// zoom stays in effect.
        /// </summary>
        public void SetZoomVisibility(bool pVisibility)
        {
            cZoom.Visible = pVisibility;
        }

        /// <summary>
        /// Expects a layout document that holds a cUseStaticImage value, because its result is
        /// upper-cased without a null check. pImages is used only when the static image is on, and
        /// pImageDataSource only when it is off.
        /// </summary>
        public void Init(object pHotSpotDataSource, object pImageDataSource, IEnumerable<RepositoryImage> pImages, XmlDocument pXmlDocument, bool pCanEditHotSpots)
        {
            gCanEditHotSpots = pCanEditHotSpots;
            XmlDocument doc = pXmlDocument;

            // Every property and event is set between BeginInit and EndInit, and the data source
            // is assigned last, so the overlay loads its shapes only after its field names and
            // image settings are in place.
            cOverlayControl.BeginInit();

            // Events
            cOverlayControl.ShowToolTip += new ShowToolTipEvent(cOverlayControl_ShowToolTip);
            // The double-click handler either toggles the flag column or descends into the clicked
            // shape, depending on the modifier keys.
            cOverlayControl.ShapeDoubleClicked += new ShapeMouseClickEvent(cOverlayControl_ShapeDoubleClicked);


            // Visual Settings
            cOverlayControl.DefaultOutline = new Pen(Color.Gray, 1);
            cOverlayControl.SelectedOutline = new Pen(Color.Red, 2);
            // Edit mode starts off whatever the designer set. Only the popup menu's edit mode item
            // turns it on.
            cOverlayControl.AllowEdit = false;

            // Field Settings
            cOverlayControl.ShapeDataFieldName = XMLSerialization.GetControlValue(doc, "cShapeDataFieldName");
            // Field names are read as stored. A name that is missing from the layout is passed on
            // as returned by GetControlValue.
            cOverlayControl.ShapeTextFieldName = XMLSerialization.GetControlValue(doc, "cShapeTextFieldName");
            cOverlayControl.ShapeToolTipFieldName = XMLSerialization.GetControlValue(doc, "cShapeToolTipFieldName");
            cOverlayControl.ShapeFillFieldName = XMLSerialization.GetControlValue(doc, "cShapeFillFieldName");
            cOverlayControl.ShapeFill2FieldName = XMLSerialization.GetControlValue(doc, "cShapeFill2FieldName");
            cOverlayControl.ShapeFillModeFieldName = XMLSerialization.GetControlValue(doc, "cShapeFillModeFieldName");
            cOverlayControl.ShapeFillSubModeFieldName = XMLSerialization.GetControlValue(doc, "cShapeFillSubModeFieldName");
            cOverlayControl.ShapeImageKeyFieldName = XMLSerialization.GetControlValue(doc, "cShapeImageKeyFieldName");
            cOverlayControl.KeyFieldName = XMLSerialization.GetControlValue(doc, "cShapeKeyFieldName");
            cOverlayControl.ParentKeyFieldName = XMLSerialization.GetControlValue(doc, "cShapeParentKeyFieldName");
            cOverlayControl.TextOffsetFieldName = XMLSerialization.GetControlValue(doc, "cShapeTextOffsetFieldName");

            // The toggle field is kept in this control rather than given to the overlay, because
            // only the double-click handler uses it.
            gToggleFieldName = XMLSerialization.GetControlValue(doc, "cShapeToggleFieldName");

            // Grid size falls back to 10 and both grid flags fall back to false when the layout
            // lacks them or holds values that cannot be converted.
            cOverlayControl.GridSize = GeneralUtil.SafeConvertToInt(XMLSerialization.GetControlValue(doc, "cGridSize"), 10);
            cOverlayControl.ShowGrid = GeneralUtil.SafeConvertToBoolean(XMLSerialization.GetControlValue(doc, "cShowGrid"), false);
            cOverlayControl.SnapToGrid = GeneralUtil.SafeConvertToBoolean(XMLSerialization.GetControlValue(doc, "cSnapToGrid"), false);

            // Mirrors the loaded grid settings into the menu items so the check states match the
            // control.
            cBarShowGridItem.Checked = cOverlayControl.ShowGrid;
            cBarSnapToGridItem.Checked = cOverlayControl.SnapToGrid;
            // The spin edit works with decimal values, and the EditValueChanged handler casts back
            // through decimal, so the value is stored as a decimal here.
            cBarGridSizeItem.EditValue = (decimal)cOverlayControl.GridSize;

            // Default Color, Font Settings
            cOverlayControl.ShapeTextFont = new Font("Arial", 7);
            // These defaults apply unless cShapeFontStyle holds a style that parses.
            cOverlayControl.ShapeTextFontBrush = new SolidBrush(Color.Black);

            string lFontStyle = XMLSerialization.GetControlValue(doc, "cShapeFontStyle");

            if (!string.IsNullOrEmpty(lFontStyle))
            {
                // Field placeholders are resolved before parsing, so the stored style may refer to
                // repository fields.
                lFontStyle = Repository.Current.ReplaceFields(lFontStyle);
                // The current font is passed as the base for parsing. A null result leaves the
                // defaults above unchanged.
                AppearanceObject lAppearanceObject = GeneralUtil.GetAppearanceFromSerializedString(lFontStyle, cOverlayControl.ShapeTextFont);

                if (lAppearanceObject != null)
                {
                    cOverlayControl.ShapeTextFont = lAppearanceObject.Font;
                    // The parsed ForeColor becomes the brush used to paint shape text.
                    cOverlayControl.ShapeTextFontBrush = new SolidBrush(lAppearanceObject.ForeColor);
                }
            }

            // Label 
            cLegendLabel.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;

            string lLegendToolTip = XMLSerialization.GetControlValue(doc, "cLegendToolTipExpression");
            // With an expression that evaluates to null, the label keeps its designer visibility
            // instead of being hidden.
            if (!string.IsNullOrEmpty(lLegendToolTip))
            {
                // The result is shown as HTML tooltip text on the info icon label.
                object lRes = Repository.Current.Evaluate(lLegendToolTip);
                if (lRes != null)
                {
                    cLegendLabel.ToolTip = lRes.ToString();
                    cLegendLabel.Visible = true;
                }
            }
            else
                cLegendLabel.Visible = false;

            string lAllowDesignExpression = XMLSerialization.GetControlValue(doc, "cAllowDesignExpression");

            if (!string.IsNullOrEmpty(lAllowDesignExpression))
            {
                // Evaluated before the column check below, so both restrictions combine with a
                // logical AND.
                object lRes = Repository.Current.Evaluate(lAllowDesignExpression);
                // The design expression can only narrow the caller's permission, never widen it. A
                // result that cannot be converted counts as true.
                if (lRes != null)
                    gCanEditHotSpots = gCanEditHotSpots && GeneralUtil.SafeConvertToBoolean(lRes, true);
            }

            // A column in the bound table that cannot be written turns editing off; a writable one
            // keeps the earlier decision. If the lookup fails, for example because the column
            // name is missing, editing is turned off.
            if (pHotSpotDataSource is BindingSource)
            {
                try
                {
                    // Only a DataView source is checked. Other BindingSource contents keep the
                    // permission decided so far.
                    if (((BindingSource)pHotSpotDataSource).DataSource is DataView)
                        gCanEditHotSpots = gCanEditHotSpots && !(((DataView)((BindingSource)pHotSpotDataSource).DataSource).Table.Columns[cOverlayControl.ShapeDataFieldName].ReadOnly);
                }
                catch { gCanEditHotSpots = false; }
            }

            // Image Settings
            {
                // Only a case-insensitive "TRUE" turns on the static image. GetControlValue must
                // not return null here, because ToUpper is called on its result.
                bool lIsStaticImageEnabled = XMLSerialization.GetControlValue(doc, "cUseStaticImage").ToUpper() == "TRUE" ? true : false;

                // Any other value, including an empty one, turns the static image off.
                if (lIsStaticImageEnabled)
                {
                    // Static images come from the repository image list and are bound by their
                    // Name and ImageData properties.
                    BindingSource lRepositoryBindingSource = new BindingSource(pImages, null);

                    cOverlayControl.ImageDataFieldName = "ImageData";
                    cOverlayControl.ImageDataKeyFieldName = "Name";
                    // The image source is set after its two field names, so the overlay looks up
                    // images by Name and reads ImageData.
                    cOverlayControl.ImageDataSource = lRepositoryBindingSource;
                }
                else
                {
                    // Without a static image and with no image source, the designer defaults for
                    // image fields stay in effect.
                    if (pImageDataSource != null)
                    {
                        cOverlayControl.ImageDataFieldName = XMLSerialization.GetControlValue(doc, "cImageDataFieldName");
                        cOverlayControl.ImageDataKeyFieldName = XMLSerialization.GetControlValue(doc, "cImageDataKeyFieldName");
                        // Both image field names come from the layout, and they apply to the
                        // caller's image source.
                        cOverlayControl.ImageDataSource = pImageDataSource;
                    }
                }
            }


            // Width and height both default to 1000. They also set the coordinate system used by
            // the slide deck export.
            gImageWidth = GeneralUtil.SafeConvertToInt(Repository.Current.ReplaceFields(XMLSerialization.GetControlValue(doc, "cImageSize_Width")), 1000);
            // Field placeholders are resolved before conversion, so the size may come from
            // repository fields. Example: an empty or non-numeric result gives 1000.
            gImageHeight = GeneralUtil.SafeConvertToInt(Repository.Current.ReplaceFields(XMLSerialization.GetControlValue(doc, "cImageSize_Height")), 1000);
            // Both values are also kept in gImageWidth and gImageHeight for the export.
            cOverlayControl.ImageSize = new SizeF(gImageWidth, gImageHeight);

            {
                Color lColor = ColorHelper.ColorFromString(XMLSerialization.GetControlValue(doc, "cDefaultOutline_Color"));
                // Outline widths fall back to 1 when the size is missing or cannot be converted.
                // The colours come straight from ColorHelper.
                float lWith = GeneralUtil.SafeConvertToSingle(XMLSerialization.GetControlValue(doc, "cDefaultOutline_Size"), 1f);

                Color lSelectedColor = ColorHelper.ColorFromString(XMLSerialization.GetControlValue(doc, "cSelectedOutline_Color"));
                float lSelectedWith = GeneralUtil.SafeConvertToSingle(XMLSerialization.GetControlValue(doc, "cSelectedOutline_Size"), 1f);

                // These pens replace the gray and red pens set near the start of Init.
                cOverlayControl.DefaultOutline = new Pen(lColor, lWith);
                cOverlayControl.SelectedOutline = new Pen(lSelectedColor, lSelectedWith);
            }

            string lLegendTextField = XMLSerialization.GetControlValue(doc, "cLegendTextFieldName");
            // Either setting opens the legend block below, but only the region string is parsed
            // there.
            string lLegendRegion = XMLSerialization.GetControlValue(doc, "cLegendRegion");
            // Legend assignments apply to the current label, which starts as the designer label
            // and switches each time a <newlegend> line appears. Assignments after that line style
            // the new label only.
            LabelControl l = cLegendText;
            // Counter that gives each new legend label a unique name.
            int n = 1;

            // With neither setting present, the designer legend label keeps its hidden designer
            // state.
            if (!string.IsNullOrEmpty(lLegendTextField) || !string.IsNullOrEmpty(lLegendRegion))
            {
                // Declared outside the try so the catch can log the assignment that failed.
                string lParameter = "";
                string lValue = "";

                try
                {
                    // Field placeholders are resolved once for the whole string before it is
                    // split.
                    if (!string.IsNullOrEmpty(lLegendRegion))
                    {
                        // XtraLegend
                        lLegendRegion = Repository.Current.ReplaceFields(lLegendRegion);
                        // Assignments are separated by semicolons or newlines, and each one has
                        // the form name=value.
                        string[] lLegendRegionAssignments = lLegendRegion.Split(new char[] { ';', '\n' });
                        // Empty entries left by consecutive separators have no '=' and are
                        // skipped.
                        foreach (string lLegendRegionAssignment in lLegendRegionAssignments)
                        {


                            // The marker is matched after lower-casing and trimming, so
                            // "<NewLegend>" with spaces also works.
                            if (lLegendRegionAssignment.ToLower().Trim() == "<newlegend>")
                            {
                                LabelControl lNewLabelControl = new LabelControl();
                                // Names come out as NewLegend_1, NewLegend_2 and so on, in the
                                // order the markers appear.
                                lNewLabelControl.Name = string.Format("NewLegend_{0}", n++);
                                // New labels copy the designer label's look, so only their
                                // position and text need to be set.
                                lNewLabelControl.AutoSizeMode = cLegendText.AutoSizeMode;
                                lNewLabelControl.Appearance.Assign(cLegendText.Appearance);
                                lNewLabelControl.AllowHtmlString = cLegendText.AllowHtmlString;
                                lNewLabelControl.AllowHtmlTextInToolTip = cLegendText.AllowHtmlTextInToolTip;

                                // Added to the overlay's controls, so the label scrolls with the
                                // shapes.
                                cOverlayControl.Controls.Add(lNewLabelControl);
                                l = lNewLabelControl;
                                // Skips the BringToFront step below. The new label is only brought
                                // to the front once an assignment follows.
                                continue;
                            }

                            // Entries without '=' are ignored apart from the <newlegend> marker.
                            if (lLegendRegionAssignment.Contains("="))
                            {
                                // Only the text before the first '=' and the text between the
                                // first and second '=' are used. Anything after a second '=' is
                                // dropped.
                                lParameter = lLegendRegionAssignment.Split(new char[] { '=' })[0].Trim();
                                // An entry such as "left=" gives an empty value, which the size
                                // cases turn into their fallback numbers.
                                lValue = lLegendRegionAssignment.Split(new char[] { '=' })[1].Trim();
                                // A trailing % makes the value a share of the overlay size.
                                // Example: left=25% on an overlay 800 wide gives 200.
                                bool lPercentage = lValue.Contains("%");
                                // Every '%' is stripped before the number is converted, so "5%0"
                                // is read as 50 and as a percentage.
                                lValue = lValue.Replace("%", "");

                                // Names match case-insensitively. An unknown name changes nothing
                                // but still reaches the visibility step below.
                                switch (lParameter.ToLower())
                                {
                                    case "autosize":
                                        // Enum.Parse throws on a value that is not a
                                        // LabelAutoSizeMode name. The catch logs it, and the
                                        // remaining assignments are not applied.
                                        l.AutoSizeMode = (LabelAutoSizeMode)Enum.Parse(typeof(LabelAutoSizeMode), lValue, true);
                                        break;

                                    case "align":
                                        {
                                            switch (lValue.ToLower())
                                            {
                                                case "left": l.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near; break;
                                                case "right": l.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far; break;
                                                // Any value other than left or right, including an
                                                // empty one, centres the text.
                                                default: l.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center; break;
                                            }
                                            break;
                                        }
                                    case "valign":
                                        {
                                            switch (lValue.ToLower())
                                            {
                                                case "top": l.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top; break;
                                                case "bottom": l.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom; break;
                                                // Any value other than top or bottom centres the
                                                // text vertically.
                                                default: l.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center; break;
                                            }
                                            break;
                                        }

                                    case "left":
                                        // The overlay size is read at Init time, so percentage
                                        // positions do not follow later resizing or zoom.
                                        l.Left = (int)(GeneralUtil.SafeConvertToInt(lValue, 0) * (lPercentage ? (cOverlayControl.Width / 100.0) : 1.0));
                                        break;

                                    case "top":
                                        // Example: top=10% on an overlay 600 high gives 60.
                                        // Without %, the number is taken as pixels.
                                        l.Top = (int)(GeneralUtil.SafeConvertToInt(lValue, 0) * (lPercentage ? (cOverlayControl.Height / 100.0) : 1.0));
                                        break;

                                    case "width":
                                        // An unconvertible width falls back to 100. With %,
                                        // width=100% gives the full overlay width.
                                        l.Width = (int)(GeneralUtil.SafeConvertToInt(lValue, 100) * (lPercentage ? (cOverlayControl.Width / 100.0) : 1.0));
                                        break;

                                    case "height":
                                        // An unconvertible height falls back to 5, or to 5 percent
                                        // when a % is present.
                                        l.Height = (int)(GeneralUtil.SafeConvertToInt(lValue, 5) * (lPercentage ? (cOverlayControl.Height / 100.0) : 1.0));
                                        break;

                                    case "margin":
                                        // Margin applies to the overlay control itself, not to the
                                        // current label.
                                        cOverlayControl.Padding = GeneralUtil.PaddingFromString(lValue);
                                        break;

                                    case "padding":
                                        // Padding, unlike margin, applies only to the current
                                        // label.
                                        l.Padding = GeneralUtil.PaddingFromString(lValue);
                                        break;

                                    case "fontstyle":
                                        {
                                            // Assumes the parser returns an object. A null result
                                            // throws, and the catch below ends all remaining
                                            // legend processing.
                                            AppearanceObject lAppearanceObject = GeneralUtil.GetAppearanceFromSerializedString(lValue, l.Appearance.Font);
                                            l.Appearance.Font = lAppearanceObject.Font;
                                            l.Appearance.ForeColor = lAppearanceObject.ForeColor;
                                            l.BackColor = lAppearanceObject.BackColor;
                                            // BackColor2 from the parsed style is used as the
                                            // border colour, and the flat border style makes that
                                            // border visible.
                                            l.Appearance.BorderColor = lAppearanceObject.BackColor2;
                                            l.BorderStyle = BorderStyles.Flat;

                                            break;
                                        }
                                    case "anchor":
                                        {
                                            // Words are matched anywhere in the value. Example:
                                            // "top,right" gives Top | Right, and a value with none
                                            // of the words gives None.
                                            AnchorStyles lAnchorStyle = AnchorStyles.None;
                                            if (lValue.ToLower().Contains("left"))
                                                lAnchorStyle |= AnchorStyles.Left;
                                            if (lValue.ToLower().Contains("right"))
                                                lAnchorStyle |= AnchorStyles.Right;
                                            if (lValue.ToLower().Contains("top"))
                                                lAnchorStyle |= AnchorStyles.Top;
                                            if (lValue.ToLower().Contains("bottom"))
                                                lAnchorStyle |= AnchorStyles.Bottom;

                                            l.Anchor = lAnchorStyle;

                                            break;
                                        }
                                    case "dock":
                                        {
                                            DockStyle lDockStyle = DockStyle.None;
                                            if (lValue.ToLower().Contains("left"))
                                                lDockStyle |= DockStyle.Left;
                                            if (lValue.ToLower().Contains("right"))
                                                lDockStyle |= DockStyle.Right;
                                            if (lValue.ToLower().Contains("top"))
                                                lDockStyle |= DockStyle.Top;
                                            if (lValue.ToLower().Contains("bottom"))
                                                lDockStyle |= DockStyle.Bottom;
                                            l.Dock = lDockStyle;

                                            // The dock that takes effect is parsed from the whole
                                            // value, case-insensitively, and it replaces the flags
                                            // set just above. An unknown name throws and ends
                                            // legend processing.
                                            l.Dock = (DockStyle)Enum.Parse(typeof(DockStyle), lValue, true);
                                            break;
                                        }
                                    case "tooltip":
                                        {
                                            // The value is used as given and is not evaluated.
                                            // HTML tooltip text is allowed only if the label
                                            // allows it.
                                            l.ToolTip = lValue;
                                            break;
                                        }

                                    case "textfield":
                                        {
                                            // Binds the label text to the named column of the
                                            // hot-spot data source, so the text follows that
                                            // source's current row. A missing column throws and is
                                            // logged.
                                            l.DataBindings.Add("Text", pHotSpotDataSource, lValue);
                                            break;
                                        }
                                    case "textexpressionname":
                                        {
                                            // Evaluated once here. The text does not change when
                                            // the data changes later.
                                            object lRes = Repository.Current.Evaluate(lValue);
                                            if (lRes != null)
                                                l.Text = lRes.ToString();
                                            else
                                                l.Text = "";
                                            break;
                                        }
                                }

                                // Any assignment with an '=', including an unknown name, shows the
                                // current label and brings it to the front.
                                l.Visible = true;
                                l.BringToFront();
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Labels created and styled before the failure stay in place. Only the
                    // assignments after it are lost.
                    Log.AddLogMessage(LogInfoType.Error, string.Format("Error when setting a legend property: Parameter={0}, Value={1}.\r\nMessage: {2}", lParameter, lValue, ex.Message));
                }
            }

            // Set Control Colors
            {
                Color lBackgroundColor = ColorHelper.ColorFromString(XMLSerialization.GetControlValue(doc, "cImageBackgroundColor"));

                // An empty colour setting gives whatever ColorHelper returns for it.
                cOverlayControl.BackColor = lBackgroundColor;
            }

            // Finally set Datasource
            cOverlayControl.DataSource = pHotSpotDataSource;

            // Ends the initialisation started at the top of Init. The overlay applies the settings
            // together with the data source assigned just before.
            cOverlayControl.EndInit();
        }

        /// <summary>
        /// The modifier test needs exactly Shift or exactly Control. Shift plus Control, or Alt,
        /// falls through to descending.
        /// </summary>
        private void cOverlayControl_ShapeDoubleClicked(object sender, ShapeMouseEventArgs e)
        {
            // Shift or Control on its own toggles the configured flag column. Other double clicks
            // descend into the clicked shape.
            if ((Control.ModifierKeys == Keys.Shift || Control.ModifierKeys == Keys.Control) && !string.IsNullOrEmpty(gToggleFieldName))
            {
                // Shapes whose data is not a DataRowView are ignored when toggling.
                if (e.Shape != null && e.Shape.Data is DataRowView)
                {
                    try
                    {
                        // The change is written to the underlying DataRow. A missing column or a
                        // read-only column throws and is ignored silently.
                        DataRow lRow = ((DataRowView)e.Shape.Data).Row;

                        // Null or unconvertible values count as false, so the first toggle always
                        // sets the flag to true.
                        if (!GeneralUtil.SafeConvertToBoolean(lRow[gToggleFieldName], false))
                            lRow[gToggleFieldName] = true;
                        else
                            lRow[gToggleFieldName] = false;
                    }
                    catch { }
                }
            }
            else
            {
                // go down
                AreaOverlayControl lAreaOverlayControl = (AreaOverlayControl)sender;
                // Descends on the overlay that raised the event. The move-up menu item reverses
                // this.
                lAreaOverlayControl.MoveDown();
            }
        }

        private void cOverlayControl_ShowToolTip(object sender, ShowToolTipEventArgs e)
        {
            // Hides the previous hint first so that only one tooltip is shown at a time.
            cToolTipController.HideHint();

            // The overlay's tooltip text serves as the template. It is left unchanged for shapes
            // without a DataRowView.
            string lShowToolTip = e.ToolTip;

            if (e.Shape != null && e.Shape.Data is DataRowView)
            {
                // The tooltip text serves as a format template and is filled from the shape's data
                // row.
                lShowToolTip = GridUtil.GetFormattedString(((DataRowView)e.Shape.Data).Row, lShowToolTip);
            }

            // Marked handled so the overlay does not show its own tooltip as well.
            e.Handled = true;

            // Writes a timestamp to the debug output only.
            System.Diagnostics.Debug.WriteLine(string.Format("Show ToolTip: {0}", DateTime.Now));

            // The hint is shown through the shared controller. Its HTML links are handled by the
            // controller's HyperlinkClick handler.
            cToolTipController.ShowHint(lShowToolTip);
        }

        /// <summary>
        /// Fires whenever the check state changes, including programmatic changes.
        /// </summary>
        private void cBarEditModeItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            cOverlayControl.AllowEdit = cBarEditModeItem.Checked;
        }

        private void cOverlayControl_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click with any modifier key held does not open the menu.
            if (e.Button == MouseButtons.Right && Control.ModifierKeys == Keys.None)
            {
                // MousePosition is in screen coordinates, which ShowPopup expects.
                cPopupMenu.ShowPopup(Control.MousePosition);
            }
        }

        private void cBarSnapToGridItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Grid settings changed here apply to this session only and are not written back to
            // the layout document.
            cOverlayControl.SnapToGrid = cBarSnapToGridItem.Checked;
        }

        private void cBarShowGridItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            cOverlayControl.ShowGrid = cBarShowGridItem.Checked;
        }

        /// <summary>
        /// Init stores a decimal here and replaces the designer's initial string "10".
        /// </summary>
        private void cBarGridSizeItem_EditValueChanged(object sender, EventArgs e)
        {
            // EditValue must hold a decimal here. A value of any other type throws on the unboxing
            // cast.
            cOverlayControl.GridSize = (int)(decimal)cBarGridSizeItem.EditValue;
        }

        /// <summary>
        /// Menu state is recomputed on every opening, because edit permission and move-up
        /// availability depend on the current shape and settings.
        /// </summary>
        private void cPopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The item is disabled rather than hidden, so a view without edit permission still
            // shows it.
            cBarEditModeItem.Enabled = gCanEditHotSpots;
            // Queried on every opening, because the current level can change through double
            // clicks.
            cBarMoveUpItem.Enabled = cOverlayControl.CanMoveUp();
            // Grid options are only shown while edit mode is on.
            cBarSnapToGridItem.Visibility = cBarShowGridItem.Visibility = cBarGridSizeItem.Visibility = cOverlayControl.AllowEdit ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        private void QSOverlayControl_Load(object sender, EventArgs e)
        {
            // Puts the info icon above the other children of the overlay, such as the legend
            // labels.
            cLegendLabel.BringToFront();
        }

        private void cBarMoveUpItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Goes back up one level, to where the last MoveDown started.
            cOverlayControl.MoveUp();
        }

        /// <summary>
        /// Captures the overlay at its current zoomed size. The file format follows the file name
        /// extension.
        /// </summary>
        public void SaveOverlayAsBitmap(string pFileName)
        {
            // Width and height are the zoomed on-screen size, so a zoom of 2 doubles the pixel
            // size of the saved image. The pixel format has no alpha channel.
            Bitmap lBitmap = new Bitmap(cOverlayControl.Width, cOverlayControl.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            cOverlayControl.DrawToBitmap(lBitmap, new Rectangle(0, 0, lBitmap.Width, lBitmap.Height));
            lBitmap.Save(pFileName);
        }

        private void cBarSaveToFileItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The suggested name uses a .jpg extension, and the user can change it.
            SaveFileDialog lSaveFileDialog = new SaveFileDialog();

            // Suggests a time-stamped file name in the temp folder. The user may pick any path.
            lSaveFileDialog.FileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), GeneralUtil.GetTempFileNameWithTimeStamp("OverlayExport_{0}.jpg"));

            // Nothing is saved if the dialog is cancelled.
            if (lSaveFileDialog.ShowDialog() == DialogResult.OK)
            {
                SaveOverlayAsBitmap(lSaveFileDialog.FileName);
            }
        }

        private void cBarCopyToClipboardItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Control copies the current shape's serialized data as text, and Shift pastes
            // clipboard text into it. Both need a current shape backed by a DataRowView; otherwise
            // the error is only logged.
            try
            {
                // The modifier must be exactly Control or exactly Shift. Any other combination
                // takes the image branch.
                if (Control.ModifierKeys == Keys.Control)
                {
                    // Throws if there is no current shape or its data is not a DataRowView, and
                    // the catch below logs it.
                    string lSerializedText = ((DataRowView)cOverlayControl.CurrentShape.Data).Row[cOverlayControl.ShapeDataFieldName].ToString();
                    Clipboard.SetText(lSerializedText, TextDataFormat.Text);
                }
                else if (Control.ModifierKeys == Keys.Shift)
                {
                    // Clipboard text replaces the shape data field of the current row. The overlay
                    // redraws only as far as it reacts to the row change.
                    string lSerializedText = Clipboard.GetText(TextDataFormat.Text);
                    ((DataRowView)cOverlayControl.CurrentShape.Data).Row[cOverlayControl.ShapeDataFieldName] = lSerializedText;
                }
                else
                {
                    // A plain click renders the overlay to a temp file and puts that image on the
                    // clipboard.
                    string lBitmapFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), GeneralUtil.GetTempFileNameWithTimeStamp("OverlayToClipboard_{0}.jpg"));
                    // The name always has a temp path prefix here, so this branch runs on every
                    // plain click.
                    if (lBitmapFileName != "")
                    {
                        Cursor lCurrentCursor = Cursor.Current;
                        // Shows a wait cursor while the overlay is rendered and reloaded from the
                        // temp file.
                        Cursor.Current = Cursors.WaitCursor;
                        SaveOverlayAsBitmap(lBitmapFileName);
                        // Image.FromFile keeps the temp file open for as long as the image exists.
                        Image lImage = Image.FromFile(lBitmapFileName);
                        Clipboard.SetImage(lImage);
                        // If saving or loading fails, this line is skipped and the wait cursor
                        // stays set.
                        Cursor.Current = lCurrentCursor;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.AddLogMessage(LogInfoType.Error, "Error in cBarCopyToClipboardItem_ItemClick()", ex);
            }
        }

        /// <summary>
        /// Also called from the zoom slider handler, so it runs for both resizes and zoom changes.
        /// </summary>
        private void cScroller_SizeChanged(object sender, EventArgs e)
        {
            // Layout is suspended on both controls so the size and scroll changes below are
            // applied together.
            cOverlayControl.SuspendLayout();
            cScroller.SuspendLayout();

            // Ratio of the current overlay width to the scroller width, which is the zoom that was
            // in effect before this resize.
            float lRatio = (float)cOverlayControl.Width / (float)cScroller.Width;

            // Captures the view centre in unzoomed coordinates before resizing, so the same point
            // stays centred afterwards. Example: scroller 800 wide, overlay 1600 wide (ratio 2),
            // scroll 400 gives H = (400 + 400) / 2 = 400.
            var lCenter = new
            {
                H = (cScroller.Width / 2f + cScroller.HorizontalScroll.Value) / lRatio,
                V = (cScroller.Height / 2f + cScroller.VerticalScroll.Value) / lRatio
            };

            // The overlay is sized from the scroller, not from the image size, so its on-screen
            // size always equals the scroller size times Zoom.
            cOverlayControl.Width = (int)(cScroller.Width * Zoom);
            // The height is scaled by the same Zoom, so the overlay keeps the scroller's aspect
            // ratio.
            cOverlayControl.Height = (int)(cScroller.Height * Zoom);

            // Re-centres on the captured point at the new zoom. With H = 400, zoom 3 and scroller
            // 800 wide, the scroll value becomes 400 * 3 - 400 = 800.
            cScroller.HorizontalScroll.Value = Math.Max(0, (int)(lCenter.H * Zoom - cScroller.Width / 2f));
            // Scroll values are only clamped at zero, so centring near the top or left edge stops
            // at the edge.
            cScroller.VerticalScroll.Value = Math.Max(0, (int)(lCenter.V * Zoom - cScroller.Height / 2f));


            // Resumed in the reverse order of suspension.
            cScroller.ResumeLayout();
            cOverlayControl.ResumeLayout();
        }

        /// <summary>
        /// Quadratic zoom curve that starts at 1 when the slider is 0. Slider 5 gives 25 / 25 + 1 =
        /// 2; slider 10 gives 100 / 25 + 1 = 5.
        /// </summary>
        public float Zoom
        {
            // The slider value is an int, and the designer sets its middle mark at 5, which gives
            // a zoom of 2.
            get { return (float)(Math.Pow(cZoom.Value, 2) / 25.0) + 1f; }
        }

        /// <summary>
        /// Passes the scroller as sender, as a real resize would.
        /// </summary>
        private void cZoom_EditValueChanged(object sender, EventArgs e)
        {
            // Zoom changes reuse the resize logic so that the view stays centred on the same
            // point.
            cScroller_SizeChanged(cScroller, EventArgs.Empty);
        }

        /// <summary>
        /// Records the start point in overlay coordinates. The pan itself happens in MouseMove.
        /// </summary>
        private void cOverlayControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse button starts a drag pan, including the right button that opens the popup
            // menu.
            gIsMovingOverlay = true;
            gMovingOverlayStartPosition = e.Location;
        }

        /// <summary>
        /// Ends the pan for any button.
        /// </summary>
        private void cOverlayControl_MouseUp(object sender, MouseEventArgs e)
        {
            gIsMovingOverlay = false;
        }

        /// <summary>
        /// Runs for every mouse move, but only scrolls while a drag is active.
        /// </summary>
        private void cOverlayControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (gIsMovingOverlay)
            {
                // Delta is start minus current, so dragging the mouse right scrolls left, which
                // moves the content with the cursor.
                var lDelta = new { X = gMovingOverlayStartPosition.X - e.X, Y = gMovingOverlayStartPosition.Y - e.Y };

                cScroller.HorizontalScroll.Value += lDelta.X;
                cScroller.VerticalScroll.Value += lDelta.Y;

                // Writes the location and delta to the debug output only.
                System.Diagnostics.Debug.WriteLine(string.Format("{0} -- {1}", e.Location, lDelta));

                // The overlay itself moves when the scroll changes, so the stored start point is
                // shifted by the delta to stay in the overlay's new coordinates; otherwise each
                // move would apply the same delta again.
                gMovingOverlayStartPosition = e.Location;
                // Example: start (100,100) and mouse at (110,100) give delta X = -10, so the view
                // scrolls 10 left. The start becomes (110,100) offset by -10, which is (100,100)
                // again in the moved overlay.
                gMovingOverlayStartPosition.Offset(lDelta.X, lDelta.Y);
            }
        }

        /// <summary>
        /// Exports every row of the overlay's data source as one slide shape each, using the field
        /// names set by Init.
        /// </summary>
        private void cBarExportToPowerPoint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            #region UI Check
            string lQueryString_ULS = "Export shapes to PowerPoint?  Note: May take a few minutes";
            // Only Cancel stops the export. OK and closing the box both continue.
            if (MessageBox.Show(lQueryString_ULS, "Export to PowerPoint", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                return;
            #endregion

            // The current culture's decimal separator is passed so numbers in the exported values
            // match the user's format.
            PowerPointHelper pPTHelper = new PowerPointHelper(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            BRAVEBEX.Proteus.Configuration.Data.ExcelExport pEx = new BRAVEBEX.Proteus.Configuration.Data.ExcelExport();
            // One mapping describes how every row becomes a shape. Each braced field name is
            // resolved per row.
            BRAVEBEX.Proteus.Configuration.Data.ExcelExportCellValueMapping pM = new BRAVEBEX.Proteus.Configuration.Data.ExcelExportCellValueMapping();
            // Builds the template for each shape. The placeholders in braces name the overlay's
            // configured fields, which are then resolved per row.
            pM.BookMarkName = "CREATESHAPE({" + cOverlayControl.ShapeDataFieldName + "}): {" + cOverlayControl.ShapeImageKeyFieldName + "}!{" + cOverlayControl.KeyFieldName + "}";
            // Marks the fill field for the note. The § codes are passed unchanged to the export
            // helper.
            pM.CellNote = "§?{" + cOverlayControl.ShapeFillFieldName + "}";
            // A second fill field adds a left-to-right gradient between the two fills.
            pM.StyleCode = "§§{" + cOverlayControl.ShapeFillFieldName + "}" + (cOverlayControl.ShapeFill2FieldName.Length > 0 ? "§{" + cOverlayControl.ShapeFill2FieldName + "}|Gradient;LeftToRight" : "");
            // The shape text and the image key come from the same fields the overlay uses on
            // screen.
            pM.Value = "{" + cOverlayControl.ShapeTextFieldName + "}";
            pM.ImagePath = "{" + cOverlayControl.ShapeImageKeyFieldName + "}";
            pEx.ExcelExportCellValueMappingList.Add(pM);

            //Build up for PT Export Form
            DevExpress.XtraGrid.GridControl pGrid = new DevExpress.XtraGrid.GridControl();
            // The grid is never added to a form. It exists only to give the export a GridView over
            // the data source.
            pGrid.Name = "cGridCreated";
            pGrid.DataSource = cOverlayControl.DataSource;
            // A fresh BindingContext lets the unparented grid bind, and ForceInitialize then
            // creates its default view.
            pGrid.BindingContext = new BindingContext();
            pGrid.ForceInitialize();
            pEx.SourceControl = (GridView)pGrid.DefaultView;
            // The export uses the layout's image size, not the on-screen zoomed size, as its
            // coordinate system.
            pPTHelper.CoordinateSystem_Width = gImageWidth;
            pPTHelper.CoordinateSystem_Height = gImageHeight;
            pPTHelper.CreateCustomPPTExport(pEx);
        }


        /// <summary>
        /// Has no body. Its menu item is shown only in customization mode.
        /// </summary>
        private void cBarFilterOnThisItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// The link text is passed unchanged to the helper.
        /// </summary>
        private void cToolTipController_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // Hyperlinks in tooltips are either started as processes or evaluated as expressions.
            GeneralUtil.ProcessStartOrEvaluateExpression(e.Link);
        }

        /// <summary>
        /// Disposes the container that owns the tooltip controller, the bar manager and the popup
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the scroller fills the control and holds the overlay, the bottom panel
        /// holds the zoom slider, and the bar manager is attached to the overlay. It also wires the
        /// mouse, menu, resize and zoom events, but the tooltip and double-click events are wired
        /// later by Init.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QSOverlayControl));
            this.cOverlayControl = new BRAVEBEX.Diagrams.AreaOverlay.AreaOverlayControl();
            this.cLegendText = new DevExpress.XtraEditors.LabelControl();
            this.cToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.cLegendLabel = new DevExpress.XtraEditors.LabelControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.gBarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.gEditObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gLoadObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gSaveObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.gDeleteObjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.gAddBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cBarEditModeItem = new DevExpress.XtraBars.BarCheckItem();
            this.cBarSnapToGridItem = new DevExpress.XtraBars.BarCheckItem();
            this.cBarShowGridItem = new DevExpress.XtraBars.BarCheckItem();
            this.cBarGridSizeItem = new DevExpress.XtraBars.BarEditItem();
            this.cGridSizeSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.cBarMoveUpItem = new DevExpress.XtraBars.BarButtonItem();
            this.cBarSaveToFileItem = new DevExpress.XtraBars.BarButtonItem();
            this.cBarCopyToClipboardItem = new DevExpress.XtraBars.BarButtonItem();
            this.cBarExportToPowerPoint = new DevExpress.XtraBars.BarButtonItem();
            this.cBarFilterOnThisItem = new DevExpress.XtraBars.BarButtonItem();
            this.cPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.cScroller = new DevExpress.XtraEditors.XtraScrollableControl();
            this.cZoom = new DevExpress.XtraEditors.ZoomTrackBarControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cOverlayControl)).BeginInit();
            this.cOverlayControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridSizeSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).BeginInit();
            this.cScroller.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cZoom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cOverlayControl
            // 
            this.cOverlayControl.AllowEdit = true;
            this.cOverlayControl.BackColor = System.Drawing.Color.White;
            this.cOverlayControl.Controls.Add(this.cLegendText);
            this.cOverlayControl.Controls.Add(this.cLegendLabel);
            this.cOverlayControl.Controls.Add(this.barDockControlLeft);
            this.cOverlayControl.Controls.Add(this.barDockControlRight);
            this.cOverlayControl.Controls.Add(this.barDockControlBottom);
            this.cOverlayControl.Controls.Add(this.barDockControlTop);
            this.cOverlayControl.DataSource = null;
            this.cOverlayControl.DefaultOutline = null;
            this.cOverlayControl.GridSize = 5;
            this.cOverlayControl.Image = ((System.Drawing.Image)(resources.GetObject("cOverlayControl.Image")));
            this.cOverlayControl.ImageDataFieldName = "Image";
            this.cOverlayControl.ImageDataKeyFieldName = "Key";
            this.cOverlayControl.ImageDataSource = null;
            this.cOverlayControl.ImageOffset = ((System.Drawing.PointF)(resources.GetObject("cOverlayControl.ImageOffset")));
            this.cOverlayControl.ImageSize = new System.Drawing.SizeF(100F, 80F);
            this.cOverlayControl.KeyFieldName = null;
            this.cOverlayControl.Location = new System.Drawing.Point(0, 0);
            this.cOverlayControl.Margin = new System.Windows.Forms.Padding(10);
            this.cOverlayControl.Name = "cOverlayControl";
            this.cOverlayControl.ParentKeyFieldName = null;
            this.cOverlayControl.SelectedOutline = null;
            this.cOverlayControl.ShapeDataFieldName = "ShapeData";
            this.cOverlayControl.ShapeFill2FieldName = null;
            this.cOverlayControl.ShapeFillFieldName = "Fill";
            this.cOverlayControl.ShapeFillModeFieldName = null;
            this.cOverlayControl.ShapeFillSubModeFieldName = null;
            this.cOverlayControl.ShapeImageKeyFieldName = "ImageKey";
            this.cOverlayControl.ShapeTextFieldName = null;
            this.cOverlayControl.ShapeTextFont = new System.Drawing.Font("Arial", 10.5F);
            this.cOverlayControl.ShapeToolTipFieldName = null;
            this.cOverlayControl.ShowGrid = false;
            this.cOverlayControl.Size = new System.Drawing.Size(814, 639);
            this.cOverlayControl.SnapToGrid = false;
            this.cOverlayControl.TabIndex = 11;
            this.cOverlayControl.TextOffsetFieldName = null;
            this.cOverlayControl.ToolTipOffset = new System.Drawing.Point(7, 20);
            this.cOverlayControl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cOverlayControl_MouseClick);
            this.cOverlayControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cOverlayControl_MouseDown);
            this.cOverlayControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.cOverlayControl_MouseMove);
            this.cOverlayControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cOverlayControl_MouseUp);
            // 
            // cLegendText
            // 
            this.cLegendText.AllowHtmlString = true;
            this.cLegendText.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.cLegendText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cLegendText.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.cLegendText.Appearance.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cLegendText.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.cLegendText.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.cLegendText.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cLegendText.Location = new System.Drawing.Point(52, 10);
            this.cLegendText.Margin = new System.Windows.Forms.Padding(10);
            this.cLegendText.Name = "cLegendText";
            this.cLegendText.Size = new System.Drawing.Size(752, 39);
            this.cLegendText.TabIndex = 12;
            this.cLegendText.Text = "..Legend here...";
            this.cLegendText.ToolTipController = this.cToolTipController;
            this.cLegendText.Visible = false;
            // 
            // cToolTipController
            // 
            this.cToolTipController.AllowHtmlText = true;
            this.cToolTipController.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.cToolTipController_HyperlinkClick);
            // 
            // cLegendLabel
            // 
            this.cLegendLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cLegendLabel.Appearance.Image = global::BRAVEBEX.Proteus.Properties.Resources.information;
            this.cLegendLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.cLegendLabel.Location = new System.Drawing.Point(791, 3);
            this.cLegendLabel.Name = "cLegendLabel";
            this.cLegendLabel.Size = new System.Drawing.Size(20, 20);
            this.cLegendLabel.TabIndex = 7;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 639);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(814, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 639);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 639);
            this.barDockControlBottom.Size = new System.Drawing.Size(814, 0);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(814, 0);
            // 
            // gBarManager
            // 
            this.gBarManager.DockControls.Add(this.barDockControlTop);
            this.gBarManager.DockControls.Add(this.barDockControlBottom);
            this.gBarManager.DockControls.Add(this.barDockControlLeft);
            this.gBarManager.DockControls.Add(this.barDockControlRight);
            this.gBarManager.Form = this.cOverlayControl;
            this.gBarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.gEditObjectBarButtonItem,
            this.gLoadObjectBarButtonItem,
            this.gSaveObjectBarButtonItem,
            this.gDeleteObjectBarButtonItem,
            this.barStaticItem1,
            this.gAddBarButtonItem,
            this.cBarEditModeItem,
            this.cBarSnapToGridItem,
            this.cBarShowGridItem,
            this.cBarGridSizeItem,
            this.cBarMoveUpItem,
            this.cBarSaveToFileItem,
            this.cBarCopyToClipboardItem,
            this.cBarExportToPowerPoint,
            this.cBarFilterOnThisItem});
            this.gBarManager.MaxItemId = 40;
            this.gBarManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.cGridSizeSpinEdit});
            // 
            // gEditObjectBarButtonItem
            // 
            this.gEditObjectBarButtonItem.Caption = "Edit Item";
            this.gEditObjectBarButtonItem.Id = 23;
            this.gEditObjectBarButtonItem.Name = "gEditObjectBarButtonItem";
            // 
            // gLoadObjectBarButtonItem
            // 
            this.gLoadObjectBarButtonItem.Caption = "Load Item";
            this.gLoadObjectBarButtonItem.Id = 24;
            this.gLoadObjectBarButtonItem.Name = "gLoadObjectBarButtonItem";
            // 
            // gSaveObjectBarButtonItem
            // 
            this.gSaveObjectBarButtonItem.Caption = "Save Item";
            this.gSaveObjectBarButtonItem.Id = 25;
            this.gSaveObjectBarButtonItem.Name = "gSaveObjectBarButtonItem";
            // 
            // gDeleteObjectBarButtonItem
            // 
            this.gDeleteObjectBarButtonItem.Caption = "Delete Item";
            this.gDeleteObjectBarButtonItem.Id = 26;
            this.gDeleteObjectBarButtonItem.Name = "gDeleteObjectBarButtonItem";
            // 
            // barStaticItem1
            // 
            this.barStaticItem1.Caption = "barStaticItem1";
            this.barStaticItem1.Id = 27;
            this.barStaticItem1.Name = "barStaticItem1";
            this.barStaticItem1.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // gAddBarButtonItem
            // 
            this.gAddBarButtonItem.Caption = "Add Item";
            this.gAddBarButtonItem.Id = 28;
            this.gAddBarButtonItem.Name = "gAddBarButtonItem";
            // 
            // cBarEditModeItem
            // 
            this.cBarEditModeItem.Caption = "EditMode Active";
            this.cBarEditModeItem.Hint = "Click to toggle the editmode state";
            this.cBarEditModeItem.Id = 31;
            this.cBarEditModeItem.Name = "cBarEditModeItem";
            this.cBarEditModeItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarEditModeItem_CheckedChanged);
            // 
            // cBarSnapToGridItem
            // 
            this.cBarSnapToGridItem.Caption = "Snap to Grid";
            this.cBarSnapToGridItem.Id = 32;
            this.cBarSnapToGridItem.Name = "cBarSnapToGridItem";
            this.cBarSnapToGridItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarSnapToGridItem_CheckedChanged);
            // 
            // cBarShowGridItem
            // 
            this.cBarShowGridItem.Caption = "Show Grid";
            this.cBarShowGridItem.Id = 33;
            this.cBarShowGridItem.Name = "cBarShowGridItem";
            this.cBarShowGridItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarShowGridItem_CheckedChanged);
            // 
            // cBarGridSizeItem
            // 
            this.cBarGridSizeItem.Caption = "Grid Size";
            this.cBarGridSizeItem.Edit = this.cGridSizeSpinEdit;
            this.cBarGridSizeItem.EditValue = "10";
            this.cBarGridSizeItem.Id = 34;
            this.cBarGridSizeItem.Name = "cBarGridSizeItem";
            this.cBarGridSizeItem.EditValueChanged += new System.EventHandler(this.cBarGridSizeItem_EditValueChanged);
            // 
            // cGridSizeSpinEdit
            // 
            this.cGridSizeSpinEdit.AutoHeight = false;
            this.cGridSizeSpinEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.cGridSizeSpinEdit.IsFloatValue = false;
            this.cGridSizeSpinEdit.Mask.EditMask = "N00";
            this.cGridSizeSpinEdit.Name = "cGridSizeSpinEdit";
            // 
            // cBarMoveUpItem
            // 
            this.cBarMoveUpItem.Caption = "Move up";
            this.cBarMoveUpItem.Id = 35;
            this.cBarMoveUpItem.Name = "cBarMoveUpItem";
            this.cBarMoveUpItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarMoveUpItem_ItemClick);
            // 
            // cBarSaveToFileItem
            // 
            this.cBarSaveToFileItem.Caption = "Save to File...";
            this.cBarSaveToFileItem.Id = 36;
            this.cBarSaveToFileItem.Name = "cBarSaveToFileItem";
            this.cBarSaveToFileItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarSaveToFileItem_ItemClick);
            // 
            // cBarCopyToClipboardItem
            // 
            this.cBarCopyToClipboardItem.Caption = "Copy to Clipboard";
            this.cBarCopyToClipboardItem.Id = 37;
            this.cBarCopyToClipboardItem.Name = "cBarCopyToClipboardItem";
            this.cBarCopyToClipboardItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarCopyToClipboardItem_ItemClick);
            // 
            // cBarExportToPowerPoint
            // 
            this.cBarExportToPowerPoint.Caption = "Export to PowerPoint";
            this.cBarExportToPowerPoint.Id = 38;
            this.cBarExportToPowerPoint.Name = "cBarExportToPowerPoint";
            this.cBarExportToPowerPoint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarExportToPowerPoint_ItemClick);
            // 
            // cBarFilterOnThisItem
            // 
            this.cBarFilterOnThisItem.Caption = "Filter on This Item";
            this.cBarFilterOnThisItem.Id = 39;
            this.cBarFilterOnThisItem.Name = "cBarFilterOnThisItem";
            this.cBarFilterOnThisItem.Visibility = DevExpress.XtraBars.BarItemVisibility.OnlyInCustomizing;
            this.cBarFilterOnThisItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.cBarFilterOnThisItem_ItemClick);
            // 
            // cPopupMenu
            // 
            this.cPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.cBarEditModeItem, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "", ""),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarSnapToGridItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarShowGridItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarGridSizeItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarMoveUpItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarFilterOnThisItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarSaveToFileItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarCopyToClipboardItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cBarExportToPowerPoint)});
            this.cPopupMenu.Manager = this.gBarManager;
            this.cPopupMenu.Name = "cPopupMenu";
            this.cPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.cPopupMenu_BeforePopup);
            // 
            // cScroller
            // 
            this.cScroller.Controls.Add(this.cOverlayControl);
            this.cScroller.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cScroller.Location = new System.Drawing.Point(0, 0);
            this.cScroller.Name = "cScroller";
            this.cScroller.Size = new System.Drawing.Size(771, 519);
            this.cScroller.TabIndex = 12;
            this.cScroller.SizeChanged += new System.EventHandler(this.cScroller_SizeChanged);
            // 
            // cZoom
            // 
            this.cZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cZoom.EditValue = null;
            this.cZoom.Location = new System.Drawing.Point(582, 3);
            this.cZoom.MenuManager = this.gBarManager;
            this.cZoom.Name = "cZoom";
            this.cZoom.Properties.Middle = 5;
            this.cZoom.Properties.ScrollThumbStyle = DevExpress.XtraEditors.Repository.ScrollThumbStyle.ArrowDownRight;
            this.cZoom.Size = new System.Drawing.Size(185, 20);
            this.cZoom.TabIndex = 12;
            this.cZoom.EditValueChanged += new System.EventHandler(this.cZoom_EditValueChanged);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.cZoom);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 519);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(771, 29);
            this.panelControl1.TabIndex = 13;
            // 
            // QSOverlayControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cScroller);
            this.Controls.Add(this.panelControl1);
            this.Name = "QSOverlayControl";
            this.Size = new System.Drawing.Size(771, 548);
            this.Load += new System.EventHandler(this.QSOverlayControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cOverlayControl)).EndInit();
            this.cOverlayControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGridSizeSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cPopupMenu)).EndInit();
            this.cScroller.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cZoom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
