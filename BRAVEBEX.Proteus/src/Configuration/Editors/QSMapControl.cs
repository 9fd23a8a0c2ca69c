/*
 * Hosts a DevExpress map in a user control and keeps it in step with up to two data-bound tables:
 * a top level and a "BACKGROUND" level. Init reads field names and settings from an XML document,
 * builds the tile, vector and marker layers with one MapItemStorage per layer and level, and fills
 * them from the DataViews behind the supplied BindingSources. Shapes are stored in rows as
 * POLYGON, LINESTRING or GEOMETRYCOLLECTION text and parsed into map items. Each item carries its
 * bound DataRowView as an attribute, so the mouse handlers can find the row for a clicked item and
 * write moved coordinates, shape text and length back to it. ActiveLevel selects which field
 * names, storages, flags and binding source the properties return, and gDataRowView holds the row
 * last reached by a position change or a click.
 */
using DevExpress.XtraMap;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.QA;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using System.ComponentModel;
using DevExpress.Map;
using System.Collections.Generic;
using System.Diagnostics;
using DevExpress.XtraBars;
using BRAVEBEX.Proteus.Configuration.Data;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public partial class QSMapControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The map starts disabled. Each time the control becomes visible while the map is still
        /// disabled, a new WinForms timer enables the map 5000 ms later. The timer stops itself on
        /// its first tick, so each timer fires once.
        /// </summary>
        public QSMapControl()
        {
            InitializeComponent();
            cMapControl.Enabled = false;
            // Several visibility changes inside the five seconds each start their own timer. Each
            // of those timers only sets Enabled to true, so the extra ticks have no further
            // effect.
            this.VisibleChanged += (s, e) =>
            {
                if (this.Visible && !cMapControl.Enabled)
                {
                    System.Windows.Forms.Timer vTimer = new System.Windows.Forms.Timer();
                    vTimer.Tick += (s1, e1) =>
                    {
                        vTimer.Stop();
                        cMapControl.Enabled = true;
                    };
                    vTimer.Interval = 5000;
                    vTimer.Start();
                }
            };
        }

        /// <summary>
        /// Wraps the designer's cMapControl. The rest of the class reaches the map through this
        /// property.
        /// </summary>
        public MapControl MapControl
        {
            get
            {
                return cMapControl;
            }
        }

        #region Attribute and Setting Field Names
        /// <summary>
        /// An empty string means the top level. The level-dependent properties upper-case the value
        /// before comparing it to "BACKGROUND", but SetLayerZorder and AllowSelectObject compare
        /// the exact string, so set it to "BACKGROUND" in upper case.
        /// </summary>
        private string gActiveLevel = "";
        public string ActiveLevel
        {
            get
            {
                return gActiveLevel;
            }
            set
            {
                gActiveLevel = value;
                // The layer order is recomputed on every assignment, including assignments of the
                // current value, so the z-order always follows the level in effect.
                SetLayerZorder();
            }
        }


        /// <summary>
        /// A single current row shared by both levels. PositionChanged, MapItemClick and MouseDown
        /// set it, and the editing handlers write coordinates, shape text and style into whatever
        /// row it holds.
        /// </summary>
        private System.Data.DataRowView gDataRowView = null;
        /// <summary>
        /// Holds "POLYGON" or "LINESTRING". MouseDown and MouseMove set it from whichever shape is
        /// selected, and the vertex-removal code uses it to choose the minimum point count (3 or
        /// 2).
        /// </summary>
        private string gSelectedShapeType = "";

        /// <summary>
        /// Names of the five attributes that SetMapItemAttributes puts on every data item. BoundRow
        /// links an item back to its DataRowView. ShapeValue feeds the choropleth colorizer.
        /// Caption and Description fill the tooltip and title patterns. ImageSettings keeps the raw
        /// dot-shape text so SetDotVisibility can restore an icon.
        /// </summary>
        private const string gAttrName_ShapeValue = "ShapeValue";
        private const string gAttrName_BoundRow = "BoundRow";
        private const string gAttrName_ShapeImage = "ImageSettings";
        private const string gAttrName_Caption = "Caption";
        private const string gAttrName_Description = "Description";

        /// <summary>
        /// Reset to true on every mouse down and cleared when a MapDot is hit. A right-click on a
        /// vertex handle therefore removes the point without also opening the popup menu.
        /// </summary>
        bool gAllowShowPopupMenu = true;
        bool gEditMode = false;
        string gGoogleMapsView = "STREETVIEW";
        /// <summary>
        /// An empty key selects OpenStreetMap tiles in Init and leaves out the search layer.
        /// </summary>
        string gBingKey = "";

        /// <summary>
        /// Editing flags per level. Init starts them from its parameters, then narrows them by
        /// expression and by whether the Polygon, Latitude and Longitude columns exist and are
        /// writable.
        /// </summary>
        bool gAllowEdit = true;
        bool gAllowEdit_Bck = true;
        /// <summary>
        /// When false, the popup enables the add-shape items only while the current row still has
        /// no shape text.
        /// </summary>
        bool gAllowMultiShape = true;

        /// <summary>
        /// Visibility flags per level. Init overwrites them from the XML settings, and the ShowXxx
        /// properties read and write the pair for the active level.
        /// </summary>
        bool gShowMap = true;
        bool gShowDots = true;
        bool gShowPins = false;
        bool gShowTitles = true;
        bool gShowShapes = true;
        bool gShowDots_Bck = true;
        bool gShowPins_Bck = false;
        bool gShowTitles_Bck = false;
        bool gShowShapes_Bck = true;

        /// <summary>
        /// When true and edit mode is off, clicking a bound item moves the active binding source to
        /// that item's row, so other controls bound to it follow the map selection.
        /// </summary>
        bool gBindSourceToMap = true;

        /// <summary>
        /// The DataSource setters fill the BindingSource and DataView pairs only when they are
        /// given a BindingSource. Any other object is stored in gDataSource but leaves the previous
        /// binding source and view in place.
        /// </summary>
        private object gDataSource;
        private object gDataSource_Background;
        BindingSource gBindingSource;
        BindingSource gBindingSource_Background;
        DataView gDataView;
        DataView gDataView_Background;


        /// <summary>
        /// Each FieldName_ property returns the _Bck column name while the background level is
        /// active. All the row reads and writes go through these properties, so the two tables can
        /// use different column names.
        /// </summary>
        public string FieldName_ShapeText { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ShapeText_Bck : gFieldName_ShapeText); } }
        public string FieldName_ShapeDescription { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ShapeDescription_Bck : gFieldName_ShapeDescription); } }
        public string FieldName_ShapeValue { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ShapeValue_Bck : gFieldName_ShapeValue); } }
        public string FieldName_Latitude { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_Latitude_Bck : gFieldName_Latitude); } }
        public string FieldName_Longitude { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_Longitude_Bck : gFieldName_Longitude); } }
        public string FieldName_ZoomLevel { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ZoomLevel_Bck : gFieldName_ZoomLevel); } }
        public string FieldName_Polygon { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_Polygon_Bck : gFieldName_Polygon); } }
        public string FieldName_ShapeLength { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ShapeLength_Bck : gFieldName_ShapeLength); } }
        public string FieldName_ShapeColor { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ShapeColor_Bck : gFieldName_ShapeColor); } }
        public string FieldName_ShapeBorderWidth { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_ShapeBorderWidth_Bck : gFieldName_ShapeBorderWidth); } }
        public string FieldName_DotColor { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_DotColor_Bck : gFieldName_DotColor); } }
        public string FieldName_DotSize { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_DotSize_Bck : gFieldName_DotSize); } }
        public string FieldName_DotShape { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_DotShape_Bck : gFieldName_DotShape); } }
        public string FieldName_DotBorderColor { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_DotBorderColor_Bck : gFieldName_DotBorderColor); } }
        public string FieldName_DotBorderWidth { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gFieldName_DotBorderWidth_Bck : gFieldName_DotBorderWidth); } }

        /// <summary>
        /// Reads and writes only the flag of the active level. Toggling a flag in the popup while
        /// the background is active therefore leaves the top level's setting unchanged.
        /// </summary>
        public bool ShowDots
        {
            get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gShowDots_Bck : gShowDots); }
            set { if (gActiveLevel.ToUpper() == "BACKGROUND") gShowDots_Bck = value; else gShowDots = value; }
        }

        public bool ShowPins
        {
            get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gShowPins_Bck : gShowPins); }
            set { if (gActiveLevel.ToUpper() == "BACKGROUND") gShowPins_Bck = value; else gShowPins = value; }
        }

        public bool ShowTitles
        {
            get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gShowTitles_Bck : gShowTitles); }
            set { if (gActiveLevel.ToUpper() == "BACKGROUND") gShowTitles_Bck = value; else gShowTitles = value; }
        }

        public bool ShowShapes
        {
            get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gShowShapes_Bck : gShowShapes); }
            set { if (gActiveLevel.ToUpper() == "BACKGROUND") gShowShapes_Bck = value; else gShowShapes = value; }
        }

        /// <summary>
        /// Default column names for the top level. Init replaces each one with the value read from
        /// the XML document.
        /// </summary>
        string gFieldName_ShapeText = "Title";
        string gFieldName_ShapeDescription = "Description";
        string gFieldName_ShapeValue = "ShapeValue";
        string gFieldName_Latitude = "Latitude";
        string gFieldName_Longitude = "Longitude";
        string gFieldName_ZoomLevel = "ZoomLevel";
        string gFieldName_Polygon = "Polygon";
        string gFieldName_ShapeLength = "ShapeLength";
        string gFieldName_ShapeColor = "ShapeColor";
        string gFieldName_ShapeBorderWidth = "ShapeBorderWidth";
        string gFieldName_DotColor = "DotColor";
        string gFieldName_DotSize = "DotSize";
        string gFieldName_DotShape = "DotShape";
        string gFieldName_DotBorderColor = "DotBorderColor";
        string gFieldName_DotBorderWidth = "DotBorderWidth";

        /// <summary>
        /// Default column names for the background level. Init replaces them in the same way.
        /// </summary>
        string gFieldName_ShapeText_Bck = "Title";
        string gFieldName_ShapeDescription_Bck = "Description";
        string gFieldName_ShapeValue_Bck = "ShapeValue";
        string gFieldName_Latitude_Bck = "Latitude";
        string gFieldName_Longitude_Bck = "Longitude";
        string gFieldName_ZoomLevel_Bck = "ZoomLevel";
        string gFieldName_Polygon_Bck = "Polygon";
        string gFieldName_ShapeLength_Bck = "ShapeLength";
        string gFieldName_ShapeColor_Bck = "ShapeColor";
        string gFieldName_ShapeBorderWidth_Bck = "ShapeBorderWidth";
        string gFieldName_DotColor_Bck = "DotColor";
        string gFieldName_DotSize_Bck = "DotSize";
        string gFieldName_DotShape_Bck = "DotShape";
        string gFieldName_DotBorderColor_Bck = "DotBorderColor";
        string gFieldName_DotBorderWidth_Bck = "DotBorderWidth";
        #endregion


        #region SubControls

        /// <summary>
        /// Each level has an items layer for polygons and polylines, a titles layer for dots and
        /// icons with captions, and a pushpin layer. gMarkersLayer holds only the temporary vertex
        /// and midpoint handles shown while a shape is being edited.
        /// </summary>
        private VectorItemsLayer gItemsLayer;
        private VectorItemsLayer gDataSetMarkersLayer;
        private VectorItemsLayer gTitlesLayer;

        private VectorItemsLayer gItemsLayer_Bck;
        private VectorItemsLayer gDataSetMarkersLayer_Bck;
        private VectorItemsLayer gTitlesLayer_Bck;

        /// <summary>
        /// gSearchLayer is added to the map only when a Bing key is set. gTileLayer draws the base
        /// map and raises the viewport events that update the zoom and coordinate boxes.
        /// </summary>
        private VectorItemsLayer gMarkersLayer;
        private InformationLayer gSearchLayer;
        ImageLayer gTileLayer;


        /// <summary>
        /// Init assigns one storage to each layer as its Data. Adding an item to a storage puts it
        /// on the matching layer, and clearing a storage removes it from the map.
        /// </summary>
        private MapItemStorage gMapitemStorage;
        private MapItemStorage gDataSetMarkersStorage;
        private MapItemStorage gTitlesStorage;

        private MapItemStorage gMapitemStorage_Bck;
        private MapItemStorage gDataSetMarkersStorage_Bck;
        private MapItemStorage gTitlesStorage_Bck;

        private MapItemStorage gMarkerStorage;


        /// <summary>
        /// Storage for the active level's polygons and polylines. CreateShape, the vertex editing
        /// code and SetShapeCoordsToDataRow all work on this storage.
        /// </summary>
        public MapItemStorage MapItemStorage
        {
            get
            {
                return (gActiveLevel.ToUpper() == "BACKGROUND" ? gMapitemStorage_Bck : gMapitemStorage);
            }
        }

        public MapItemStorage DataSetMarkersStorage
        {
            get
            {
                return (gActiveLevel.ToUpper() == "BACKGROUND" ? gDataSetMarkersStorage_Bck : gDataSetMarkersStorage);
            }
        }

        /// <summary>
        /// Storage for the active level's title items, which are MapDots or MapCustomElements
        /// placed at each row's latitude and longitude.
        /// </summary>
        public MapItemStorage TitlesStorage
        {
            get
            {
                return (gActiveLevel.ToUpper() == "BACKGROUND" ? gTitlesStorage_Bck : gTitlesStorage);
            }
        }
        #endregion


        #region Initialize and Control Setup
        /// <summary>
        /// Must run before any handler, because the layers and storages are null until it does. It
        /// reads column names and settings, builds and binds the layers, limits editing by column
        /// state, then builds shapes for the background level first and the top level second.
        /// ActiveLevel is left at "" on return, so the top level is active afterwards.
        /// </summary>
        public void Init(object pDataSource, object pDataSource_Background, System.Xml.XmlDocument pXmlDocument, bool pAllowEdit, bool pAllowEdit_Background, System.Windows.Forms.ImageList pImageList)
        {
            System.Xml.XmlDocument xmlDocument = pXmlDocument;
            string strSettingValue;

            #region Field Values from XMLDocument
            // Top-level column names, each read from a control value whose name is the field name
            // with the "cFieldName_" prefix.
            gFieldName_ShapeText = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeText");
            gFieldName_ShapeDescription = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeDescription");
            gFieldName_Latitude = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_Latitude");
            gFieldName_Longitude = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_Longitude");
            gFieldName_ZoomLevel = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ZoomLevel");
            gFieldName_Polygon = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_Polygon");
            gFieldName_ShapeLength = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeLength");
            gFieldName_ShapeColor = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeColor");
            gFieldName_ShapeBorderWidth = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeBorderWidth");
            gFieldName_DotColor = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotColor");
            gFieldName_DotSize = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotSize");
            gFieldName_DotShape = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotShape");
            gFieldName_DotBorderColor = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotBorderColor");
            gFieldName_DotBorderWidth = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotBorderWidth");
            gFieldName_ShapeValue = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeValue");

            // The same fifteen names for the background table, read from keys carrying the "_Bck"
            // suffix.
            gFieldName_ShapeText_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeText_Bck");
            gFieldName_ShapeDescription_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeDescription_Bck");
            gFieldName_Latitude_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_Latitude_Bck");
            gFieldName_Longitude_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_Longitude_Bck");
            gFieldName_ZoomLevel_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ZoomLevel_Bck");
            gFieldName_Polygon_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_Polygon_Bck");
            gFieldName_ShapeLength_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeLength_Bck");
            gFieldName_ShapeColor_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeColor_Bck");
            gFieldName_ShapeBorderWidth_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeBorderWidth_Bck");
            gFieldName_DotColor_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotColor_Bck");
            gFieldName_DotSize_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotSize_Bck");
            gFieldName_DotShape_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotShape_Bck");
            gFieldName_DotBorderColor_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotBorderColor_Bck");
            gFieldName_DotBorderWidth_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_DotBorderWidth_Bck");
            gFieldName_ShapeValue_Bck = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cFieldName_ShapeValue_Bck");
            #endregion

            #region Setting from XMLDocument
            // The expression result is ANDed with the parameter, so the expression can switch
            // editing off but never on. The background flag below follows the same rule.
            gAllowEdit = pAllowEdit;
            strSettingValue = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cAllowDesignExpression");
            if (!string.IsNullOrEmpty(strSettingValue))
            {
                object vAllowDesign = Repository.Current.Evaluate(strSettingValue);
                if (vAllowDesign != null)
                    gAllowEdit = gAllowEdit && BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vAllowDesign, true);
            }

            gAllowEdit_Bck = pAllowEdit_Background;
            strSettingValue = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cAllowDesignExpression_Bck");
            if (!string.IsNullOrEmpty(strSettingValue))
            {
                object vAllowDesign = Repository.Current.Evaluate(strSettingValue);
                if (vAllowDesign != null)
                    gAllowEdit_Bck = gAllowEdit_Bck && BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vAllowDesign, true);
            }

            // Unlike the editing flags, AllowMultiShape is replaced outright by the expression
            // result rather than ANDed.
            strSettingValue = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cMultiShapeExpression");
            if (!string.IsNullOrEmpty(strSettingValue))
            {
                object vAllowDesign = Repository.Current.Evaluate(strSettingValue);
                if (vAllowDesign != null)
                    AllowMultiShape = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(vAllowDesign, true);
            }

            // Show flags for both levels come straight from the XML settings, replacing the field
            // defaults.
            gShowTitles = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowTitles"), true);
            gShowDots = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowDots"), true);
            gShowPins = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowPins"), true);
            gShowShapes = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowShapes"), true);

            gShowTitles_Bck = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowTitles_Bck"), true);
            gShowDots_Bck = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowDots_Bck"), true);
            gShowPins_Bck = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowPins_Bck"), true);
            gShowShapes_Bck = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowShapes_Bck"), true);

            gShowMap = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToBoolean(BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cShowMap"), true);

            // BingKey
            string strKey;
            // The key is overwritten only when the setting is non-empty, so a key set through
            // BingKey before Init is kept when the XML document has none.
            strKey = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cBingKey");
            if (!string.IsNullOrEmpty(strKey))
                BingKey = strKey;
            #endregion

            #region MapControl Setup

            // Rendering and layout stay suspended until the matching calls at the end of Init, so
            // the many layer and storage changes in between are not drawn one by one.
            MapControl.SuspendLayout();
            MapControl.SuspendRender();
            MapControl.BeginInit();

            // Icon dots written as "ICON:n" use n as an index into this image list.
            MapControl.ImageList = pImageList;

            #region Tile Layer
            gTileLayer = new ImageLayer();
            gTileLayer.ZIndex = 10;
            // Every pan or zoom of the tile layer rewrites the zoom, latitude and longitude boxes.
            // OpenGoogleMapsAtLocation and cBtnUpdateField_Click read those boxes later.
            gTileLayer.ViewportChanged += gTileLayer_ViewportChanged;
            // A provisional colour. The cMapBackgroundColor setting replaces it further down in
            // Init.
            MapControl.BackColor = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString("Silver");
            string strMapImageFile = "";
            if (string.IsNullOrEmpty(strMapImageFile))
            {
                // A Bing key selects Bing hybrid tiles, otherwise OpenStreetMap tiles are used.
                // The mini map below reuses the same provider.
                if (!string.IsNullOrEmpty(gBingKey))
                    gTileLayer.DataProvider = new BingMapDataProvider() { BingKey = this.gBingKey, Kind = BingMapKind.Hybrid };
                else
                    gTileLayer.DataProvider = new OpenStreetMapDataProvider();

                // Replaces the mini map built in the designer with one aligned bottom-right that
                // shows the chosen tile provider.
                MiniMap miniMap = new MiniMap();
                miniMap.Alignment = MiniMapAlignment.BottomRight;
                miniMap.Layers.Add(new MiniMapImageTilesLayer() { DataProvider = gTileLayer.DataProvider });
                MapControl.MiniMap = miniMap;
                gSearchLayer = new InformationLayer();
                gSearchLayer.Name = "Search";
                gSearchLayer.ZIndex = 8;
                if (!string.IsNullOrEmpty(gBingKey))
                {
                    gSearchLayer.DataProvider = new BingSearchDataProvider(
                        ) { BingKey = gBingKey, ShowSearchPanel = true };
                    MapControl.Layers.Add(gSearchLayer);
                }

                MapControl.Layers.Add(gTileLayer);
            }
            else
            {
                MapControl.BackgroundImage = Image.FromFile(strMapImageFile);
                MapControl.BackgroundImageLayout = ImageLayout.Zoom;
                MapControl.MiniMap.Visible = false;
                MapControl.InitialMapSize = new System.Drawing.Size(1000, 1000);
                MapControl.CoordinateSystem = new CartesianMapCoordinateSystem();
            }
            #endregion

            #region Items Layers of Markers, Dots, Shapes and Titles
            // Top Items Layer:
            gItemsLayer = new VectorItemsLayer();
            // The "_Top" and "_Bck" suffixes in layer names are what AllowSelectObject tests to
            // decide whether a click on an item belongs to the active level.
            gItemsLayer.Name = "ItemsLayer_Top";
            // {Caption} and {Description} are filled from the item attributes of those names.
            // cToolTipController_BeforeShow then passes the text through the row formatter as
            // well.
            gItemsLayer.ToolTipPattern = "<b>{Caption}</b><br>{Description}";
            // The colour string uses the "name,percent" form that ColorHelper reads, the same form
            // CreateColorizer builds, for example "Red,80%".
            gItemsLayer.ItemStyle.Fill = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString("Blue,20%");
            gItemsLayer.EnableHighlighting = false;
            gItemsLayer.EnableSelection = false;
            MapControl.Layers.Add(gItemsLayer);

            // Background Items Layer:
            gItemsLayer_Bck = new VectorItemsLayer();
            // The background items layer copies each style setting from the top layer, so both
            // levels look alike until a colorizer is set. CreateColorizer sets one on the top
            // layer only.
            gItemsLayer_Bck.Name = "ItemsLayer_Bck";
            gItemsLayer_Bck.ToolTipPattern = gItemsLayer.ToolTipPattern;
            gItemsLayer_Bck.SelectedItemStyle.Fill = gItemsLayer.SelectedItemStyle.Fill;
            gItemsLayer_Bck.ItemStyle.Fill = gItemsLayer.ItemStyle.Fill;
            gItemsLayer_Bck.SelectedItemStyle.Stroke = gItemsLayer.SelectedItemStyle.Stroke;
            gItemsLayer_Bck.SelectedItemStyle.StrokeWidth = gItemsLayer.SelectedItemStyle.StrokeWidth;
            gItemsLayer_Bck.EnableHighlighting = gItemsLayer.EnableHighlighting;
            gItemsLayer_Bck.EnableSelection = gItemsLayer.EnableSelection;
            MapControl.Layers.Add(gItemsLayer_Bck);


            // Font for Titles
            Font dataFont = new Font("Arial", 10, FontStyle.Regular);
            // Field placeholders in the serialized appearance are replaced first. Only the font of
            // the parsed appearance is used, and if parsing gives null, Arial 10 stays in effect.
            strSettingValue = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cTextColorProperties");
            if (!string.IsNullOrEmpty(strSettingValue))
            {
                strSettingValue = Repository.Current.ReplaceFields(strSettingValue);
                DevExpress.Utils.AppearanceObject xobj = BRAVEBEX.Proteus.Util.GeneralUtil.GetAppearanceFromSerializedString(strSettingValue, dataFont);
                if (xobj != null)
                {
                    dataFont = xobj.Font;
                }
            }

            // Top Titles Layer:
            gTitlesLayer = new VectorItemsLayer();
            // Shape titles draw the Caption attribute of each dot. Custom elements get their text
            // from SetTitlesTextVisibility instead.
            gTitlesLayer.Name = "Titles_Top";
            gTitlesLayer.ItemStyle.Font = dataFont;
            gTitlesLayer.ShapeTitlesVisibility = VisibilityMode.Visible;
            gTitlesLayer.ShapeTitlesPattern = "{Caption}";
            gTitlesLayer.ToolTipPattern = gItemsLayer.ToolTipPattern;
            gTitlesLayer.SelectedItemStyle.Stroke = gItemsLayer.SelectedItemStyle.Stroke;
            gTitlesLayer.SelectedItemStyle.StrokeWidth = gItemsLayer.SelectedItemStyle.StrokeWidth;
            // Builds a bold copy of the default selected font for selected titles. The background
            // titles layer shares this font object.
            gTitlesLayer.SelectedItemStyle.Font = new Font(gTitlesLayer.SelectedItemStyle.Font, FontStyle.Bold);
            gTitlesLayer.EnableHighlighting = false;
            gTitlesLayer.EnableSelection = false;
            MapControl.Layers.Add(gTitlesLayer);

            // Background Titles Layer:
            gTitlesLayer_Bck = new VectorItemsLayer();
            gTitlesLayer_Bck.Name = "Titles_Bck";
            gTitlesLayer_Bck.ItemStyle.Font = gTitlesLayer.ItemStyle.Font;
            gTitlesLayer_Bck.ShapeTitlesVisibility = VisibilityMode.Visible;
            gTitlesLayer_Bck.ShapeTitlesPattern = gTitlesLayer.ShapeTitlesPattern;
            gTitlesLayer_Bck.ToolTipPattern = gTitlesLayer.ToolTipPattern;
            gTitlesLayer_Bck.SelectedItemStyle.Stroke = gItemsLayer.SelectedItemStyle.Stroke;
            gTitlesLayer_Bck.SelectedItemStyle.StrokeWidth = gItemsLayer.SelectedItemStyle.StrokeWidth;
            gTitlesLayer_Bck.SelectedItemStyle.Font = gTitlesLayer.SelectedItemStyle.Font;
            gTitlesLayer_Bck.EnableHighlighting = gTitlesLayer.EnableHighlighting;
            gTitlesLayer_Bck.EnableSelection = gTitlesLayer.EnableSelection;
            MapControl.Layers.Add(gTitlesLayer_Bck);
            #endregion

            #region Items Layer for DataSetMarkers (Pushpins)
            // Top Markers Layer:
            gDataSetMarkersLayer = new VectorItemsLayer();
            // Pushpins from SetDataSetMarkers and from the add-record and set-location menu items
            // go on this layer. Selected pins show red text and a wider stroke.
            gDataSetMarkersLayer.Name = "DataSetMarkers_Top";
            gDataSetMarkersLayer.ToolTipPattern = gItemsLayer.ToolTipPattern;
            gDataSetMarkersLayer.SelectedItemStyle.TextColor = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString("Red");
            gDataSetMarkersLayer.SelectedItemStyle.StrokeWidth = 3;
            MapControl.Layers.Add(gDataSetMarkersLayer);


            // Background Markers Layer:
            gDataSetMarkersLayer_Bck = new VectorItemsLayer();
            gDataSetMarkersLayer_Bck.Name = "DataSetMarkers_Bck";
            gDataSetMarkersLayer_Bck.ToolTipPattern = gDataSetMarkersLayer.ToolTipPattern;
            gDataSetMarkersLayer_Bck.SelectedItemStyle.TextColor = gDataSetMarkersLayer.SelectedItemStyle.TextColor;
            gDataSetMarkersLayer_Bck.SelectedItemStyle.StrokeWidth = gDataSetMarkersLayer.SelectedItemStyle.StrokeWidth;
            MapControl.Layers.Add(gDataSetMarkersLayer_Bck);
            #endregion

            #region Markers Layer for PopupMenu Item Generation
            gMarkersLayer = new VectorItemsLayer();
            gMarkersLayer.Name = "Markers";
            // The name "Markers" is tested by AllowSelectObject and by the tooltip handler, so
            // handles are always clickable and keep their own tooltips.
            gMarkersLayer.ZIndex = 2; // visible above DataSetMarker Layers
            MapControl.Layers.Add(gMarkersLayer);
            #endregion

            #region Initialze StackElements and set up Binding
            gMapitemStorage = new MapItemStorage();
            gTitlesStorage = new MapItemStorage();
            gDataSetMarkersStorage = new MapItemStorage();

            gMapitemStorage_Bck = new MapItemStorage();
            gTitlesStorage_Bck = new MapItemStorage();
            gDataSetMarkersStorage_Bck = new MapItemStorage();

            gMarkerStorage = new MapItemStorage();

            // Each layer is bound to its own storage. The level-dependent storage properties
            // return the top or _Bck storage to match these pairs.
            gItemsLayer.Data = gMapitemStorage;
            gTitlesLayer.Data = gTitlesStorage;
            gDataSetMarkersLayer.Data = gDataSetMarkersStorage;

            gItemsLayer_Bck.Data = gMapitemStorage_Bck;
            gTitlesLayer_Bck.Data = gTitlesStorage_Bck;
            gDataSetMarkersLayer_Bck.Data = gDataSetMarkersStorage_Bck;

            gMarkersLayer.Data = gMarkerStorage;
            #endregion

            #region Center Point and Colorizer
            // Field placeholders are replaced before parsing. The fallback string parses as
            // latitude 58.970, longitude 5.73 and zoom 10.
            string strCordinatesZoomlevel = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cInitialLocationAndZoom");
            if (!string.IsNullOrEmpty(strCordinatesZoomlevel))
            {
                strCordinatesZoomlevel = Repository.Current.ReplaceFields(strCordinatesZoomlevel);
                GeoPointString = strCordinatesZoomlevel;
            }
            else
            {
                GeoPointString = "58.970, 5.73, 10";
            }


            // The legend is created whenever a title is set, but the colorizer is created only
            // when both the range-stop and the colour expressions give non-null results. With
            // opacity 80, a colour named "Green" becomes "Green,80%".
            string strLegendTitle = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cLegendTitle");
            if (!string.IsNullOrEmpty(strLegendTitle))
            {
                // Create Colorizer:
                object vColorGradientRangeStops = null;
                string strColorGradientRangeStops = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cValueListExpression");
                if (!string.IsNullOrEmpty(strColorGradientRangeStops))
                    vColorGradientRangeStops = Repository.Current.Evaluate(strColorGradientRangeStops);

                object vColorGradientNamedColors = null;
                string strColorGradientNamedColors = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cColorListExpression");
                if (!string.IsNullOrEmpty(strColorGradientNamedColors))
                    vColorGradientNamedColors = Repository.Current.Evaluate(strColorGradientNamedColors);

                if (vColorGradientRangeStops != null && vColorGradientNamedColors != null)
                {
                    CreateColorizer(vColorGradientRangeStops, vColorGradientNamedColors, 80);
                }

                // Create Legend
                strLegendTitle = Repository.Current.ReplaceFields(strLegendTitle);
                CreateLegend(strLegendTitle);
            }
            #endregion

            #region Map Related Settings
            // Applies the cShowMap setting to the tile layer. The Show Map toggle later changes
            // both the layer and gShowMap together.
            gTileLayer.Visible = gShowMap;

            string strMapBackgroundColor = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cMapBackgroundColor");
            MapControl.BackColor = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(strMapBackgroundColor);
            string strMapBackgroundImage = BRAVEBEX.Proteus.Util.XMLSerialization.GetControlValue(xmlDocument, "cMapBackgroundImage");
            // Placeholders in the image path are replaced before Image.FromFile loads it as the
            // map background.
            if (!string.IsNullOrEmpty(strMapBackgroundImage))
            {
                strMapBackgroundImage = Repository.Current.ReplaceFields(strMapBackgroundImage);
                MapControl.BackgroundImage = Image.FromFile(strMapBackgroundImage);
            }
            #endregion

            // The events are wired only for BindingSource inputs. Both levels share one
            // ListChanged handler but have separate PositionChanged handlers, each of which sets
            // gDataRowView.
            DataSource = pDataSource; // sets initial gBindingSource and gDataView
            if (gDataSource is BindingSource)
            {
                gBindingSource.PositionChanged += gBindingSource_PositionChanged;
                gBindingSource.ListChanged += gBindingSource_ListChanged;
            }
            DataSource_Background = pDataSource_Background;
            if (gDataSource_Background is BindingSource)
            {
                gBindingSource_Background.PositionChanged += gBindingSource_Background_PositionChanged;
                gBindingSource_Background.ListChanged += gBindingSource_ListChanged;
            }

            #region allow edit depending on attribute columns being readonly
            // Editing the top level needs the Polygon, Latitude and Longitude columns to exist and
            // be writable. A table with Polygon and Latitude but no Longitude column ends with
            // gAllowEdit false, and so does a missing DataView.
            if (gDataView != null)
            {
                if (gDataView.Table.Columns.Contains(gFieldName_Polygon))
                    gAllowEdit = (gAllowEdit && !gDataView.Table.Columns[gFieldName_Polygon].ReadOnly);
                else
                    gAllowEdit = false;

                if (gAllowEdit && gDataView.Table.Columns.Contains(gFieldName_Latitude))
                    gAllowEdit = (gAllowEdit && !gDataView.Table.Columns[gFieldName_Latitude].ReadOnly);
                else
                    gAllowEdit = false;

                if (gAllowEdit && gDataView.Table.Columns.Contains(gFieldName_Longitude))
                    gAllowEdit = (gAllowEdit && !gDataView.Table.Columns[gFieldName_Longitude].ReadOnly);
                else
                    gAllowEdit = false;
            }
            else
                gAllowEdit = false;

            // The same three-column check for the background table, using the _Bck column names.
            if (gDataView_Background != null)
            {
                if (gDataView_Background.Table.Columns.Contains(gFieldName_Polygon_Bck))
                    gAllowEdit_Bck = (gAllowEdit_Bck && !gDataView_Background.Table.Columns[gFieldName_Polygon_Bck].ReadOnly);
                else
                    gAllowEdit_Bck = false;

                if (gAllowEdit_Bck && gDataView_Background.Table.Columns.Contains(gFieldName_Latitude_Bck))
                    gAllowEdit_Bck = (gAllowEdit_Bck && !gDataView_Background.Table.Columns[gFieldName_Latitude_Bck].ReadOnly);
                else
                    gAllowEdit_Bck = false;

                if (gAllowEdit_Bck && gDataView_Background.Table.Columns.Contains(gFieldName_Longitude_Bck))
                    gAllowEdit_Bck = (gAllowEdit_Bck && !gDataView_Background.Table.Columns[gFieldName_Longitude_Bck].ReadOnly);
                else
                    gAllowEdit_Bck = false;
            }
            else
                gAllowEdit_Bck = false;
            #endregion

            // The DataSourceChanged handler is called directly, not as an event, to build the
            // background shapes and apply that level's visibility flags while ActiveLevel points
            // at the background storages.
            ActiveLevel = "BACKGROUND";
            gBindingSource_DataSourceChanged(null, EventArgs.Empty);
            ExecutePopupMenuItemsVisibility();

            // The top level is built last so that it ends up active. Every later call that uses no
            // explicit level works on the top storages until the user switches.
            ActiveLevel = "";
            gBindingSource_DataSourceChanged(null, EventArgs.Empty);
            ExecutePopupMenuItemsVisibility();


            #endregion



            // The SuspendLayout and SuspendRender calls above are resumed here.
            MapControl.EndInit();
            // Render and layout resume in the reverse order of the suspension at the start of
            // Init.
            MapControl.ResumeRender();
            MapControl.ResumeLayout();
        }


        private Uri GetFileUri(string pFilePath)
        {
            return new Uri("file:\\\\" + pFilePath, UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Rounds the zoom to one decimal and swaps a comma decimal for a dot, so 10.456 appears as
        /// "10.5" whatever the culture. Any exception here is swallowed, so a viewport change never
        /// breaks panning.
        /// </summary>
        private void gTileLayer_ViewportChanged(object sender, ViewportChangedEventArgs e)
        {
            try
            {
                cZoomLevel.Text = Math.Round(e.ZoomLevel, 1).ToString().Replace(",", ".");
                UpdateLocationTextBoxes(MapControl.CenterPoint);
            }
            catch { }
        }

        /// <summary>
        /// On a GeoPoint, X is the longitude and Y the latitude. Both are rounded to 8 places and
        /// written with dot decimals, the same form the Update button parses back.
        /// </summary>
        private void UpdateLocationTextBoxes(DevExpress.Map.CoordPoint pPoint)
        {
            cLongitude.Text = Math.Round(pPoint.GetX(), 8).ToString().Replace(",", ".");
            cLatitude.Text = Math.Round(pPoint.GetY(), 8).ToString().Replace(",", ".");
        }


        private void SetLayerHitTestVisibility(bool pVisibility, MapItemStorage pStorage)
        {
            foreach (MapItem m in pStorage.Items)
            {
                m.IsHitTestVisible = pVisibility;
            }
        }

        /// <summary>
        /// Swaps the ZIndex values of the two levels' layers. With the background active, items,
        /// titles and pins are 8, -1 and 0 on top and 5, 6 and 7 on background; otherwise they are
        /// 5, 0 and -1 on top and 8, 7 and 6 on background. The test is the exact string
        /// "BACKGROUND".
        /// </summary>
        private void SetLayerZorder()
        {
            if (ActiveLevel == "BACKGROUND")
            {
                gItemsLayer.ZIndex = 8;
                gItemsLayer_Bck.ZIndex = 5;
                gTitlesLayer.ZIndex = -1;
                gDataSetMarkersLayer.ZIndex = 0;
                gTitlesLayer_Bck.ZIndex = 6;
                gDataSetMarkersLayer_Bck.ZIndex = 7;
            }
            else
            {
                gItemsLayer.ZIndex = 5;
                gItemsLayer_Bck.ZIndex = 8;
                gTitlesLayer.ZIndex = 0;
                gDataSetMarkersLayer.ZIndex = -1;
                gTitlesLayer_Bck.ZIndex = 7;
                gDataSetMarkersLayer_Bck.ZIndex = 6;
            }
        }
        #endregion

        #region Properties


        /// <summary>
        /// Only stores the flag. The Edit Mode toggle handler sets it and also enables the add
        /// items, and the mouse handlers read it to allow dragging and to show the handles.
        /// </summary>
        public bool EditMode
        {
            get { return gEditMode; }
            set { gEditMode = value; }
        }

        public string BingKey
        {
            get { return gBingKey; }
            set { gBingKey = value; }
        }

        /// <summary>
        /// Assumes the binding source's SyncRoot is a DataView. The cast throws for any other list
        /// type.
        /// </summary>
        public object DataSource
        {
            get { return gDataSource; }
            set
            {
                gDataSource = value;
                if (gDataSource is BindingSource)
                {
                    gBindingSource = (BindingSource)gDataSource;

                    gDataView = (DataView)gBindingSource.SyncRoot;
                }
            }
        }

        /// <summary>
        /// Same rule as DataSource. The cBarItemEditBackground toggle is enabled only when this
        /// value is non-null.
        /// </summary>
        public object DataSource_Background
        {
            get { return gDataSource_Background; }
            set
            {
                gDataSource_Background = value;
                if (gDataSource_Background is BindingSource)
                {
                    gBindingSource_Background = (BindingSource)gDataSource_Background;
                    gDataView_Background = (DataView)gBindingSource_Background.SyncRoot;
                }
            }
        }

        /// <summary>
        /// The BindingSource of the active level. The item-click and add-record handlers move or
        /// extend this source, so they act on whichever table is active.
        /// </summary>
        public BindingSource ActiveBindingSource
        {
            get
            {
                return (gActiveLevel.ToUpper() == "BACKGROUND" ? gBindingSource_Background : gBindingSource);
            }
        }

        public DataView ActiveDataView
        {
            get
            {
                return (gActiveLevel.ToUpper() == "BACKGROUND" ? gDataView_Background : gDataView);
            }
        }

        /// <summary>
        /// Read-only. The values were fixed by Init and are read by the popup to enable the Edit
        /// Mode switch.
        /// </summary>
        public bool AllowEdit { get { return (gActiveLevel.ToUpper() == "BACKGROUND" ? gAllowEdit_Bck : gAllowEdit); } }

        public bool AllowMultiShape { get { return gAllowMultiShape; } set { gAllowMultiShape = value; } }

        #endregion

        #region Events

        #region Set Map Data Settings from DataSource Properties
        /// <summary>
        /// Reacts only to property-level changes, where PropertyDescriptor is set, and compares the
        /// column name with the active level's style and text fields. It restyles the items of
        /// gDataRowView, the row last selected, rather than the row at e.NewIndex.
        /// </summary>
        private void gBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.PropertyDescriptor != null)
            {
                if (e.PropertyDescriptor.DisplayName == FieldName_ShapeColor || e.PropertyDescriptor.DisplayName == FieldName_DotColor || e.PropertyDescriptor.DisplayName == FieldName_ShapeBorderWidth || e.PropertyDescriptor.DisplayName == FieldName_DotShape || e.PropertyDescriptor.DisplayName == FieldName_DotSize)
                    UpdateShapeProperties(null, gDataRowView, MapItemStorage);
                else if (e.PropertyDescriptor.DisplayName == FieldName_ShapeText || e.PropertyDescriptor.DisplayName == FieldName_ShapeDescription)
                {
                    UpdateShapeProperties(null, gDataRowView, MapItemStorage);
                    // A text change also re-applies caption visibility, because custom elements
                    // hold the caption in their Text and need it copied again.
                    SetTitlesTextVisibility(ShowTitles);
                }
            }
        }

        /// <summary>
        /// Rebuilds the shapes and title items of the active level from its DataView. Pins are
        /// added when the top-level gShowPins flag is set, whichever level is active, and
        /// SetDataSetMarkers then fills the active level's storage.
        /// </summary>
        private void gBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            CreateShapes();
            if (this.gShowPins) SetDataSetMarkers();
        }


        // Event that will be raised when the current DataRow has changed (DataRowView)
        private void gBindingSource_PositionChanged(object sender, EventArgs e)
        {
            // The `as` cast yields null when the current item is not a DataRowView, and
            // BindingSourcePositionChanged then returns without doing anything.
            gDataRowView = gBindingSource.Current as DataRowView;
            BindingSourcePositionChanged();
        }

        // Event that will be raised when the current DataRow has changed (DataRowView)
        private void gBindingSource_Background_PositionChanged(object sender, EventArgs e)
        {
            gDataRowView = gBindingSource_Background.Current as DataRowView;
            BindingSourcePositionChanged();
        }

        /// <summary>
        /// A new row has no location yet, so it gets the current map centre written into its
        /// latitude and longitude. An existing row recentres the map on its stored point unless
        /// that point is (0,0), which is what GetCurrentGeoPoint returns when either column is
        /// missing or DBNull.
        /// </summary>
        private void BindingSourcePositionChanged()
        {
            if (gDataRowView == null) return;

            DevExpress.Map.CoordPoint vPoint = GetCurrentGeoPoint(); // looks into datarow to find latitude and longitude columns
            if (gDataRowView.IsNew)
            {
                vPoint = this.MapControl.CenterPoint;
                SetGeoPointToDataRow(gDataRowView, vPoint);
            }
            else
            {
                if (vPoint == null) return;

                // (0,0) is treated as "no location", so rows without coordinates leave the view
                // where it is.
                if (vPoint.GetX() != 0 || vPoint.GetY() != 0)
                    MapControl.CenterPoint = vPoint;

                // Zoom is applied only when the column exists, is not DBNull and Update Zoom is
                // checked. The unboxing cast requires the column to hold a double.
                if (gDataRowView.DataView.Table.Columns.Contains(FieldName_ZoomLevel) && gDataRowView[FieldName_ZoomLevel] != System.DBNull.Value && cUpdateZoom.Checked)
                    MapControl.ZoomLevel = (double)gDataRowView[FieldName_ZoomLevel];

                // Highlights the row's shapes, then its pushpin and its title, so the map
                // selection follows the binding source.
                SelectPolygon(gDataRowView, this.MapItemStorage);
                SelectMapItem(gDataRowView, "datasetmarkers");
                SelectMapItem(gDataRowView, "titles");
            }
        }

        /// <summary>
        /// The storage is chosen by comparing the row with the top binding source's Current: equal
        /// means top storages, anything else the background ones. The loop assigns SelectedItem for
        /// each match, so the last matching item stays selected. Exceptions, such as an item with
        /// no BoundRow attribute, are swallowed.
        /// </summary>
        private void SelectMapItem(DataRowView pDataRow, string vType)
        {
            try
            {
                bool bActive = pDataRow.Equals(gBindingSource.Current);
                MapItemStorage mapItemStorage;
                if (vType.ToLower() == "datasetmarkers")
                    mapItemStorage = (bActive ? gDataSetMarkersStorage : gDataSetMarkersStorage_Bck);
                else if (vType.ToLower() == "titles")
                    mapItemStorage = (bActive ? gTitlesStorage : gTitlesStorage_Bck);
                else
                    return;

                MapItemsLayerBase mL = null;
                if (mapItemStorage.Items.Count > 0)
                {
                    // The layer is taken from the first item, which works because every item in
                    // one storage sits on the single layer that storage is bound to.
                    mL = mapItemStorage.Items[0].Layer;
                    mL.SelectedItems.Clear();
                    foreach (MapItem m in mapItemStorage.Items)
                    {
                        if (m.Attributes[gAttrName_BoundRow].Value.Equals(pDataRow))
                            mL.SelectedItem = m;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// GetMapItemsFromDataRow returns a new list and never null, so the top items layer's
        /// selection is always cleared and replaced, possibly with an empty list. It is replaced on
        /// gItemsLayer even when a background storage is passed.
        /// </summary>
        private void SelectPolygon(DataRowView pDataRow, MapItemStorage pStorage)
        {
            try
            {
                List<MapItem> vItems = GetMapItemsFromDataRow(pDataRow, pStorage);
                if (vItems != null)
                {
                    this.gItemsLayer.SelectedItems.Clear();
                    this.gItemsLayer.SelectedItems.AddRange(vItems);
                }
            }
            catch { }
        }

        private void SelectMapItem(DataRowView pDataRow, MapItemStorage pStorage)
        {
            MapItemsLayerBase mL = null;

            if (pStorage.Items.Count > 0)
            {
                mL = pStorage.Items[0].Layer;
                mL.SelectedItems.Clear();
                foreach (MapItem m in pStorage.Items)
                {
                    if (m.Attributes[gAttrName_BoundRow].Value.Equals(pDataRow))
                        mL.SelectedItem = m;
                }
            }
        }

        /// <summary>
        /// Returns null only when the top binding source has no current item. Otherwise it returns
        /// a GeoPoint that defaults to (0,0). Rows equal to the top Current use the top column
        /// names; any other row uses the _Bck names.
        /// </summary>
        private GeoPoint GetCurrentGeoPoint() // looks into datarow to find latitude and longitude columns
        {
            if (gBindingSource.Current == null) return null;

            DevExpress.XtraMap.GeoPoint vPoint = new GeoPoint();
            bool bActive = gDataRowView.Equals(gBindingSource.Current);
            string vFieldLatitude = (bActive ? this.gFieldName_Latitude : this.gFieldName_Latitude_Bck);
            string vFieldLongitude = (bActive ? this.gFieldName_Longitude : this.gFieldName_Longitude_Bck);

            if (gDataRowView.DataView.Table.Columns.Contains(vFieldLatitude) && gDataRowView.DataView.Table.Columns.Contains(vFieldLongitude))
            {
                if (gDataRowView[vFieldLatitude] != System.DBNull.Value && gDataRowView[vFieldLongitude] != System.DBNull.Value)
                {
                    vPoint.Latitude = (double)gDataRowView[vFieldLatitude];
                    vPoint.Longitude = (double)gDataRowView[vFieldLongitude];
                }
            }

            return vPoint;
        }

        /// <summary>
        /// Uses the active level's column names and never returns null. A row with a missing or
        /// DBNull coordinate yields (0,0), so callers' null checks never skip a row.
        /// </summary>
        private GeoPoint GetGeoPointFromDataRow(DataRowView pDataRowView) // looks into datarow to find latitude and longitude columns
        {
            DevExpress.XtraMap.GeoPoint vPoint = new GeoPoint();

            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_Latitude) && pDataRowView.DataView.Table.Columns.Contains(FieldName_Longitude))
            {
                if (pDataRowView[FieldName_Latitude] != System.DBNull.Value && pDataRowView[FieldName_Longitude] != System.DBNull.Value)
                {
                    vPoint.Latitude = (double)pDataRowView[FieldName_Latitude];
                    vPoint.Longitude = (double)pDataRowView[FieldName_Longitude];
                }
            }

            return vPoint;
        }

        /// <summary>
        /// Writes latitude from Y and longitude from X, and writes both or neither, depending on
        /// whether both columns exist.
        /// </summary>
        private void SetGeoPointToDataRow(DataRowView pDataRowView, DevExpress.Map.CoordPoint pGeoPoint) // looks into datarow to find latitude and longitude columns
        {
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_Latitude) && pDataRowView.DataView.Table.Columns.Contains(FieldName_Longitude))
            {
                pDataRowView[FieldName_Latitude] = pGeoPoint.GetY();
                pDataRowView[FieldName_Longitude] = pGeoPoint.GetX();
            }
        }

        /// <summary>
        /// The length is the kilometre value computed by GetShapeLength. Nothing is written when
        /// the active level has no ShapeLength column.
        /// </summary>
        private void SetShapeLengthToDataRow(DataRowView pDataRowView, double pLength)
        {
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeLength))
            {
                pDataRowView[FieldName_ShapeLength] = pLength;
            }
        }

        /// <summary>
        /// Serializes every item in the active storage that is bound to this row into one shape
        /// string. With two shapes bound to the row, the column receives a GEOMETRYCOLLECTION.
        /// </summary>
        private void SetShapeCoordsToDataRow(DataRowView pDataRowView)
        {
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_Polygon))
            {
                List<MapItem> vItems = GetMapItemsFromDataRow(pDataRowView, MapItemStorage);

                pDataRowView[FieldName_Polygon] = GetShapeStringFromMapItem(vItems);
            }
        }
        #endregion

        #region Visibility of Titles and Description Text
        /// <summary>
        /// MapDots show or hide their shape title, while custom elements get the Caption attribute
        /// copied into their Text, or an empty string when hidden. MapCustomElement derives from
        /// MapPointer, so the `as` cast succeeds.
        /// </summary>
        private void SetTitlesTextVisibility(bool pVisible)
        {
            foreach (MapItem m in TitlesStorage.Items)
            {
                if ((m is MapDot))
                    (m as MapDot).TitleOptions.Visibility = (pVisible ? VisibilityMode.Visible : VisibilityMode.Hidden);
                else if (m is MapCustomElement)
                    (m as MapPointer).Text = (pVisible ? m.Attributes[gAttrName_Caption].Value.ToString() : "");
            }
        }

        /// <summary>
        /// Sets Visible on every item in the given storage. The items stay in the storage, so
        /// hidden shapes keep their data and handles can be rebuilt later.
        /// </summary>
        private void SetMapItemVisibility(bool pVisible, MapItemStorage pMapItemStorage)
        {
            foreach (MapItem m in pMapItemStorage.Items)
            {
                m.Visible = pVisible;
            }
        }

        /// <summary>
        /// Hiding makes dots transparent and removes icons and images rather than deleting the
        /// items, so captions can still be shown. Showing them re-applies the style from the row
        /// with pDotOnly true, so the row's shapes are not restyled.
        /// </summary>
        private void SetDotVisibility(bool pVisible)
        {
            foreach (MapItem m in TitlesStorage.Items)
            {
                if ((m is MapDot))
                {
                    if (!pVisible)
                    {
                        m.Fill = Color.Transparent;
                        m.Stroke = Color.Transparent;

                    }
                    else
                        UpdateShapeProperties(m, (DataRowView)m.Attributes[gAttrName_BoundRow].Value, true, TitlesStorage);
                }
                else if (m is MapCustomElement)
                {
                    if (!pVisible)
                    {
                        (m as MapPointer).ImageIndex = -1;
                        (m as MapPointer).Image = null;
                    }
                    else
                    {
                        // The image settings attribute keeps the original "ICON:" or "IMAGE:"
                        // text, which is what allows the icon to be restored after it was cleared.
                        SetMapCustomElementShapeTypeSettings(m as MapCustomElement, m.Attributes[gAttrName_ShapeImage].Value.ToString());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Works only when the active binding source wraps a DataView that has both the text and
        /// the description column; otherwise the existing pins are left alone. Pins are rebuilt
        /// from scratch, and since GetGeoPointFromDataRow never returns null, every row gets a pin,
        /// with rows lacking coordinates placed at (0,0).
        /// </summary>
        public void SetDataSetMarkers()
        {
            if ((ActiveBindingSource != null) && (ActiveBindingSource.DataSource is DataView))
            {
                if ((ActiveBindingSource.DataSource as DataView).Table.Columns.Contains(FieldName_ShapeText) && (ActiveBindingSource.DataSource as DataView).Table.Columns.Contains(FieldName_ShapeDescription))
                {
                    DataSetMarkersStorage.Items.Clear();
                    foreach (DataRowView drv in (ActiveBindingSource.DataSource as DataView))
                    {
                        var p = GetGeoPointFromDataRow(drv);
                        if (p != null)
                        {
                            MapPushpin pushpin = NewMapPushpin(drv[FieldName_ShapeText].ToString(), drv[FieldName_ShapeDescription].ToString(), p, drv);
                            DataSetMarkersStorage.Items.Add(pushpin);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Called after a title or pin drag. It moves the row's title item and its pushpin to the
        /// location now stored in the row, so whichever of the two was not dragged follows the
        /// other.
        /// </summary>
        private void UpdatePushpinAndTitleLocation(DataRowView pDataRowView)
        {
            if (ActiveBindingSource != null)
            {
                GeoPoint vPoint = GetGeoPointFromDataRow(pDataRowView);
                if (vPoint != null)
                {
                    var titleMapItem = GetMapItemFromDataRow(pDataRowView, TitlesStorage);
                    var pointerMapItem = GetMapItemFromDataRow(pDataRowView, DataSetMarkersStorage);
                    if (titleMapItem != null)
                        SetLocationToMapItem(titleMapItem, vPoint);
                    if (pointerMapItem != null)
                        (pointerMapItem as MapPushpin).Location = vPoint;
                }
            }
        }

        /// <summary>
        /// Strips the POLYGON and LINESTRING wrappers and every ")", then splits on commas; each
        /// part is "latitude longitude". For "POLYGON ((58.9 5.7, 59.0 5.8))" this gives (58.9,
        /// 5.7) and (59.0, 5.8). Empty parts leave null slots at the end of the array, and a part
        /// without a space throws.
        /// </summary>
        private GeoPoint[] GetGetPointsFromPolygonString(string pPolygonString)
        {
            string ws = pPolygonString.Replace("POLYGON ((", "").Replace("))", "");
            ws = ws.Replace("LINESTRING (", "").Replace(")", "");
            string[] parts = ws.Split(",".ToCharArray());
            GeoPoint[] vPoints = new GeoPoint[parts.Length];
            int index = 0;
            foreach (string s in parts)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    string cc = s.Trim();
                    string c1 = cc.Split(" ".ToCharArray())[0].Trim();
                    string c2 = cc.Split(" ".ToCharArray())[1].Trim();
                    GeoPoint vPoint = new GeoPoint(BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(c1,
                        -9, true), BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(c2, -9, true));
                    vPoints[index++] = vPoint;
                }
            }
            return vPoints;
        }

        /// <summary>
        /// One shape gives its own string, several give "GEOMETRYCOLLECTION(" followed by the
        /// shapes joined with ";" and a closing ")", and none gives null. Semicolons are used
        /// because commas already separate the points, and CreateShape splits the collection on the
        /// same character.
        /// </summary>
        private string GetShapeStringFromMapItem(List<MapItem> pMapItems)
        {
            string vShapeTypeString = "";
            List<string> shapes = new List<string>();
            CoordPointCollection vPoints = null;
            foreach (MapItem m in pMapItems)
            {
                if (m is MapPolygon)
                {
                    vPoints = (m as MapPolygon).Points;
                    vShapeTypeString = "POLYGON (([COORDS]))";
                }
                else if (m is MapPolyline)
                {
                    vPoints = (m as MapPolyline).Points;
                    vShapeTypeString = "LINESTRING ([COORDS])";
                }
                string coords = GetCoordStringFromMapItem(vPoints);
                vShapeTypeString = vShapeTypeString.Replace("[COORDS]", coords);
                shapes.Add(vShapeTypeString);

            }
            if (shapes.Count > 1)
                return ("GEOMETRYCOLLECTION(" + string.Join(";", shapes.ToArray()) + ")");
            else if (shapes.Count > 0)
                return shapes[0];
            else
                return null;
        }

        /// <summary>
        /// Writes "latitude longitude" pairs separated by ", ", the order
        /// GetGetPointsFromPolygonString reads back. Points (58.97, 5.73) and (59, 5.8) become
        /// "58.97 5.73, 59 5.8"; comma decimals are turned into dots so the text parses in any
        /// culture.
        /// </summary>
        private string GetCoordStringFromMapItem(CoordPointCollection pPoints)
        {
            string vStr = "";
            int vIndex = 0;
            foreach (CoordPoint c in pPoints)
            {
                vStr = vStr + c.GetY().ToString().Replace(",", ".") + " " + c.GetX().ToString().Replace(",", ".");
                // The comma goes after every point except the last one.
                if (++vIndex < pPoints.Count)
                    vStr = vStr + ", ";
            }
            return vStr;
        }

        #region Create and Update Shape Vector Items
        private void CreateShapes()
        {
            CreateShapes(ActiveDataView);
        }

        /// <summary>
        /// The column is chosen by whether the view is gDataView, while CreateShape reads its
        /// columns through the ActiveLevel properties. The two agree only when ActiveLevel matches
        /// the view passed in. Rows with a DBNull shape get neither a shape nor a title item.
        /// </summary>
        private void CreateShapes(DataView pDataView)
        {
            string vFieldName = this.gFieldName_Polygon_Bck;
            if (pDataView != null && pDataView.Equals(gDataView)) vFieldName = this.gFieldName_Polygon;
            if ((!string.IsNullOrEmpty(vFieldName)) && pDataView != null)
            {
                // Clears the active level's storages first, so repeated calls rebuild the items
                // instead of adding duplicates.
                MapItemStorage.Items.Clear();
                TitlesStorage.Items.Clear();
                foreach (DataRowView row in pDataView)
                {
                    if (row[vFieldName] != System.DBNull.Value)
                        CreateShape(row);
                }
            }
        }

        private void UpdateShapeProperties(MapItem pMapDot, DataRowView pDataRowView, MapItemStorage pMapItemStorage)
        {
            UpdateShapeProperties(pMapDot, pDataRowView, false, pMapItemStorage);
        }

        /// <summary>
        /// Reads the style from the row, with defaults wherever a column is missing. Shapes get the
        /// shape colour as their fill for polygons, or as stroke colour and width for polylines;
        /// pDotOnly skips this step. The title item, given or found in TitlesStorage, then gets its
        /// attributes and its dot style.
        /// </summary>
        private void UpdateShapeProperties(MapItem pMapDot, DataRowView pDataRowView, bool pDotOnly, MapItemStorage pMapItemStorage)
        {
            string vFillColor = "";
            int vsBorderWidth = 1;
            string vDotFillColor = "Transparent";
            int vDotSize = 20;
            string vShapeType = "Circle";
            string vDotBorderColor = "";
            int vDotBorderWidth = 1;
            string vTitleText = "";
            string vDescription = "";

            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeColor)) vFillColor = pDataRowView[FieldName_ShapeColor].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeBorderWidth)) vsBorderWidth = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(pDataRowView[FieldName_ShapeBorderWidth], 2);

            // pMapItemStorage is used only for this shape lookup. The title item below is always
            // looked up in TitlesStorage.
            if (!pDotOnly)
            {
                List<MapItem> vMapItems = GetMapItemsFromDataRow(pDataRowView, pMapItemStorage);
                foreach (MapItem v in vMapItems)
                {
                    if (v is MapPolygon) { (v as MapPolygon).Fill = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(vFillColor); }
                    if (v is MapPolyline) { (v as MapPolyline).Stroke = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(vFillColor); (v as MapPolyline).StrokeWidth = vsBorderWidth; }
                }
            }
            // DotShape doubles as the icon setting: "ICON:…" and "IMAGE:…" go to custom elements,
            // and any other text on a MapDot gives a rectangle unless it equals "CIRCLE" in any
            // case.
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_DotShape)) vShapeType = pDataRowView[FieldName_DotShape].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_DotColor)) vDotFillColor = pDataRowView[FieldName_DotColor].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_DotSize)) vDotSize = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(pDataRowView[FieldName_DotSize], 5);
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_DotBorderColor)) vDotBorderColor = pDataRowView[FieldName_DotBorderColor].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_DotBorderWidth)) vDotBorderWidth = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(pDataRowView[FieldName_DotBorderWidth], 2);
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeText)) vTitleText = pDataRowView[FieldName_ShapeText].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeDescription)) vDescription = pDataRowView[FieldName_ShapeDescription].ToString();

            MapItem vMItem = pMapDot;
            // Without a given item, the row's first title item in the active storage is used. Rows
            // that never got a title item are skipped.
            if (vMItem == null) vMItem = GetMapItemFromDataRow(pDataRowView, TitlesStorage);

            if (vMItem != null)
            {
                // Re-applies the attributes so caption, description and value follow edits to the
                // row. Tooltips and titles read them from the item.
                SetMapItemAttributes(vMItem, pDataRowView);

                if (vMItem is MapDot)
                {
                    vMItem.Fill = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(vDotFillColor);
                    vMItem.Stroke = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(vDotBorderColor);
                    vMItem.StrokeWidth = vDotBorderWidth;
                    (vMItem as MapDot).Size = vDotSize;
                    (vMItem as MapDot).ShapeKind = (vShapeType.ToUpper() == "CIRCLE" ? MapDotShapeKind.Circle : MapDotShapeKind.Rectangle);
                }
                else if (vMItem is MapCustomElement)
                {
                    SetMapCustomElementShapeTypeSettings(vMItem as MapCustomElement, vShapeType);
                }
            }
        }

        /// <summary>
        /// "ICON:n" sets the image index from the Init image list; "ICON: 3" gives index 3 after
        /// the five-character prefix is cut and the rest trimmed. "IMAGE:path" resolves the path
        /// against the repository folder and loads it, and a failed load leaves the item without an
        /// image.
        /// </summary>
        private void SetMapCustomElementShapeTypeSettings(MapCustomElement pMapItem, string pDotShapeProperties)
        {
            if (pDotShapeProperties.ToUpper().StartsWith("ICON:"))
                pMapItem.ImageIndex = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(pDotShapeProperties.Substring(5).Trim(), 1);
            else if (pDotShapeProperties.ToUpper().StartsWith("IMAGE:"))
            {
                var vFilePath = pDotShapeProperties.Substring(6).Trim();
                vFilePath = BRAVEBEX.Proteus.Util.GeneralUtil.GetRelativeRepositoryFolder(vFilePath);
                try
                {
                    Image image = Image.FromFile(vFilePath);
                    pMapItem.Image = image;
                    
                }
                catch
                { }
            }

            pMapItem.TextAlignment = DevExpress.XtraMap.TextAlignment.Bottom;
        }

        /// <summary>
        /// Returns the first item whose BoundRow attribute equals the row. Items without that
        /// attribute, such as vertex handles, are skipped.
        /// </summary>
        private MapItem GetMapItemFromDataRow(DataRowView pDataRowView, MapItemStorage pStorage)
        {
            foreach (MapItem m in pStorage.Items)
            {
                if ((m.Attributes[gAttrName_BoundRow] != null) && (m.Attributes[gAttrName_BoundRow].Value.Equals(pDataRowView)))
                    return m;
            }
            return null;
        }

        /// <summary>
        /// The same match as GetMapItemFromDataRow but returns every matching item, as a row can
        /// own several shapes through a GEOMETRYCOLLECTION.
        /// </summary>
        private List<MapItem> GetMapItemsFromDataRow(DataRowView pDataRowView, MapItemStorage pStorage)
        {
            List<MapItem> vMaps = new List<MapItem>();
            foreach (MapItem m in pStorage.Items)
            {
                if ((m.Attributes[gAttrName_BoundRow] != null) && (m.Attributes[gAttrName_BoundRow].Value.Equals(pDataRowView)))
                    vMaps.Add(m);
            }
            return vMaps;
        }

        /// <summary>
        /// Creates one or more shapes from the row's shape text, then exactly one title item at the
        /// row's location. Every column is read through the ActiveLevel properties, so ActiveLevel
        /// must match the row's table when this is called.
        /// </summary>
        private void CreateShape(DataRowView pBoundRow)
        {
            string vShape = "";
            string vTitleText = "";
            string vDescription = "";
            string vDotSettings = "";
            object oVal = null;

            if (pBoundRow.DataView.Table.Columns.Contains(FieldName_Polygon)) vShape = pBoundRow[FieldName_Polygon].ToString();
            if (pBoundRow.DataView.Table.Columns.Contains(FieldName_ShapeText)) vTitleText = pBoundRow[FieldName_ShapeText].ToString();
            if (pBoundRow.DataView.Table.Columns.Contains(FieldName_ShapeDescription)) vDescription = pBoundRow[FieldName_ShapeDescription].ToString();
            if (pBoundRow.DataView.Table.Columns.Contains(FieldName_DotShape)) vDotSettings = pBoundRow[FieldName_DotShape].ToString();
            if (pBoundRow.DataView.Table.Columns.Contains(FieldName_ShapeValue)) oVal = pBoundRow[FieldName_ShapeValue];

            double vValue = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(oVal, 0);
            MapItem vMap = null;
            // The prefix and the last character are cut, then the rest is split on ";".
            // "GEOMETRYCOLLECTION(POLYGON ((1 2, 3 4));LINESTRING (5 6, 7 8))" gives "POLYGON ((1
            // 2, 3 4))" and "LINESTRING (5 6, 7 8)", each passed to CreateMapItem.
            if (vShape.StartsWith("GEOMETRYCOLLECTION("))
            {
                string vCollectionShapes = vShape.Replace("GEOMETRYCOLLECTION(", "");
                vCollectionShapes = vCollectionShapes.Substring(0, vCollectionShapes.Length - 1);
                foreach (string s in vCollectionShapes.Split(";".ToCharArray()))
                    vMap = CreateMapItem(s, pBoundRow, vTitleText, vDescription, vDotSettings, vValue, MapItemStorage);
            }
            else
                vMap = CreateMapItem(vShape, pBoundRow, vTitleText, vDescription, vDotSettings, vValue, MapItemStorage);

            MapItem vMapDot = null;
            // The ICON and IMAGE branches build the same MapCustomElement;
            // SetMapCustomElementShapeTypeSettings tells the two forms apart. Any other setting,
            // including an empty one, gives a plain MapDot.
            if (vDotSettings.ToUpper().StartsWith("ICON:"))
            {
                vMapDot = new MapCustomElement();
                SetMapCustomElementShapeTypeSettings((MapCustomElement)vMapDot, vDotSettings);
                (vMapDot as MapCustomElement).Location = GetGeoPointFromDataRow(pBoundRow);
            }
            else if(vDotSettings.ToUpper().StartsWith("IMAGE:"))
            {

                vMapDot = new MapCustomElement();
                SetMapCustomElementShapeTypeSettings((MapCustomElement)vMapDot, vDotSettings);
                (vMapDot as MapCustomElement).Location = GetGeoPointFromDataRow(pBoundRow);
            }
            else
            {
                vMapDot = new MapDot();
                (vMapDot as MapDot).Location = GetGeoPointFromDataRow(pBoundRow);
            }
            
            SetMapItemAttributes(vMapDot, pBoundRow);
            // Also restyles the row's shapes in MapItemStorage, which CreateMapItem has just
            // filled, so the new shapes get the row's colour and width.
            this.UpdateShapeProperties(vMapDot, pBoundRow, MapItemStorage);
            TitlesStorage.Items.Add(vMapDot);
        }

        /// <summary>
        /// Returns null and adds nothing when the text is empty or starts with neither "POLYGON"
        /// nor "LINESTRING". Shapes it does build are added to the given storage and carry the row
        /// as their BoundRow.
        /// </summary>
        private MapItem CreateMapItem(string pPolygonString, DataRowView pDataRowView, string pCaption, string pDescription, string pDotShapeSettings, double pValue, MapItemStorage pMapItemStorage)
        {
            if (string.IsNullOrEmpty(pPolygonString)) return null;
            GeoPoint[] vPoints = GetGetPointsFromPolygonString(pPolygonString);
            MapItem vMapItem = null;
            if (pPolygonString.StartsWith("POLYGON"))
                vMapItem = new MapPolygon();
            else if (pPolygonString.StartsWith("LINESTRING"))
            {
                vMapItem = new MapPolyline();
            }
            if (vMapItem == null) return null;

            SetMapItemAttributes(vMapItem, pDataRowView, pCaption, pDescription, pDotShapeSettings, pValue);
            if (vMapItem is MapPolygon) (vMapItem as MapPolygon).Points.AddRange(vPoints);
            if (vMapItem is MapPolyline) (vMapItem as MapPolyline).Points.AddRange(vPoints);

            pMapItemStorage.Items.Add(vMapItem);
            return vMapItem;
        }
        /// <summary>
        /// Collects caption, description, dot settings and value from the row, with empty strings
        /// and 0 as defaults, then delegates to the full overload.
        /// </summary>
        private void SetMapItemAttributes(MapItem pMapItem, DataRowView pDataRowView)
        {
            string vTitleText = "";
            string vDescription = "";
            string vDotSettings = "";
            object v2 = null;
            double vValue = 0;

            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeText)) vTitleText = pDataRowView[FieldName_ShapeText].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeDescription)) vDescription = pDataRowView[FieldName_ShapeDescription].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_DotShape)) vDotSettings = pDataRowView[FieldName_DotShape].ToString();
            if (pDataRowView.DataView.Table.Columns.Contains(FieldName_ShapeValue)) v2 = pDataRowView[FieldName_ShapeValue];

            vValue = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(v2, 0);

            SetMapItemAttributes(pMapItem, pDataRowView, vTitleText, vDescription, vDotSettings, vValue);
        }

        private void SetMapItemAttributes(MapItem pMapItem, DataRowView pDataRowView, string pCaption, string pDescription, string pImageProperties, double pValue)
        {
            // Clearing first lets this run again on the same item after each row change without
            // duplicating attributes. BoundRow is added last, and lookups find it by name.
            pMapItem.Attributes.Clear();

            pMapItem.Attributes.Add(new MapItemAttribute() { Name = gAttrName_ShapeValue, Type = typeof(double), Value = pValue });
            pMapItem.Attributes.Add(new MapItemAttribute() { Name = gAttrName_Caption, Type = typeof(string), Value = pCaption });
            pMapItem.Attributes.Add(new MapItemAttribute() { Name = gAttrName_Description, Type = typeof(string), Value = pDescription });
            pMapItem.Attributes.Add(new MapItemAttribute() { Name = gAttrName_ShapeImage, Type = typeof(string), Value = pImageProperties });
            pMapItem.Attributes.Add(new MapItemAttribute() { Name = gAttrName_BoundRow, Type = typeof(object), Value = pDataRowView });
        }
        #endregion

        #region Record Add Click

        /// <summary>
        /// Projects the click point to the screen, offsets it by fixed pixel steps and projects
        /// back, so the new shape is the same size on screen at any zoom. A click at screen
        /// (200,150) gives a polygon with corners (230,180), (230,120), (170,120) and (170,180), or
        /// a line from (200,150) to (260,150).
        /// </summary>
        private MapItem CreateShapeAtCenterPoint(DataRowView pDataRowView, CoordPoint pPoint, string pShapeType)
        {
            double deltax = 30;
            double deltay = 30;
            if (pDataRowView == null) return null;
            MapItem vNewMapItem = null;
            MapPoint p = MapControl.CoordPointToScreenPoint(pPoint);
            CoordPointCollection vNewPoints = new CoordPointCollection();
            if (pShapeType.ToUpper() == "POLYGON")
            {
                vNewPoints.Add(MapControl.ScreenPointToCoordPoint(new MapPoint(p.X + deltax, p.Y + deltay)));
                vNewPoints.Add(MapControl.ScreenPointToCoordPoint(new MapPoint(p.X + deltax, p.Y - deltay)));
                vNewPoints.Add(MapControl.ScreenPointToCoordPoint(new MapPoint(p.X - deltax, p.Y - deltay)));
                vNewPoints.Add(MapControl.ScreenPointToCoordPoint(new MapPoint(p.X - deltax, p.Y + deltay)));
                vNewMapItem = new MapPolygon();
                (vNewMapItem as MapPolygon).Points = vNewPoints;
            }
            if (pShapeType.ToUpper() == "LINESTRING")
            {
                vNewPoints.Add(MapControl.ScreenPointToCoordPoint(new MapPoint(p.X, p.Y)));
                vNewPoints.Add(MapControl.ScreenPointToCoordPoint(new MapPoint(p.X + (2 * deltax), p.Y)));
                vNewMapItem = new MapPolyline();
                (vNewMapItem as MapPolyline).Points = vNewPoints;
            }

            SetMapItemAttributes(vNewMapItem, pDataRowView);
            MapItemStorage.Items.Add(vNewMapItem);

            // Writes the shape text to the row at once and restyles it, so the new shape is stored
            // even before any vertex is moved.
            SetShapeCoordsToDataRow(pDataRowView);
            this.UpdateShapeProperties(null, pDataRowView, MapItemStorage);

            // Pointing gShapePoints at the new shape's collection lets the following handle edits
            // and Esc resets act on it.
            gShapePoints = vNewPoints;
            return vNewMapItem;
        }

        /// <summary>
        /// Each vertex gets a 12-pixel blue handle holding its Index, followed by a 10-pixel silver
        /// midpoint handle with Index -1 and the indices of its two ends. Polygons wrap the last
        /// midpoint to vertex 0, so a triangle gives 6 handles; polylines skip that closing
        /// midpoint, so a 3-point line gives 5. Handle 0 is always vertex 0, which MouseUp relies
        /// on.
        /// </summary>
        private void CreateMapDotsAtPolygonPoints(CoordPointCollection pPoints, bool pIsPolyLine)
        {
            this.gMarkerStorage.Items.Clear();
            this.gMarkerStorage.Items.BeginUpdate();
            int n = pPoints.Count;
            for (int i = 0; i < n; i++)
            {
                CoordPoint p = pPoints[i];
                int i2 = (i == pPoints.Count - 1 ? 0 : i + 1);

                this.gMarkerStorage.Items.Add(NewMapDot(p, i, i2, true));
                if ((i < n - 1) || (!pIsPolyLine))
                {
                    GeoPoint pMid = MidPoint(pPoints[i], pPoints[i2]);
                    this.gMarkerStorage.Items.Add(NewMapDot(pMid, i, i2, false));
                }
            }
            this.gMarkerStorage.Items.EndUpdate();
        }

        /// <summary>
        /// Sums the distances between consecutive points only, so a polygon's closing edge is not
        /// counted. A 3-point polyline adds up 2 segments.
        /// </summary>
        private double GetShapeLength(DevExpress.XtraMap.CoordPointCollection pPoints)
        {
            double vLength = 0;
            for (int i = 1; i < pPoints.Count; i++)
            {
                vLength += GetDistanceKM(pPoints[i], pPoints[i - 1]);
            }
            return vLength;
        }

        private static double ToRad(double input)
        {
            return input * (Math.PI / 180);
        }

        /// <summary>
        /// Haversine great-circle distance on a sphere with a radius of 6371 km, with Y as latitude
        /// and X as longitude. Two points one degree of latitude apart on the same meridian give
        /// dLat = 0.017453 rad and Distance ≈ 0.017453, so about 111.19 km.
        /// </summary>
        public static double GetDistanceKM(CoordPoint p1, CoordPoint p2)
        {
            // First, we need to convert the points to radians
            double EARTH_RADIUS = 6371;  //  Earth Radius in KM
            double dLat2Rad = ToRad(p2.GetY() - p1.GetY());
            double dLong2Rad = ToRad(p2.GetX() - p1.GetX());

            double metric = Math.Pow(Math.Sin(dLat2Rad / 2), 2.0) + Math.Cos(ToRad(p1.GetY())) * Math.Cos(ToRad(p2.GetY()))
               * Math.Pow(Math.Sin(dLong2Rad / 2), 2.0);
            double Distance = 2 * Math.Atan2(Math.Sqrt(metric), Math.Sqrt(1 - metric));

            double d = EARTH_RADIUS * Distance;

            return d;
        }
        
        /// <summary>
        /// Plain average of latitudes and longitudes, not a great-circle midpoint. (58,5) and
        /// (60,7) give (59,6).
        /// </summary>
        private GeoPoint MidPoint(CoordPoint pP1, CoordPoint pP2)
        {
            double dLon = (pP1.GetX() + pP2.GetX()) / 2;
            double dLat = (pP1.GetY() + pP2.GetY()) / 2;
            return new GeoPoint(dLat, dLon);
        }

        private MapPushpin NewMapPushpin(string pText, string pDescription, CoordPoint pGeoPoint, DataRowView pRow)
        {
            MapPushpin dataItem = new MapPushpin();
            dataItem.Text = pText;
            dataItem.Visible = true;
            dataItem.Location = pGeoPoint;
            SetMapItemAttributes(dataItem, pRow);
            // Callers add the pin to the active level's storage.
            return dataItem;
        }

        /// <summary>
        /// The Index, Predecessor_Index and Successor_Index attributes are read back by MouseDown,
        /// MouseMove and KeyDown to find which point in gShapePoints a handle stands for. The
        /// tooltip patterns show the same values.
        /// </summary>
        private MapDot NewMapDot(CoordPoint pGeoPoint, int pIndex, int pSuccIndex, bool pIsPolygonEdge)
        {
            int vsize = (pIsPolygonEdge ? 12 : 10);
            string vColor = (pIsPolygonEdge ? "Blue,50%" : "Silver,50%");
            MapDot dot = new MapDot();
            dot.ShapeKind = MapDotShapeKind.Rectangle;
            dot.Size = vsize;
            dot.Fill = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(vColor);
            dot.Location = pGeoPoint;
            if (pIsPolygonEdge)
            {
                dot.ToolTipPattern = "Point Index = <b>{Index}</b>";
                dot.Attributes.Add(new MapItemAttribute() { Name = "Index", Type = typeof(int), Value = pIndex });
            }
            else
            {
                dot.ToolTipPattern = "Click here to <b>Add Point</b> to polygon (Between point {Predecessor_Index} and {Successor_Index})";
                dot.Attributes.Add(new MapItemAttribute() { Name = "Index", Type = typeof(int), Value = -1 });
                dot.Attributes.Add(new MapItemAttribute() { Name = "Predecessor_Index", Type = typeof(int), Value = pIndex });
                dot.Attributes.Add(new MapItemAttribute() { Name = "Successor_Index", Type = typeof(int), Value = pSuccIndex });
            }
            return dot;
        }
        #endregion


        #region ZoomLevel and Bounds Content Crop
        public string GeoPointString
        {
            get { return gGeoPointString; }
            set
            {
                gGeoPointString = value;
                try
                {
                    string[] s;
                    int i = gGeoPointString.IndexOf("@");
                    if (i >= 0)
                    {
                        string gps = gGeoPointString.Substring(i + 1);
                        int ii = gps.IndexOf("z");
                        if (ii < 0) ii = gps.Length;
                        gps = gps.Substring(0, ii);
                        s = gps.Split(",".ToCharArray());
                    }
                    else
                    {
                        s = (gGeoPointString + ",,").Split(",".ToCharArray());
                    }

                    double dblLat = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(s[0], 0, true), dblLon = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(s[1], 0, true), dblZoom = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(s[2], -1, true);
                    // The value -1 is the default passed to the conversion, and the code tests for
                    // it to tell whether a zoom part was supplied.
                    if (dblZoom != -1)
                        MapControl.ZoomLevel = dblZoom;
                    else
                    {
                        MapControl.ZoomLevel = dblZoom;
                        gZoomLevel = dblZoom;
                    }
                    // The centre is set after the zoom, from the parsed latitude and longitude,
                    // which are 0 wherever conversion fell back.
                    MapControl.SetCenterPoint(new GeoPoint(dblLat, dblLon), false);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Parses the text with GeoPoint.Parse and moves the map centre there. Unlike
        /// GeoPointString, the zoom is left unchanged.
        /// </summary>
        public void SetCenterPointFromString(string pGeoPointString)
        {
            GeoPoint vPoint = new GeoPoint();
            vPoint = GeoPoint.Parse(pGeoPointString);
            MapControl.CenterPoint = vPoint;
        }

        private double gZoomLevel = 8;
        private string gGeoPointString = "";
        #endregion


        #region Map Click Event
        /// <summary>
        /// Only pushpins are handled here. The pin's row becomes gDataRowView and, outside edit
        /// mode, the current position of the active binding source. Any vertex edit in progress is
        /// dropped by clearing the handle, the selected polygon and the handle storage.
        /// </summary>
        private void cMapControl_MapItemClick(object sender, MapItemClickEventArgs e)
        {
            if (e.Item is MapPushpin)
            {
                MapPushpin vMapPin = (e.Item as MapPushpin);
                if (vMapPin.Attributes[gAttrName_BoundRow].Value is DataRowView)
                {
                    gDataRowView = (DataRowView)vMapPin.Attributes[gAttrName_BoundRow].Value;
                    if (this.gBindSourceToMap && !this.EditMode)
                        this.ActiveBindingSource.CurrencyManager.Position = this.ActiveBindingSource.IndexOf(gDataRowView);
                }
                gEditMapDot = null;
                gSelectedMapPolygon = null;
                this.gMarkerStorage.Items.Clear();
            }
        }

        #endregion

        #region Buttons and Field Clicks
        // QSMapControl Toolbar:
        private void cBtnUpdateField_Click(object sender, EventArgs e)
        {
            // Writes the three text boxes back into the current row; zoom is written only while
            // Update Zoom is checked and the column exists. Comma decimals are turned into dots
            // before conversion, matching how the boxes are filled.
            if (gDataRowView != null)
            {
                if (cUpdateZoom.Checked && gDataRowView.DataView.Table.Columns.Contains(FieldName_ZoomLevel))
                    gDataRowView[FieldName_ZoomLevel] = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(cZoomLevel.Text.Replace(",", "."), 0, true);
                SetGeoPointToDataRow(gDataRowView, new GeoPoint(BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(cLatitude.Text.Replace(",", "."), 0, true), BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(cLongitude.Text.Replace(",", "."), 0, true)));
            }
        }

        private void cLongitude_EditValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the pushpins of the active level from its rows.
        /// </summary>
        private void cLongitude_DoubleClick(object sender, System.EventArgs e)
        {
            SetDataSetMarkers();
        }

        /// <summary>
        /// Applies a fixed set of six range stops and six named colours to the top items layer,
        /// with a legend whose caption is a fixed text.
        /// </summary>
        private void cLatitude_DoubleClick(object sender, System.EventArgs e)
        {
            double[] vColorGradientRangeStops = { 0, 500, 1000, 1500, 2000, 2500 };
            string[] vColorGradientNamedColors = { "Yellow", "Red", "Green", "Blue", "Purple", "Cyan" };
            if (vColorGradientRangeStops.Length > 0)
            {
                CreateColorizer(vColorGradientRangeStops, vColorGradientNamedColors, 80);
                CreateLegend("TheText");
            }
        }

        /// <summary>
        /// The colorizer reads each item's ShapeValue attribute. Range stops are read only from
        /// int[] or object[] inputs, and any other type adds no stops. Each colour name gets the
        /// opacity appended, so "Blue" with 80 becomes "Blue,80%". The result is set on the top
        /// items layer only.
        /// </summary>
        private void CreateColorizer(object pRangeStops, object pNamedColorList, int pOpacity)
        {
            ChoroplethColorizer colorizer = new ChoroplethColorizer();
            colorizer.ValueProvider = new ShapeAttributeValueProvider() { AttributeName = gAttrName_ShapeValue };

            List<ColorizerColorItem> colors = new List<ColorizerColorItem>();

            if (pRangeStops is int[])
            {
                IEnumerable<int> intlist = pRangeStops as IEnumerable<int>;
                foreach (int v in intlist)
                    colorizer.RangeStops.Add(v);
            }
            else if (pRangeStops is object[])
            {
                var objlist = pRangeStops as IEnumerable<object>;
                foreach (var v in objlist)
                    colorizer.RangeStops.Add(BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToDouble(v, 0));
            }

            var strlist = pNamedColorList as IEnumerable<string>;
            if (strlist != null)
            {
                foreach (string v in strlist)
                {
                    ColorizerColorItem color = new ColorizerColorItem(BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(v + "," + pOpacity.ToString() + "%"));
                    colors.Add(color);
                }
            }

            colorizer.ColorItems.AddRange(colors);
            gItemsLayer.Colorizer = colorizer;
        }

        /// <summary>
        /// Clears every legend first, including the size legend added in the designer, so at most
        /// this one colour-scale legend remains.
        /// </summary>
        private void CreateLegend(string pLegendText)
        {
            ColorScaleLegend colorScale = new ColorScaleLegend();
            colorScale.Header = pLegendText;
            colorScale.Layer = gItemsLayer;
            MapControl.Legends.Clear();
            MapControl.Legends.Add(colorScale);
        }

        #endregion

        #region Popup Menu Mouse Operations

        /// <summary>
        /// Shared drag state. gPopupMenuMouseLocation is the map point of the last right-click,
        /// which the add and set-location menu items use. gMovingFromPoint is the last mouse
        /// position in map coordinates, so each MouseMove shifts items by the step since the
        /// previous move.
        /// </summary>
        DevExpress.Map.CoordPoint gPopupMenuMouseLocation;
        DevExpress.Map.CoordPoint gMovingFromPoint;
        bool gIsMovingShape = false;

        /// <summary>
        /// A reference to the selected shape's own Points collection, not a copy, so inserting,
        /// removing or replacing through it changes the drawn shape at once.
        /// </summary>
        CoordPointCollection gShapePoints = null;

        /// <summary>
        /// Edit targets between mouse down and mouse up. MouseUp clears the handle, title and pin
        /// targets, while the selected polygon and polyline stay set so the handles remain tied to
        /// them.
        /// </summary>
        MapDot gEditMapDot;
        MapItem gEditMapTitle;
        MapPolygon gSelectedMapPolygon;
        MapPolyline gSelectedMapPolyline;
        MapPushpin gDataSetMarker;

        /// <summary>
        /// A hit on any "Markers" handle is always allowed. Otherwise the first hit item decides:
        /// its layer name must contain "_Bck" when ActiveLevel is exactly "BACKGROUND" and "_Top"
        /// in any other case, so clicks on the inactive level are ignored.
        /// </summary>
        private bool AllowSelectObject(MapHitInfo pMapHitInfo)
        {
            foreach (object info in pMapHitInfo.HitObjects)
            {
                MapItem vItem = (MapItem)info;
                if (vItem.Layer.Name == "Markers")
                    return true;
            }
            MapItem x = (MapItem)pMapHitInfo.HitObjects[0];
            if (x.Layer.Name == "Markers")
                return true;

            if (ActiveLevel == "BACKGROUND")
                return (x.Layer.Name.Contains("_Bck"));
            else
                return (x.Layer.Name.Contains("_Top"));
        }

        /// <summary>
        /// Works out what was hit and prepares the matching drag or edit for MouseMove. The cases
        /// are vertex and midpoint handles, title icons, pushpins, polylines and polygons. Clicking
        /// empty map clears the handles and the edit targets and turns panning and zooming back on.
        /// </summary>
        private void cMapControl_MouseDown(object sender, MouseEventArgs e)
        {
            MapHitInfo vHitInfo = MapControl.CalcHitInfo(e.Location);
            gAllowShowPopupMenu = true;
            if (vHitInfo.HitObjects.Length > 0)
            {
                var vSelect = AllowSelectObject(vHitInfo);
                // A hit on the inactive level returns early, leaving every edit target as it was.
                if (!vSelect) return;
            }
            else
            {
                this.gMarkerStorage.Items.Clear();
                MapControl.EnableScrolling = true;
                MapControl.EnableZooming = true;
                gEditMapTitle = null;
                gDataSetMarker = null;
                // gSelectedMapPolyline is not cleared here, so a polyline stays selected after a
                // click on empty map.
                gSelectedMapPolygon = null;
                return;
            }

            // Panning and zooming are disabled so the drag moves the item rather than the map.
            // MouseUp always turns them back on.
            if (this.EditMode)
            {
                MapControl.EnableScrolling = false;
                MapControl.EnableZooming = false;
            }
            // Only a custom element on a Titles layer starts a title drag. Any MapDot, including a
            // title dot, is taken as a handle and does something only if it carries an Index
            // attribute. Hitting a MapDot suppresses the popup for the following right-click.
            if (vHitInfo.InMapDot || vHitInfo.InMapCustomElement)
            {
                gAllowShowPopupMenu = !vHitInfo.InMapDot;
                MapItem vMapDot = (MapItem)(vHitInfo.HitObjects[0]);
                if (vMapDot.Layer.Name.StartsWith("Titles") && !vHitInfo.InMapDot)
                {
                    gEditMapTitle = vMapDot;
                    var val = gEditMapTitle.Attributes[gAttrName_BoundRow].Value;
                    if (val is DataRowView) gDataRowView = (DataRowView)val;
                    // Outside edit mode the binding source follows the clicked title. In edit mode
                    // the current record is left unchanged while dragging.
                    if (this.gBindSourceToMap && !this.EditMode)
                        this.ActiveBindingSource.CurrencyManager.Position = this.ActiveBindingSource.IndexOf(gDataRowView);
                    gMovingFromPoint = MapControl.ScreenPointToCoordPoint(e.Location);
                    gEditMapDot = null;
                    return;
                }
                else
                {
                    gEditMapDot = vHitInfo.MapDot;
                    // Points gShapePoints at the selected shape's collection again, as the handle
                    // indices refer to it.
                    if (gSelectedMapPolygon != null)
                    {
                        gSelectedShapeType = "POLYGON";
                        gShapePoints = gSelectedMapPolygon.Points;
                    }
                    else if (gSelectedMapPolyline != null)
                    {
                        gSelectedShapeType = "LINESTRING";
                        gShapePoints = gSelectedMapPolyline.Points;
                    }

                    // A right-click on a vertex handle deletes that point. A polygon left with
                    // fewer than 3 points, or a line with fewer than 2, is removed from storage;
                    // otherwise the handles are rebuilt. A square losing a corner keeps 3 points
                    // and gets 6 handles, while a triangle losing one is removed. The row's length
                    // and shape text are rewritten either way.
                    if (e.Button == System.Windows.Forms.MouseButtons.Right)
                    {
                        if (gEditMapDot == null) return;

                        if (gEditMapDot.Attributes["Index"] != null)
                        {
                            int iIndex = (int)gEditMapDot.Attributes["Index"].Value;
                            if (iIndex > -1)
                            {
                                gShapePoints.RemoveAt(iIndex);
                                if (gShapePoints.Count < 3 && gSelectedShapeType == "POLYGON")
                                    MapItemStorage.Items.Remove(gSelectedMapPolygon);
                                else if (gShapePoints.Count < 2 && gSelectedShapeType == "LINESTRING")
                                    MapItemStorage.Items.Remove(gSelectedMapPolyline);
                                else
                                    CreateMapDotsAtPolygonPoints(gShapePoints, false);
                                SetShapeLengthToDataRow(gDataRowView, GetShapeLength(gShapePoints));
                                SetShapeCoordsToDataRow(gDataRowView);
                            }
                        }
                        gEditMapDot = null;
                    }
                    else if ((gEditMapDot != null) && (gEditMapDot.Attributes != null) && (gEditMapDot.Attributes["Index"] != null) && (int)gEditMapDot.Attributes["Index"].Value == -1)
                    {
                        int iPredIndex = (int)gEditMapDot.Attributes["Predecessor_Index"].Value;
                        int iSuccIndex = (int)gEditMapDot.Attributes["Successor_Index"].Value;
                        GeoPoint pMid = MidPoint(gShapePoints[iPredIndex], gShapePoints[iSuccIndex]);
                        gShapePoints.Insert(iSuccIndex, pMid);
                        gEditMapDot.Attributes["Index"].Value = iSuccIndex;
                        gEditMapTitle = null;
                        return;
                    }
                }
            }
            else if (vHitInfo.InMapPushpin)
            {
                // Starts a pin drag. The pin's row becomes current, and the shape selection and
                // handles are dropped.
                gDataSetMarker = vHitInfo.MapPushpin;
                gEditMapDot = null;
                gEditMapTitle = null;
                gSelectedMapPolygon = null;
                this.gMarkerStorage.Items.Clear();
                var val = gDataSetMarker.Attributes[gAttrName_BoundRow].Value;
                if (val is DataRowView) gDataRowView = (DataRowView)val;
                if (this.gBindSourceToMap && !this.EditMode)
                    this.ActiveBindingSource.CurrencyManager.Position = this.ActiveBindingSource.IndexOf(gDataRowView);

                gMovingFromPoint = MapControl.ScreenPointToCoordPoint(e.Location);
            }
            else if (vHitInfo.InMapPolyline)
            {
                // Selects the line, shows its handles in edit mode, makes its row current and arms
                // a whole-shape move for MouseMove.
                gEditMapDot = null;
                gDataSetMarker = null;
                gSelectedMapPolygon = null;

                gSelectedMapPolyline = vHitInfo.MapPolyline;
                if (this.EditMode) CreateMapDotsAtPolygonPoints(gSelectedMapPolyline.Points, true);

                var val = gSelectedMapPolyline.Attributes[gAttrName_BoundRow].Value;
                if (val is DataRowView) gDataRowView = (DataRowView)val;
                if (this.gBindSourceToMap && !this.EditMode)
                    this.ActiveBindingSource.CurrencyManager.Position = this.ActiveBindingSource.IndexOf(gDataRowView);
                gMovingFromPoint = MapControl.ScreenPointToCoordPoint(e.Location);
                gIsMovingShape = true;
            }
            else if (vHitInfo.InMapPolygon)
            {
                // The polygon case mirrors the polyline case but builds closed-ring handles.
                gEditMapDot = null;
                gDataSetMarker = null;
                gSelectedMapPolyline = null;

                gSelectedMapPolygon = vHitInfo.MapPolygon;
                if (this.EditMode) CreateMapDotsAtPolygonPoints(gSelectedMapPolygon.Points, false);

                var val = gSelectedMapPolygon.Attributes[gAttrName_BoundRow].Value;
                if (val is DataRowView) gDataRowView = (DataRowView)val;
                if (this.gBindSourceToMap && !this.EditMode)
                    this.ActiveBindingSource.CurrencyManager.Position = this.ActiveBindingSource.IndexOf(gDataRowView);
                gMovingFromPoint = MapControl.ScreenPointToCoordPoint(e.Location);
                gIsMovingShape = true;
            }
        }

        /// <summary>
        /// Only MapDots and MapCustomElements have a location here. Any other item gives null, and
        /// SetLocationToMapItem leaves it unchanged.
        /// </summary>
        private CoordPoint GetLocationFromMapItem(MapItem pMapItem)
        {
            if (pMapItem is MapDot) return (pMapItem as MapDot).Location;
            else if (pMapItem is MapCustomElement) return (pMapItem as MapCustomElement).Location;
            else return null;
        }

        private void SetLocationToMapItem(MapItem pMapItem, CoordPoint pLocation)
        {
            if (pMapItem is MapDot) (pMapItem as MapDot).Location = pLocation;
            else if (pMapItem is MapCustomElement) (pMapItem as MapCustomElement).Location = pLocation;
        }

        /// <summary>
        /// Only acts in edit mode. The delta is the step since gMovingFromPoint, and the targets
        /// are tried in order: vertex handle, title, pin, whole shape. A move from (59.00, 5.70) to
        /// (59.01, 5.72) adds 0.01 to each latitude and 0.02 to each longitude.
        /// </summary>
        private void cMapControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (!this.EditMode) return;

            CoordPoint vFromPoint = gMovingFromPoint;
            CoordPoint vToPoint = MapControl.ScreenPointToCoordPoint(e.Location);
            if (vFromPoint == null)
                vFromPoint = vToPoint;

            double vDeltaX = vToPoint.GetX() - vFromPoint.GetX();
            double vDeltaY = vToPoint.GetY() - vFromPoint.GetY();
            if (gSelectedMapPolygon != null)
            {
                gSelectedShapeType = "POLYGON";
                gShapePoints = gSelectedMapPolygon.Points;
            }
            else if (gSelectedMapPolyline != null)
            {
                gSelectedShapeType = "LINESTRING";
                gShapePoints = gSelectedMapPolyline.Points;
            }

            // A vertex handle is placed exactly at the cursor, not moved by the delta. The row's
            // shape text and length are rewritten on every move, so the row always matches the
            // drawn shape.
            if (gEditMapDot != null && gEditMapDot.Attributes["Index"] != null)
            {
                CoordPoint p = MapControl.ScreenPointToCoordPoint(new MapPoint(e.X, e.Y));
                gEditMapDot.Location = p;
                int index = (int)gEditMapDot.Attributes["Index"].Value;
                if (gSelectedMapPolygon != null)
                    gSelectedMapPolygon.Points[index] = p;
                else if (gSelectedMapPolyline != null)
                    gSelectedMapPolyline.Points[index] = p;
                if (gDataRowView != null)
                {
                    this.SetShapeCoordsToDataRow(gDataRowView);
                    this.SetShapeLengthToDataRow(gDataRowView, GetShapeLength(gShapePoints));
                }
            }
            else if (gEditMapTitle != null)
            {
                // Title drags shift by the delta and write the new point into the row and the
                // boxes. The pushpin is moved to match in MouseUp.
                GeoPoint p = new GeoPoint(GetLocationFromMapItem(gEditMapTitle).GetY() + vDeltaY, GetLocationFromMapItem(gEditMapTitle).GetX() + vDeltaX);
                SetLocationToMapItem(gEditMapTitle, p);
                UpdateLocationTextBoxes(p);

                if (gDataRowView != null)
                    this.SetGeoPointToDataRow(gDataRowView, p);
                // Resetting the reference point makes the next delta relative to this move, not to
                // the original mouse down.
                gMovingFromPoint = vToPoint;
            }
            else if (gDataSetMarker != null)
            {
                GeoPoint p = new GeoPoint(gDataSetMarker.Location.GetY() + vDeltaY, gDataSetMarker.Location.GetX() + vDeltaX);
                gDataSetMarker.Location = p;
                UpdateLocationTextBoxes(p);

                if (gDataRowView != null)
                    this.SetGeoPointToDataRow(gDataRowView, p);
                gMovingFromPoint = vToPoint;
            }
            else if (gIsMovingShape)
            {
                // Each point is replaced by a shifted GeoPoint. The length does not change in a
                // move, so only the shape text is rewritten.
                for (int i = 0; i < gShapePoints.Count; i++)
                    gShapePoints[i] = new GeoPoint(gShapePoints[i].GetY() + vDeltaY, gShapePoints[i].GetX() + vDeltaX);
                SetShapeCoordsToDataRow(gDataRowView);
                gMovingFromPoint = vToPoint;
            }
        }

        /// <summary>
        /// After a vertex edit, rebuilds the handles at the new positions, and drops them if a
        /// shape move left vertex 0 away from the first handle. After a title or pin drag, it moves
        /// the other of the two to the row's stored location. Then the per-drag state is cleared.
        /// </summary>
        private void cMapControl_MouseUp(object sender, MouseEventArgs e)
        {
            MapControl.EnableZooming = true;
            MapControl.EnableScrolling = true;
            if (gEditMapDot != null)
            {
                if (gSelectedMapPolygon != null)
                {
                    CreateMapDotsAtPolygonPoints(gSelectedMapPolygon.Points, false);
                    if (gIsMovingShape && this.gMarkerStorage.Items.Count > 0 && !gSelectedMapPolygon.Points[0].Equals(((MapDot)this.gMarkerStorage.Items[0]).Location)) this.gMarkerStorage.Items.Clear();
                }
                else if (gSelectedMapPolyline != null)
                {
                    CreateMapDotsAtPolygonPoints(gSelectedMapPolyline.Points, true);
                    if (gIsMovingShape && this.gMarkerStorage.Items.Count > 0 && !gSelectedMapPolyline.Points[0].Equals(((MapDot)this.gMarkerStorage.Items[0]).Location)) this.gMarkerStorage.Items.Clear();
                }
            }
            else if (gEditMapTitle != null || gDataSetMarker != null)
            {
                UpdatePushpinAndTitleLocation(gDataRowView);
            }
            gIsMovingShape = false;
            gEditMapDot = null;
            gEditMapTitle = null;
            gDataSetMarker = null;
        }

        /// <summary>
        /// Esc or Ctrl+Z resets the selected shape's points to the locations of the current vertex
        /// handles, in handle order, skipping midpoints. Because gShapePoints is the shape's own
        /// collection, the drawn shape reverts at once, but the row's shape text is not rewritten
        /// here.
        /// </summary>
        private void cMapControl_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Escape || (e.KeyCode == Keys.Z && e.Control)) && gShapePoints != null && this.gMarkerStorage.Items.Count > 0) // (Esc key or CntrlZ)
            {
                gShapePoints.Clear();
                foreach (MapItem vItem in this.gMarkerStorage.Items)
                {
                    if (int.Parse(vItem.Attributes["Index"].Value.ToString()) != -1)
                        gShapePoints.Add((vItem as MapDot).Location);
                }
                e.Handled = true;
                gIsMovingShape = false;
            }
        }

        /// <summary>
        /// Both the map and the user control hook this. A plain right-click records the map point
        /// for the add and set-location items and updates the boxes, and the popup opens unless the
        /// preceding mouse down hit a dot.
        /// </summary>
        private void QSMapControl_MouseClick(object sender, MouseEventArgs e)
        {
            if ((e.Button == System.Windows.Forms.MouseButtons.Right) && (ModifierKeys == System.Windows.Forms.Keys.None))
            {
                gPopupMenuMouseLocation = MapControl.ScreenPointToCoordPoint(e.Location);
                UpdateLocationTextBoxes(gPopupMenuMouseLocation);
                if (gAllowShowPopupMenu)
                    this.cPopupMenu.ShowPopup(MousePosition);
            }
        }


        /// <summary>
        /// Uses the current row and the last right-click point. With no current row,
        /// CreateShapeAtCenterPoint returns null and nothing is added.
        /// </summary>
        private void cBarItemAddPolygon_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.EditMode)
            {
                this.gSelectedMapPolygon = (MapPolygon)CreateShapeAtCenterPoint(gDataRowView, gPopupMenuMouseLocation, "POLYGON");
                this.gSelectedMapPolyline = null;
            }
        }

        private void cBarItemAddPolyLine_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (this.EditMode)
            {
                // The BeginEdit and EndEdit pair makes the shape text, length and style written
                // during creation land in the row as one edit.
                if (gDataRowView != null) gDataRowView.BeginEdit();
                this.gSelectedMapPolyline = (MapPolyline)CreateShapeAtCenterPoint(gDataRowView, gPopupMenuMouseLocation, "LINESTRING");
                if (gDataRowView != null) gDataRowView.EndEdit();
                this.gSelectedMapPolygon = null;
            }
        }

        private void cBarItemEditMode_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Turning edit mode off also disables the add items, and BeforePopup re-applies the
            // same rule each time the menu opens.
            this.EditMode = (sender as BarToggleSwitchItem).Checked;
            this.cBarItemAddNewRecord.Enabled = this.EditMode;
            this.cBarItemAddPolygon.Enabled = this.EditMode;
            this.cBarItemAddPolyLine.Enabled = this.EditMode;
            MapControl.Refresh();
        }

        private void cBarItemEditBackground_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Switches the level, which also reorders the layers, then shows the new level's own
            // show flags on the four toggles.
            this.ActiveLevel = (((sender as BarToggleSwitchItem).Checked) ? "BACKGROUND" : "");

            this.cBarItemShowText.Checked = ShowTitles;
            this.cBarItemShowDots.Checked = ShowDots;
            this.cBarItemShowPins.Checked = ShowPins;
            this.cBarItemShowShapes.Checked = ShowShapes;
        }

        private void cBarItemShowPins_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The flag is stored for the active level only, then every visibility setting is
            // re-applied.
            bool v = (sender as BarToggleSwitchItem).Checked;
            this.ShowPins = v;
            this.ExecutePopupMenuItemsVisibility();
        }

        private void cBarItemShowDots_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bool v = (sender as BarToggleSwitchItem).Checked;
            this.ShowDots = v;
            this.ExecutePopupMenuItemsVisibility();
        }

        /// <summary>
        /// Applies the active level's four flags to its storages. Pins are rebuilt when shown and
        /// cleared when hidden, and the dot state is applied before the caption state.
        /// </summary>
        private void ExecutePopupMenuItemsVisibility()
        {
            SetDotVisibility(this.ShowDots);
            SetMapItemVisibility(this.ShowShapes, this.MapItemStorage);

            if (this.ShowPins) SetDataSetMarkers();
            else
            {
                this.DataSetMarkersStorage.Items.Clear();
                MapControl.Refresh();
            }

            SetTitlesTextVisibility(this.ShowTitles);
            MapControl.Refresh();
        }

        private void cBarItemShowShapes_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bool v = (sender as BarToggleSwitchItem).Checked;
            this.ShowShapes = v;
            this.ExecutePopupMenuItemsVisibility();
        }

        private void cBarItemShowMap_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The map toggle is shared by both levels. It hides or shows the tile layer and keeps
            // gShowMap equal to the layer's state.
            this.gTileLayer.Visible = (sender as BarToggleSwitchItem).Checked;
            this.gShowMap = this.gTileLayer.Visible;
        }

        private void cBarItemShowText_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            bool v = (sender as BarToggleSwitchItem).Checked;
            this.ShowTitles = v;
            this.ExecutePopupMenuItemsVisibility();
        }

        /// <summary>
        /// AddNew moves the active binding source to the new row, so PositionChanged sets
        /// gDataRowView to it and, as the row is new, writes the map centre into it. This handler
        /// then writes the title and the clicked location over those values before adding a pin and
        /// a title item.
        /// </summary>
        private void cBarItemAddNewRecord_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            string vInputText = "";
            var res = BRAVEBEX.Proteus.Util.Input.InputBox("Add new item at this location?", "Title for new item:", ref vInputText);

            if (res == DialogResult.OK)
            {
                (ActiveBindingSource).AddNew();
                gDataRowView.BeginEdit();
                gDataRowView[FieldName_ShapeText] = vInputText;
                SetGeoPointToDataRow(gDataRowView, gPopupMenuMouseLocation);
                gDataRowView.EndEdit();
                MapPushpin dataItem = NewMapPushpin(vInputText, "", gPopupMenuMouseLocation, gDataRowView);
                DataSetMarkersStorage.Items.Add(dataItem);
                CreateShape(gDataRowView);
            }
        }

        /// <summary>
        /// Writes the clicked location into the current row, then removes all of its pins, titles
        /// and shapes from the active level. Rebuilding from the row puts the shapes back unchanged
        /// from the stored shape text, so only the title and the pin move.
        /// </summary>
        private void cBarItemSetRowLocation_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            SetGeoPointToDataRow(gDataRowView, gPopupMenuMouseLocation);
            foreach (MapItem m in GetMapItemsFromDataRow(gDataRowView, DataSetMarkersStorage)) DataSetMarkersStorage.Items.Remove(m);
            foreach (MapItem m in GetMapItemsFromDataRow(gDataRowView, TitlesStorage)) TitlesStorage.Items.Remove(m);
            foreach (MapItem m in GetMapItemsFromDataRow(gDataRowView, MapItemStorage)) MapItemStorage.Items.Remove(m);
            MapPushpin dataItem = NewMapPushpin(gDataRowView[FieldName_ShapeText].ToString(), "", gPopupMenuMouseLocation, gDataRowView);
            DataSetMarkersStorage.Items.Add(dataItem);
            CreateShape(gDataRowView);
        }

        /// <summary>
        /// v1 is true when the current row already has non-empty shape text. With multi-shape off,
        /// the add-shape items stay enabled only while v1 is false: a row without a shape can get
        /// one, but a row with a shape cannot get a second.
        /// </summary>
        private void cPopupMenu_BeforePopup(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool vAllowMultiShape = this.AllowMultiShape;
            bool v1 = false;
            if (gDataRowView != null)
                v1 = (gDataRowView.Row.Table.Columns.Contains(this.FieldName_Polygon) && gDataRowView[FieldName_Polygon] != null && gDataRowView[FieldName_Polygon].ToString().Length > 0);
            if ((!this.AllowMultiShape) && (!v1))
                vAllowMultiShape = true;

            // Edit Mode is offered only where the active level allows editing. Background editing
            // is offered only when a background source was given.
            this.cBarItemEditMode.Enabled = this.AllowEdit;
            this.cBarItemAddNewRecord.Enabled = this.EditMode;
            this.cBarItemAddPolygon.Enabled = this.EditMode & vAllowMultiShape;
            this.cBarItemAddPolyLine.Enabled = this.EditMode & vAllowMultiShape;
            this.cBarItemEditBackground.Enabled = (this.gDataSource_Background != null);
            this.cBarItemShowText.Checked = this.ShowTitles;
            this.cBarItemShowDots.Checked = this.ShowDots;
            this.cBarItemShowPins.Checked = this.ShowPins;
            this.cBarItemShowShapes.Checked = this.ShowShapes;
            this.cBarItemShowMap.Checked = this.gShowMap;

            // The colour and width editors are enabled only when the active level's column exists
            // and is writable, and they are preloaded from the current row. Loading the colour
            // assigns a Color object, which the colour handler skips.
            bool vShapeColorEditable = false;
            if (gDataRowView != null)
                vShapeColorEditable = (gDataRowView.Row.Table.Columns.Contains(this.FieldName_ShapeColor) && !(gDataRowView.Row.Table.Columns[this.FieldName_ShapeColor].ReadOnly));
            this.cBarItemColorEdit.Enabled = vShapeColorEditable;
            if (vShapeColorEditable) this.cBarItemColorEdit.EditValue = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(gDataRowView[FieldName_ShapeColor].ToString());
            bool vShapeBorderWidthEditable = false;
            if (gDataRowView != null)
                vShapeBorderWidthEditable = (gDataRowView.Row.Table.Columns.Contains(this.FieldName_ShapeBorderWidth) && !(gDataRowView.Row.Table.Columns[this.FieldName_ShapeBorderWidth].ReadOnly));
            this.cBarItemBorderWidth.Enabled = vShapeBorderWidthEditable;
            if (vShapeBorderWidthEditable) this.cBarItemBorderWidth.EditValue = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(gDataRowView[FieldName_ShapeBorderWidth].ToString(), 5);


        }

        /// <summary>
        /// Exports a PNG to a timestamped temp file and loads it inside a using block, so the file
        /// is released before it is deleted, then copies it to the clipboard. Errors are logged
        /// with a message box.
        /// </summary>
        private void cBarItemExportToClipboard_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                string strFullName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("MapExport_{0}.png");
                if (!string.IsNullOrEmpty(strFullName))
                {
                    Cursor tempCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    MapControl.ExportToImage(strFullName, System.Drawing.Imaging.ImageFormat.Png);
                    using (Image img = Image.FromFile(strFullName))
                    {
                        Clipboard.SetImage(img);
                    }
                    Cursor.Current = tempCursor;
                    File.Delete(strFullName);
                }
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.ERROR_MSGBOX, "Error copying map", ex);
            }
        }

        /// <summary>
        /// Exports a PNG to a timestamped temp file and opens it with the shell's default program.
        /// The file is left in place for that program.
        /// </summary>
        private void cBarItemExportToImage_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                string strFullName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("MapExport_{0}.png");
                if (!string.IsNullOrEmpty(strFullName))
                {
                    Cursor tempCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    MapControl.ExportToImage(strFullName, System.Drawing.Imaging.ImageFormat.Png);
                    Cursor.Current = tempCursor;
                    Process.Start(strFullName);
                }
            }
            catch (Exception ex)
            {
                BRAVEBEX.QA.Log.AddLogMessage(LogInfoType.ERROR_MSGBOX, "Error saving map", ex);
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            MapControl.BackColor = Color.Transparent;
            MapControl.BackgroundImage = Image.FromFile("D:\\TestImage.jpg");
            this.cMapControl.Refresh();
            this.gTileLayer.Visible = false;
        }

        /// <summary>
        /// Fills the template's {0}, {1} and {2} with the raw text of the latitude, longitude and
        /// zoom boxes, which UpdateLocationTextBoxes and the viewport handler keep in dot-decimal
        /// form, then hands the result to the shell to open in Google Maps.
        /// </summary>
        private void OpenGoogleMapsAtLocation(string pType)
        {
            string vURL = "";
            switch (pType.ToUpper())
            {
                case "MAP":
                    vURL = "https://www.google.no/maps/@{0},{1},{2}z?hl=en";
                    break;
                case "SATELLITE":
                    vURL = "https://www.google.no/maps/@{0},{1},{2}z/data=!3m1!1e3?hl=en";
                    break;
                case "STREETVIEW":
                    vURL = "http://maps.google.com/maps?q=&layer=c&cbll={0},{1}&cbp=11,0,0,0,0";
                    break;
                default:
                    break;
            }

            System.Diagnostics.Process.Start(string.Format(vURL, this.cLatitude.Text, this.cLongitude.Text, this.cZoomLevel.Text));
        }

        private void ExportTo(string pType)
        {
            string vFileName = BRAVEBEX.Proteus.Util.GeneralUtil.GetTempFileNameWithTimeStamp("MapExport_{0}.png");
            switch (pType.ToUpper())
            {
                case "PREVIEW":
                    MapControl.ShowRibbonPrintPreview();
                    break;
                case "CLIPBOARD":
                    if (vFileName != "")
                    {
                        Cursor vTempCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        MapControl.ExportToImage(vFileName, System.Drawing.Imaging.ImageFormat.Png);
                        Image image = Image.FromFile(vFileName);
                        Clipboard.SetImage(image);
                        Cursor.Current = vTempCursor;
                    }
                    break;
                case "IMAGE":
                    if (vFileName != "")
                    {
                        Cursor vTempCursor = Cursor.Current;
                        Cursor.Current = Cursors.WaitCursor;
                        MapControl.ExportToImage(vFileName, System.Drawing.Imaging.ImageFormat.Png);
                        Image image = Image.FromFile(vFileName);
                        Clipboard.SetImage(image);
                        Cursor.Current = vTempCursor;
                    }
                    MapControl.ExportToImage(vFileName, System.Drawing.Imaging.ImageFormat.Png);
                    System.Diagnostics.Process.Start(vFileName);
                    break;
                default:
                    break;
            }

        }


        /// <summary>
        /// Each of the three Google Maps items records its view and then opens that view for the
        /// coordinates currently in the boxes.
        /// </summary>
        private void cBarItemGoogleMapsSTREETVIEW_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.gGoogleMapsView = "STREETVIEW";
            this.OpenGoogleMapsAtLocation(this.gGoogleMapsView);
        }

        private void cBarItemGoogleMapsSATELLITE_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.gGoogleMapsView = "SATELLITE";
            this.OpenGoogleMapsAtLocation(this.gGoogleMapsView);
        }

        private void cBarItemGoogleMapsMAP_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.gGoogleMapsView = "MAP";
            this.OpenGoogleMapsAtLocation(this.gGoogleMapsView);
        }


        /// <summary>
        /// Handles on the Markers layer keep their own pattern tooltip. Other items with a bound
        /// row have the tooltip text and the row passed to GridUtil.GetFormattedString, and its
        /// result is shown.
        /// </summary>
        private void cToolTipController_BeforeShow(object sender, DevExpress.Utils.ToolTipControllerShowEventArgs e)
        {
            string vt = e.ToolTip;
            if (e.SelectedObject is MapItem)
            {
                MapItem mI = (MapItem)e.SelectedObject;
                if (mI.Layer.Name == "Markers") return;

                var oVal = (mI.Attributes[gAttrName_BoundRow] != null ? mI.Attributes[gAttrName_BoundRow].Value : null);
                if (oVal is DataRowView)
                {
                    DataRowView drv = (DataRowView)oVal;
                    if (drv != null)
                    {
                        vt = BRAVEBEX.Proteus.Util.GridUtil.GetFormattedString(drv.Row, vt);

                        e.ToolTip = vt;
                    }
                }
            }
        }

        /// <summary>
        /// Assigning a Color object, as BeforePopup does, gives an edit value whose text starts
        /// with "Color [", so that case returns here without writing. User edits arrive as
        /// integers, because the colour repository stores colours as integers. A selected polygon
        /// takes precedence over a polyline.
        /// </summary>
        private void cBarItemColorEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (cBarItemColorEdit.EditValue.ToString().StartsWith("Color")) return;
            if (gSelectedMapPolygon != null)
            {
                gDataRowView.BeginEdit();
                gDataRowView[FieldName_ShapeColor] = cBarItemColorEdit.EditValue;
                gDataRowView.EndEdit();
                gSelectedMapPolygon.Fill = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(cBarItemColorEdit.EditValue.ToString());
            }

            else if (gSelectedMapPolyline != null)
            {
                gDataRowView.BeginEdit();
                gDataRowView[FieldName_ShapeColor] = cBarItemColorEdit.EditValue;
                gDataRowView.EndEdit();
                gSelectedMapPolyline.Stroke = BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(cBarItemColorEdit.EditValue.ToString());
            }
        }

        /// <summary>
        /// Writes the raw spin value to the row and applies it as the stroke width. Here a
        /// polygon's stroke width is set too, while UpdateShapeProperties applies the width only to
        /// polylines.
        /// </summary>
        private void cBarItemBorderWidth_EditValueChanged(object sender, EventArgs e)
        {
            if (gSelectedMapPolygon != null)
            {
                gDataRowView.BeginEdit();
                gDataRowView[FieldName_ShapeBorderWidth] = cBarItemBorderWidth.EditValue;
                gDataRowView.EndEdit();
                gSelectedMapPolygon.StrokeWidth = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(cBarItemBorderWidth.EditValue.ToString(), 6);
            }
            else if (gSelectedMapPolyline != null)
            {
                gDataRowView.BeginEdit();
                gDataRowView[FieldName_ShapeBorderWidth] = cBarItemBorderWidth.EditValue;
                gDataRowView.EndEdit();
                gSelectedMapPolyline.StrokeWidth = BRAVEBEX.Proteus.Util.GeneralUtil.SafeConvertToInt(cBarItemBorderWidth.EditValue.ToString(), 6);
            }
        }

        /// <summary>
        /// The tooltip controller allows HTML text, so row values formatted into a tooltip can
        /// contain links. A clicked link is passed to ProcessStartOrEvaluateExpression.
        /// </summary>
        private void cToolTipController_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            BRAVEBEX.Proteus.Util.GeneralUtil.ProcessStartOrEvaluateExpression(e.Link);
        }


        #endregion
        #endregion
    }
}
