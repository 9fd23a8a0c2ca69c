/*
 * Hosts a tile-view grid whose layout, tile elements and per-tile context buttons are built at run
 * time from "name=value" definition strings separated by semicolons or newlines. SetupTileView
 * applies the view-level settings first and then turns each newline-separated line into one tile
 * template element, where "control" entries also add buttons to the view. Some settings only store
 * a column name in a field (tooltip, double-click, tile colour), and event handlers read that
 * column for each row later. Context buttons carry a ContextButtonInfo tag: ContextButtonCustomize
 * fills them from the row's bound column, and a click writes back to the row held in
 * gHoverRowHandle before running the tag's expression. Right-clicking empty space opens a menu
 * that toggles the search panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;
using DevExpress.XtraGrid.Views.Tile.ViewInfo;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSTileViewControl : UserControl
    {
        /// <summary>
        /// Field name of the column whose cell text becomes a tile's tooltip; while it is empty,
        /// cToolTipController_GetActiveObjectInfo shows no tooltip.
        /// </summary>
        string gColumn_ToolTip = "";
        /// <summary>
        /// Field name whose string cell value cTileView_ItemDoubleClick passes on as an expression;
        /// it is set only by the "doubleclickcolumn" setting.
        /// </summary>
        string gColumn_DoubleClick = "";
        /// <summary>
        /// When true, a single item click runs the same handler as a double click.
        /// </summary>
        bool gSingleClickMode = false;
        /// <summary>
        /// Field name whose display text cTileView_ItemCustomize turns into a tile back colour; an
        /// empty value turns per-tile colouring off.
        /// </summary>
        string gColumn_TileColor = "";
        /// <summary>
        /// Row targeted by context-button clicks, because the click event carries no row. It is -1
        /// until the mouse moves over a tile or the focused row changes.
        /// </summary>
        int gHoverRowHandle = -1;
        
        /// <summary>
        /// Exposes the inner grid, so callers can set things the definition strings do not cover.
        /// </summary>
        public DevExpress.XtraGrid.GridControl GridControl
        {
            get { return cGridControl; }
        }
        
        /// <summary>
        /// Exposes the tile view itself; definition strings refer to its Columns by name.
        /// </summary>
        public DevExpress.XtraGrid.Views.Tile.TileView TileView
        {
            get { return cTileView; }
        }
        /// <summary>
        /// The same list serves as the view's Images and as the source for "image:N" context
        /// buttons. Those buttons take their glyph while the definition is parsed, so the list has
        /// to be assigned before SetupTileView.
        /// </summary>
        private ImageList gImageList;
        public ImageList ImageList
        {
	        get { return gImageList; }
	        set { gImageList = value;
                cTileView.Images = gImageList;
                }
        }
        

        /// <summary>
        /// Only the designer components are built here; the view has no tile template until
        /// SetupTileView runs.
        /// </summary>
        public QSTileViewControl()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Names in the settings ("checkedcolumn", "column" and so on) are looked up in
        /// cTileView.Columns while the strings are parsed, so those columns need to exist before
        /// this call. Each line of pTileDefString becomes one element and is added right away,
        /// which is what "anchor" depends on. For example, "column=Name;text=A\ncolumn=Price"
        /// yields two elements. An empty line, such as one from a trailing newline, still adds an
        /// element with no settings.
        /// </summary>
        public void SetupTileView(string pTileViewPropertiesDef, string pTileDefString)
        {
            SetTileViewPropertiesFromStringDef(pTileViewPropertiesDef);
            cTileView.TileTemplate.Clear();
            string[] tileDefStrings = pTileDefString.Split('\n');
            foreach (string myElementDefString in tileDefStrings)
                cTileView.TileTemplate.Add(GetTileItemElementFromStringDef(myElementDefString));
        }
        /// <summary>
        /// Settings are split on ';' and '\n', and entries without '=' are skipped. Keys are
        /// matched without regard to case and unknown keys are ignored. Each entry is applied
        /// inside its own try, so a bad value (for example "rows=x" failing int.Parse) is logged
        /// with its name and value, and later entries still apply.
        /// </summary>
        public void SetTileViewPropertiesFromStringDef(string pStringDef)
        {
            // Declared outside the loop so the catch block can log the entry that failed.
            string myProperty = "";
            string myValue = "";
            string[] CommandsAndFunctions = pStringDef.Split(';', '\n');
            foreach (string instruction in CommandsAndFunctions)
            {
                try
                {
                    if (instruction.Contains("="))
                    {
                        // Value is the text between the first and second '='; for "a=b=c" the
                        // value is "b".
                        myProperty = instruction.Split('=')[0].Trim();
                        myValue = instruction.Split('=')[1].Trim();

                        switch (myProperty.ToLower())
                        {
                            case "itemsize":
                                // Size text is parsed by GeneralUtil.StringToSize, the same parser
                                // used by the element "size" key.
                                cTileView.OptionsTiles.ItemSize = GeneralUtil.StringToSize(myValue);
                                break;
                            case "space":
                                cTileView.OptionsTiles.IndentBetweenItems = int.Parse(myValue);
                                break;
                            case "groupspace":
                                cTileView.OptionsTiles.IndentBetweenGroups = int.Parse(myValue);
                                break;
                            case "padding":
                                cTileView.OptionsTiles.ItemPadding = GeneralUtil.StringToPadding(myValue);
                                break;
                            case "rows":
                                cTileView.OptionsTiles.RowCount = int.Parse(myValue);
                                break;
                            case "columns":
                                cTileView.OptionsTiles.ColumnCount = int.Parse(myValue);
                                break;
                            case "orientation":
                                // Any value other than "horizontal" (in any case) gives Vertical.
                                if (myValue.ToLower() == "horizontal")
                                    cTileView.OptionsTiles.Orientation = Orientation.Horizontal;
                                else
                                    cTileView.OptionsTiles.Orientation = Orientation.Vertical;
                                break;
                            case "animate":
                                // bool.Parse accepts only "true" or "false" in any case; "yes" or
                                // "1" throws and is logged.
                                cTileView.OptionsTiles.AllowPressAnimation = bool.Parse(myValue);
                                break;
                            case "showgrouptext":
                                cTileView.OptionsTiles.ShowGroupText = bool.Parse(myValue);
                                break;

                            case "searchpanel":
                                // Only "on" shows the find panel; every other value hides it.
                                if (myValue.ToLower() == "on")
                                    cTileView.ShowFindPanel();
                                else
                                    cTileView.HideFindPanel();
                                break;
                            case "checkedcolumn":
                                // The column is resolved now, so a column added to the view later
                                // is not picked up.
                                cTileView.ColumnSet.CheckedColumn = cTileView.Columns[myValue];
                                break;
                            case "enabledcolumn":
                                cTileView.ColumnSet.EnabledColumn = cTileView.Columns[myValue];
                                break;
                            case "groupcolumn":
                                cTileView.ColumnSet.GroupColumn = cTileView.Columns[myValue];
                                break;
                            case "backgroundimagecolumn":
                                cTileView.ColumnSet.BackgroundImageColumn = cTileView.Columns[myValue];
                                break;
                            case "tilecolorcolumn":
                                // Only the name is stored; cTileView_ItemCustomize resolves it for
                                // every tile as it is drawn.
                                gColumn_TileColor = myValue;
                                break;
                            case "showgroupfield":
                                // This depends on "groupcolumn" appearing earlier in the string;
                                // before that it does nothing.
                                if (cTileView.ColumnSet.GroupColumn != null)
                                    cTileView.ColumnSet.GroupColumn.OptionsColumn.ShowCaption = bool.Parse(myValue);
                                break;
                            case "tooltipcolumn":
                                // Only the name is stored; the tooltip handler resolves it by
                                // field name each time a tooltip is requested.
                                gColumn_ToolTip = myValue;
                                break;
                            case "doubleclickcolumn":
                                gColumn_DoubleClick = myValue;
                                // The double-click handler is subscribed only when this key is
                                // present.
                                cTileView.ItemDoubleClick += cTileView_ItemDoubleClick;
                                break;
                            case "singleclickmode":
                                this.gSingleClickMode = bool.Parse(myValue);
                                // With singleclickmode true, ItemClick is routed to the
                                // double-click handler, so one click runs the row's expression.
                                // The value false subscribes nothing.
                                if (gSingleClickMode)
                                    cTileView.ItemClick += cTileView_ItemDoubleClick;
                                break;
                            case "buttonpaneltopcolor":
                                // An empty value keeps the current panel colour instead of passing
                                // "" to ColorHelper.
                                if (!string.IsNullOrEmpty(myValue))
                                    cTileView.ContextButtonOptions.TopPanelColor = ColorHelper.ColorFromString(myValue);
                                break;
                            case "buttonpanelbottomcolor":
                                if (!string.IsNullOrEmpty(myValue))
                                    cTileView.ContextButtonOptions.BottomPanelColor = ColorHelper.ColorFromString(myValue);
                                break;
                            case "buttonpanelrightcolor":
                                if (!string.IsNullOrEmpty(myValue))
                                    cTileView.ContextButtonOptions.FarPanelColor = ColorHelper.ColorFromString(myValue);
                                break;
                            case "buttonpanelleftcolor":
                                if (!string.IsNullOrEmpty(myValue))
                                    cTileView.ContextButtonOptions.NearPanelColor = ColorHelper.ColorFromString(myValue);
                                break;
                            case "buttonpanelcentercolor":
                                if (!string.IsNullOrEmpty(myValue))
                                    cTileView.ContextButtonOptions.CenterPanelColor = ColorHelper.ColorFromString(myValue);
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage("", QA.LogInfoType.Debug, string.Format("Error when setting TileView Property '{0}' with value '{1}'.  Message: {2}", myProperty, myValue, GeneralUtil.GetCustomExceptionMessage(ex)));
                }

            }
        }

        void cTileView_ItemDoubleClick(object sender, TileViewItemClickEventArgs e)
        {
            // Negative row handles do not refer to data rows, so the click is ignored for them.
            if (e.Item.RowHandle >= 0)
                try
                {
                    // A cell that is not a string becomes null through "as", so nothing runs.
                    // Failures while reading the row end silently in the outer catch.
                    string myExpr = cTileView.GetDataRow(e.Item.RowHandle)[gColumn_DoubleClick] as string; 
                    if (!string.IsNullOrEmpty(myExpr))
                    {
                        try
                        {
                            // The cell text is passed unchanged to
                            // GeneralUtil.ProcessStartOrEvaluateExpression; only errors from this
                            // call are logged.
                            GeneralUtil.ProcessStartOrEvaluateExpression(myExpr);
                        }
                        catch (Exception ex)
                        {
                            BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Debug, "Error in cTileView_ItemDoubleClick.  Fieldvalue: " + myExpr, ex);
                        }
                    }
                }
                catch { }

        }

        /// <summary>
        /// Builds one tile template element from entries separated by ';'. Unlike the view
        /// settings, each entry splits on its first '=' only, so values may contain '='. Later
        /// entries override earlier ones, and a failing entry is logged and skipped. An element is
        /// always returned, even when every entry fails.
        /// </summary>
        public TileItemElement GetTileItemElementFromStringDef( string pStringDef)
        {
            Size myImageSize;
            string myProperty = "";
            string myValue = "";
            TileViewItemElement result = new TileViewItemElement();
            // Newlines are also separators here, so one string holding several lines gives a
            // single element with all of their settings merged.
            string[] CommandsAndFunctions = pStringDef.Split(';', '\n');
            foreach (string instruction in CommandsAndFunctions)
            {                
                try
                {
                    if (instruction.Contains("=") )
                    {
                        int pos = instruction.IndexOf('=');
                        
                        myProperty = instruction.Substring(0, pos).Trim();
                        myValue = instruction.Substring(pos+1).Trim();

                        switch (myProperty.ToLower())
                        {
                            case "column":
                                result.Column = cTileView.Columns[myValue];
                                break;
                            case "text":
                                result.Text = myValue;
                                break;
                            case "textalignment":
                                // Enum.Parse is case-sensitive, so the value must match a
                                // TileItemContentAlignment member exactly. The image follows the
                                // same alignment as the text.
                                result.TextAlignment = (TileItemContentAlignment)Enum.Parse(typeof(TileItemContentAlignment), myValue);
                                result.ImageAlignment = result.TextAlignment;
                                break;
                            case "location":
                                // A location switches alignment to Manual, which a later
                                // "textalignment" entry overrides.
                                result.TextAlignment = TileItemContentAlignment.Manual;
                                result.TextLocation = GeneralUtil.StringToPoint(myValue);
                                result.ImageLocation = result.TextLocation;
                                break;
                            case "width":
                                result.Width = int.Parse(myValue);
                                break;
                            case "height":
                                result.Height = int.Parse(myValue);
                                break;
                            case "size":
                                // One size sets the image size and the element's width and height
                                // together, with Squeeze scaling so the image fits that box.
                                myImageSize = GeneralUtil.StringToSize(myValue);
                                result.ImageSize = myImageSize;
                                result.Width = myImageSize.Width;
                                result.Height = myImageSize.Height;
                                result.ImageScaleMode = TileItemImageScaleMode.Squeeze;
                                break;
                            case "style":
                                // Each '|' in the value becomes '§' before deserialization; the
                                // colour strings of "control" entries go to the same function
                                // without this replacement.
                                result.Appearance.Normal.AssignInternal( BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(myValue.Replace("|", "§"), null) );
                                break;
                            case "anchor":
                                result.AnchorAlignment = (AnchorAlignment)Enum.Parse(typeof(AnchorAlignment), myValue);
                                // The element being parsed is not yet in TileTemplate. While the
                                // third line is parsed Count is 2, so the element anchors to index
                                // 1, the second element. On the first line the index is -1.
                                result.AnchorElementIndex = cTileView.TileTemplate.Count - 1;   // Anchoring to the Immediately preceding element
                                break;
                            case "anchorindex":
                                // If "anchor" follows this entry in the same string, it resets the
                                // index to the preceding element.
                                result.AnchorElementIndex = int.Parse(myValue);
                                break;
                            case "anchorindent":
                                result.AnchorIndent = int.Parse(myValue);
                                break;
                            case "anchoroffset":
                                result.AnchorOffset = GeneralUtil.StringToPoint(myValue);
                                break;
                            case "imageborder":
                                // Only "yes" enables the image border; every other value turns it
                                // off.
                                if (myValue.ToLower() == "yes")
                                    result.ImageBorder = TileItemElementImageBorderMode.Auto;
                                else
                                    result.ImageBorder = TileItemElementImageBorderMode.Never;
                                break;
                            case "imagebordercolor":
                                result.ImageBorderColor = ColorHelper.ColorFromString(myValue);
                                break;
                            case "control":
                                // The value is a '|'-separated list:
                                // type|tooltip|location|action|bound column|normal colour|hover
                                // colour. Pipes are appended so every index exists. For example,
                                // "text:Go" + "||" splits into "text:Go", "", "", so the tooltip
                                // field is "" rather than out of range.
                                string controlType = (myValue + "|").Split('|')[0];
                                string controlToolTip = (myValue + "||").Split('|')[1];
                                string controlLocation = (myValue + "|||").Split('|')[2];
                                string controlAction = (myValue + "||||").Split('|')[3];
                                string controlBoundColumn = (myValue + "|||||").Split('|')[4];
                                string controlNormalColor = (myValue + "||||||").Split('|')[5];
                                string controlHoverColor = (myValue + "|||||||").Split('|')[6];
                                // With no hover colour given, the normal colour is reused for
                                // hover.
                                if (string.IsNullOrEmpty(controlHoverColor))  //use normalcolor when not defined
                                    controlHoverColor = controlNormalColor;
                                bool useHTML = false;
                                // The location must be a ContextItemAlignment member name, parsed
                                // case-sensitively below. A wrong name throws, the entry is
                                // logged, and no button is added.
                                if (string.IsNullOrEmpty(controlLocation))
                                    controlLocation = "TopNear";

                                // An empty type becomes a text button with an empty caption.
                                if (string.IsNullOrEmpty(controlType))
                                    controlType = "Text:";

                                ContextItem controlItem = null;
                                ContextButtonInfo myInfo = new ContextButtonInfo();
                                myInfo.Expression = controlAction;
                                myInfo.BoundColumn = controlBoundColumn;

                                // "image:" and "text:" give plain ContextButtons. useHTML makes
                                // their colour fields deserialize as full appearances instead of a
                                // single fore colour.
                                if (controlType.ToLower().StartsWith("image:") || controlType.ToLower().StartsWith("text:") )
                                {
                                    useHTML = true;
                                    ContextButton myButton = new ContextButton();
                                    if (controlType.ToLower().StartsWith("image:"))
                                    {
                                        // "image:3" takes image 3; non-numeric text falls back to
                                        // 0. With no image list, or an index past its end, no
                                        // glyph is set, and ContextButtonCustomize then treats the
                                        // button as a caption button.
                                        int imageIndex = GeneralUtil.SafeConvertToInt(controlType.Substring(6), 0);
                                        if (gImageList != null && gImageList.Images.Count > imageIndex)
                                            myButton.Glyph = gImageList.Images[imageIndex];
                                    }
                                    else
                                        myButton.Caption = controlType.Substring(5);
                                    controlItem = myButton;
                                }
                                else if (controlType.ToLower() == "checkbox")
                                {
                                    CheckContextButton myButton = new CheckContextButton();
                                    myButton.Caption = controlType;
                                    controlItem = myButton;
                                }
                                else if (controlType.Length > 6 && controlType.Substring(0, 7).ToLower() == "rating:")
                                {
                                    RatingContextButton myButton = new RatingContextButton();
                                    myButton.ItemCount = 5;
                                    myButton.FillPrecision = RatingItemFillPrecision.Full;
                                    if (controlType.Length > 7)
                                        myButton.ItemCount = GeneralUtil.SafeConvertToInt(controlType.Substring(7,1), 5);
                                    if (controlType.Length > 8)
                                        myButton.FillPrecision = controlType.Substring(8,1) == "H" ? RatingItemFillPrecision.Half : RatingItemFillPrecision.Exact;
                                    controlItem = myButton;
                                }
                                else if (controlType.Length > 8 && controlType.Substring(0, 9).ToLower() == "trackbar:")
                                {
                                    TrackBarContextButton myButton = new TrackBarContextButton();
                                    if (controlType.Length > 9)
                                    {
                                        int trackPropsIndex = controlType.IndexOf(',');
                                        bool showZoomButtons = false;
                                        if (trackPropsIndex == -1)
                                            trackPropsIndex = controlType.Length;
                                        else
                                            showZoomButtons = true;
                                        string trackMinMax = controlType.Substring(9, (trackPropsIndex - 9)) ;
                                        int minMaxCharPos = trackMinMax.IndexOf('-');
                                        // Without a '-' after the first character, for example "5"
                                        // or "-5-5", Minimum and Maximum keep their defaults.
                                        if (minMaxCharPos > 0)
                                        {
                                            string minValue = trackMinMax.Substring(0, minMaxCharPos).Trim();
                                            string maxValue = trackMinMax.Substring(minMaxCharPos + 1).Trim();
                                            myButton.Minimum = GeneralUtil.SafeConvertToInt(minValue, 0);
                                            myButton.Maximum = GeneralUtil.SafeConvertToInt(maxValue, 10);
                                        }
                                        myButton.ShowZoomButtons = showZoomButtons;
                                    }
                                    controlItem = myButton;
                                }

                                // An unrecognised type creates no button, and nothing is logged.
                                if (controlItem != null)
                                {
                                    controlItem.Alignment = (ContextItemAlignment) Enum.Parse(typeof (ContextItemAlignment), controlLocation);
                                    // Each button gets a fresh Guid as its Id and name, so buttons
                                    // from identical definitions stay distinct.
                                    controlItem.Id = Guid.NewGuid();
                                    controlItem.Name = controlItem.Id.ToString();
                                    // The tag carries the action expression and bound column to
                                    // ContextButton_Click and cTileView_ContextButtonCustomize.
                                    controlItem.Tag = myInfo;
                                    if (!string.IsNullOrEmpty(controlToolTip))
                                    {
                                        controlItem.ShowToolTips = true;
                                        controlItem.ToolTipIconType = ToolTipIconType.Information;
                                        controlItem.ToolTip = controlToolTip;
                                    }
                                    if (!string.IsNullOrEmpty(controlNormalColor))
                                    {
                                        // Glyph skinning is switched on whenever a colour is
                                        // given, so image glyphs take the colour as well as text.
                                        controlItem.AllowGlyphSkinning = DefaultBoolean.True;
                                        if (useHTML)
                                            controlItem.AppearanceNormal.Assign(GeneralUtil.GetAppearanceFromSerializedString(controlNormalColor, controlItem.AppearanceNormal.Font));
                                        else
                                            controlItem.AppearanceNormal.ForeColor = ColorHelper.ColorFromString(controlNormalColor);
                                    }
                                    if (!string.IsNullOrEmpty(controlHoverColor))
                                    {
                                        controlItem.AllowGlyphSkinning = DefaultBoolean.True;
                                        if (useHTML)
                                            controlItem.AppearanceHover.Assign(GeneralUtil.GetAppearanceFromSerializedString(controlHoverColor, controlItem.AppearanceNormal.Font));
                                        else
                                            controlItem.AppearanceHover.ForeColor = ColorHelper.ColorFromString(controlHoverColor);
                                    }
                                    
                                    // Every button shares one click handler. The buttons go into
                                    // the view's ContextButtons rather than the element, so they
                                    // appear on every tile and get their row values in
                                    // ContextButtonCustomize.
                                    controlItem.Click += ContextButton_Click;
                                    cTileView.ContextButtons.Add(controlItem);
                                }
                                break;
                        }

                    }
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage("", QA.LogInfoType.Debug, string.Format("Error when setting TileTemplate Property '{0}' with value '{1}'.  Message: {2}", myProperty, myValue, GeneralUtil.GetCustomExceptionMessage(ex)));
                }
            }
            return result;
        }

        /// <summary>
        /// The clicked row comes from gHoverRowHandle, not from the event. For check, rating and
        /// track-bar buttons the bound cell is written first, then the expression runs. Every
        /// failure here is swallowed.
        /// </summary>
        void ContextButton_Click(object sender, ContextItemClickEventArgs e)
        {
            if (e.Item.Tag != null && e.Item.Tag is ContextButtonInfo)
            {
                try
                {
                    int rowHandle = this.gHoverRowHandle;
                    // With no tile hovered or focused yet (-1), the click does nothing.
                    if (rowHandle >= 0)
                    {
                        ContextButtonInfo info = (ContextButtonInfo)e.Item.Tag;
                        if (e.Item is CheckContextButton)
                        {
                            // The old value is read as a boolean, falling back to false, and its
                            // negation is written, so an empty cell becomes true.
                            bool oldValue = GeneralUtil.SafeConvertToBoolean(cTileView.GetRowCellValue(rowHandle, info.BoundColumn), false);
                            cTileView.SetRowCellValue(rowHandle, info.BoundColumn, !oldValue);
                            // Each write is followed by UpdateCurrentRow.
                            cTileView.UpdateCurrentRow();
                        }
                        else if (e.Item is RatingContextButton)
                        {
                            cTileView.SetRowCellValue(rowHandle, info.BoundColumn, ((RatingContextButton)e.Item).Rating);
                            cTileView.UpdateCurrentRow();
                        }
                        else if (e.Item is TrackBarContextButton)
                        {
                            cTileView.SetRowCellValue(rowHandle, info.BoundColumn, ((TrackBarContextButton)e.Item).Value);
                            cTileView.UpdateCurrentRow();
                        }

                        if (!string.IsNullOrEmpty(info.Expression))
                        {
                            // "[ROWHANDLE]" is replaced by the row number, so for row 7 an
                            // expression "Edit([ROWHANDLE])" becomes "Edit(7)".
                            string myExpr = info.Expression.Replace("[ROWHANDLE]", rowHandle.ToString());
                            GeneralUtil.ProcessStartOrEvaluateExpression(myExpr);
                        }
                    }
                }
                catch { }
            }
        }


        /// <summary>
        /// Supplies a tooltip only when the pointer is over a data tile, a tooltip column is set
        /// and it exists by field name. Otherwise e.Info stays unset and no tooltip appears.
        /// </summary>
        void cToolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl is DevExpress.XtraGrid.GridControl)
            {
                DevExpress.XtraGrid.Views.Tile.TileView myView = cGridControl.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Tile.TileView;
                if (myView != null && !string.IsNullOrEmpty(gColumn_ToolTip))
                {
                    TileViewHitInfo myInfo = myView.CalcHitInfo(e.ControlMousePosition);
                    if (myInfo.InItem)
                    {
                        if (myInfo.RowHandle >= 0)
                        {
                            try
                            {
                                int rh = myInfo.RowHandle;
                                GridColumn tooltipColumn = myView.Columns.ColumnByFieldName(gColumn_ToolTip);
                                string myToolTip = "";
                                string myBaseToolTip = "";
                                if (tooltipColumn != null)
                                {
                                    // A null cell value throws in ToString; the catch absorbs it
                                    // and no tooltip is shown.
                                    myBaseToolTip = myView.GetRowCellValue(rh, tooltipColumn).ToString();
                                    // The cell text is passed with the row's DataRow to
                                    // GridUtil.GetFormattedString, and the result is what gets
                                    // shown.
                                    myToolTip = GridUtil.GetFormattedString(myView.GetDataRow(rh), myBaseToolTip);
                                    
                                    // A time part of exactly midnight is removed, so "Start
                                    // 00:00:00" becomes "Start".
                                    if (myToolTip.EndsWith(" 00:00:00"))
                                        myToolTip = myToolTip.Replace(" 00:00:00", "");
                                    if (!string.IsNullOrEmpty(myToolTip))
                                    {
                                        // The tooltip uses the column name as its key and a single
                                        // space as its title, with HTML text allowed.
                                        ToolTipControlInfo info = new ToolTipControlInfo(gColumn_ToolTip, myToolTip, " ", false, ToolTipIconType.Information, DefaultBoolean.True);
                                        e.Info = info;
                                    }
                                    return;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }

        private void cPopupMenu_BeforePopup(object sender, CancelEventArgs e)
        {
            // The check mark is set from the find panel's actual state before the menu opens,
            // since "searchpanel=on" or the grid itself may have changed it.
            cBarItemShowSearchPanel.Checked = cTileView.IsFindPanelVisible;
        }

        private void cBarItemShowSearchPanel_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            if (cBarItemShowSearchPanel.Checked)
                cTileView.ShowFindPanel();
            else
                cTileView.HideFindPanel();
        }

        private void cTileView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a plain right click, with no modifier keys held, is handled.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && ModifierKeys == Keys.None)
            {
                DevExpress.XtraGrid.Views.Tile.TileView myView = cGridControl.GetViewAt(e.Location) as DevExpress.XtraGrid.Views.Tile.TileView;
                if (myView != null)
                {
                    TileViewHitInfo myInfo = myView.CalcHitInfo(e.Location);
                    // The menu opens only over empty space; a right click on a tile does nothing
                    // here.
                    if (!myInfo.InItem)
                    {
                        // MousePosition is in screen coordinates, which ShowPopup is given
                        // directly.
                        cPopupMenu.ShowPopup(System.Windows.Forms.Control.MousePosition);
                    }
                }
            }
        }

        private void bBarItemExportPreview_ItemClick(object sender, ItemClickEventArgs e)
        {
            string myFile = GeneralUtil.GetTempFileNameWithTimeStamp("TileViewExport_{0}.pdf");
            // If the helper returns an empty name, nothing is exported.
            if (myFile != "")
            {
                cTileView.ExportToPdf(myFile);
                GeneralUtil.OpenFile(myFile);
            }
        }

        private void cToolTipController_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            // Links clicked in the HTML tooltips go to the same expression runner as tile actions.
            GeneralUtil.ProcessStartOrEvaluateExpression(e.Link);
        }

        private void cTileView_ItemCustomize(object sender, TileViewItemCustomizeEventArgs e)
        {
            // Tiles keep their default colour for negative row handles and while no colour column
            // is set.
            if (e.RowHandle >= 0 && !string.IsNullOrEmpty(gColumn_TileColor))
            {
                try
                {
                    GridColumn tileColorColumn = cTileView.Columns.ColumnByFieldName(gColumn_TileColor);
                    if (tileColorColumn != null)
                    {
                        // The display text (the formatted value) is what gets parsed, and an empty
                        // cell leaves the back colour unchanged.
                        string tileColorValue = cTileView.GetRowCellDisplayText(e.RowHandle, cTileView.Columns[gColumn_TileColor]);
                        if (tileColorValue.Length > 0)
                            e.Item.AppearanceItem.Normal.BackColor = ColorHelper.ColorFromString(tileColorValue);
                    }
                }
                catch (Exception ex)
                {
                    BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Debug, "cTileView_ItemCustomize() caused error", ex);
                }
            }
        }

        /// <summary>
        /// Called for each tile and each shared button, so that every tile shows its own row's
        /// values. Conversion errors, such as Convert.ToDecimal on DBNull, are logged and that
        /// button stays unchanged for this tile.
        /// </summary>
        private void cTileView_ContextButtonCustomize(object sender, TileViewContextButtonCustomizeEventArgs e)
        {
            try
            {
                if (e.Item.Tag is ContextButtonInfo)
                {
                    ContextButtonInfo info = (ContextButtonInfo)e.Item.Tag;
                    // A bound plain button shows the cell value as its tooltip when it has a
                    // glyph, or as its caption otherwise, replacing any "text:" caption.
                    if (e.Item is ContextButton && !string.IsNullOrEmpty(info.BoundColumn))
                    {
                        if (e.Item.Glyph != null)
                            ((ContextButton)e.Item).ToolTip = cTileView.GetRowCellValue(e.RowHandle, info.BoundColumn)?.ToString();
                        else
                            ((ContextButton)e.Item).Caption = cTileView.GetRowCellValue(e.RowHandle, info.BoundColumn)?.ToString() ;
                    }
                    if (e.Item is CheckContextButton)
                    {
                        ((CheckContextButton)e.Item).Checked = GeneralUtil.SafeConvertToBoolean(cTileView.GetRowCellValue(e.RowHandle, info.BoundColumn), false);
                    }
                    if (e.Item is RatingContextButton)
                    {
                        ((RatingContextButton)e.Item).Rating = Convert.ToDecimal(cTileView.GetRowCellValue(e.RowHandle, info.BoundColumn));
                    }
                    if (e.Item is TrackBarContextButton)
                    {
                        ((TrackBarContextButton)e.Item).Value = GeneralUtil.SafeConvertToInt(cTileView.GetRowCellValue(e.RowHandle, info.BoundColumn), 0);
                    }
                }
                
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(QA.LogInfoType.Debug, "Error in ContextButtonCustomize", ex);
            }
            
        }

        private void cTileView_MouseMove(object sender, MouseEventArgs e)
        {
            // The hovered row is recorded only over data tiles. Outside them the last value is
            // kept, so a click after leaving a tile still targets that tile's row.
            TileViewHitInfo myInfo = cTileView.CalcHitInfo(e.Location);
            if (myInfo.InItem)
            {
                if (myInfo.RowHandle >= 0)
                {
                    try
                    {
                        gHoverRowHandle = myInfo.RowHandle;
                    }
                    catch { }
                }
            }
        }

        private void cTileView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Keyboard or programmatic focus changes also retarget context-button clicks, even
            // when the mouse has not moved.
            gHoverRowHandle = e.FocusedRowHandle;
        }



        /// <summary>
        /// Sets the grid's data source; rows read by the handlers come from it.
        /// </summary>
        public void SetDataSource(object pDataSource)
        {
            this.GridControl.DataSource = pDataSource;
        }

        /// <summary>
        /// Per-button data stored in the context item's Tag. BoundColumn is the field name read and
        /// written through Get/SetRowCellValue, and Expression runs on click after [ROWHANDLE] is
        /// substituted.
        /// </summary>
        private class ContextButtonInfo
        {
            private string gBoundColumn;
            /// <summary>
            /// An empty value means the button reads and writes no cell value.
            /// </summary>
            public string BoundColumn
            {
                get { return gBoundColumn; }
                set { gBoundColumn = value; }
            }

            private string gExpression;
            /// <summary>
            /// An empty value means a click runs nothing after writing the bound cell.
            /// </summary>
            public string Expression
            {
                get { return gExpression; }
                set { gExpression = value; }
            }
            
        }
    }
}
