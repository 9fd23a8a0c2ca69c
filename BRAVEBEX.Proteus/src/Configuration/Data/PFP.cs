/*
 * Holds the settings for one field that is periodized and plotted: which field or expression
 * supplies the values, how they are spread over time, and how the histogram bar and cumulative
 * line look. Properties marked XmlAttribute are written and read as XML attributes by
 * XmlSerializer. Those marked XmlIgnore and Browsable(false) are runtime state that is neither
 * saved nor shown in a property grid. The Category, PropertyOrder and DisplayName attributes,
 * together with the PropertySorter converter, control how a property grid lists the settings. The
 * constructor supplies defaults, and Clone copies the settings into a new instance with renamed
 * identifiers.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data {
    /// <summary>
    /// Several properties share order numbers (1, 7 and 8), so their relative placement within a
    /// number depends on how PropertySorter breaks ties.
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description ( " Controls how a field should be periodized and plotted" )]
    public class PFP : System.ICloneable {
        /// <summary>
        /// XmlSerializer calls this parameterless constructor before applying attributes, so any
        /// attribute missing from the XML keeps the default set here. Numeric settings such as
        /// weight, transparency and shrink are held as strings, so "1", "20" and "10" must be
        /// parsed wherever they are used.
        /// </summary>
        public PFP() {
            LineType = PFPLineType.Line;   // default value
            // The description of SpreadType lists 0 to 3 with Start to finish as the default, but
            // a new or deserialized instance without that attribute starts as Unknown.
            SpreadType = PFPSpreadType.Unknown;
            LineWeight = "1";
            FormatString = "n0";
            FormatStringCumulated = "n0";
            BarTransparency = "20";
            LineTransparency = "20";
            LineShow = true;
            BarShow = true;
            ShrinkPercent = "10";
            // HasValidFieldName is XmlIgnore, so every loaded instance starts out true;
            // HasValidData and IsVisible start false.
            HasValidFieldName = true;
        }

        /// <summary>
        /// ToString falls back to this ID when Caption is empty, and Clone prefixes it with "Copy
        /// of ".
        /// </summary>
        [Description ( "The unique id given to the item" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 0 )]
        public string EntityID { get; set; }

        [Description ( "Type of periodized value" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 1 )]
        [DisplayName ( "Type" )]
        public PFPType Type { get; set; }

        /// <summary>
        /// Names the source column; ValueExpression and DurationPercentField share order 1 with it
        /// in the grid.
        /// </summary>
        [Description ( "Name of field to periodize" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 1 )]
        [DisplayName ( "FieldName" )]
        public string FieldName { get; set; }

        [Description ( "The field containing the quantity to be time-phased (according to Spread Type setting)" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 1 )]
        [DisplayName ( "Duration% Field" )]
        public string DurationPercentField { get; set; }


        [Description ( "Caption to show in application" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 2 )]
        [DisplayName ( "Caption" )]
        public string Caption { get; set; }

        /// <summary>
        /// Stored and serialized as the enum member name, not as the numbers listed in the
        /// description.
        /// </summary>
        [Description ( "0=No spread: SQL_Periodic is used, 1=Start to finish (Default), 2=Start to TimeNow, 3=TimeNow to Finish" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 3 )]
        [DisplayName ( "SpreadType" )]
        public PFPSpreadType SpreadType { get; set; }

        /// <summary>
        /// Kept as text; the default is "10", which per the description leaves the bar nearly full
        /// width.
        /// </summary>
        [Description ( "100 means fully collapsed, and 0 means full width" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 4 )]
        [DisplayName ( "ShrinkPercent" )]
        public string ShrinkPercent { get; set; }

        /// <summary>
        /// The editor is named by a type-name string, so the designer resolves it at run time; the
        /// color itself is stored as a string.
        /// </summary>
        [Description ( "Color of the histogram bar" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 5 )]
        [DisplayName ( "BarColor" )]
        [Editor ( "BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof ( System.Drawing.Design.UITypeEditor ) )]
        public string BarColor { get; set; }

        /// <summary>
        /// Defaults to "20", which by the 255-is-transparent scale given is mostly opaque.
        /// </summary>
        [Description ( "255 means 'fully transparent'" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 6 )]
        [DisplayName ( "BarTransparency" )]
        public string BarTransparency { get; set; }
        /// <summary>
        /// Value is in percent
        /// </summary>
        [Description ( "True if values should be converted to percentage or total" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 7 )]
        public bool ShowAsPercent { get; set; }

        [Description ( "FormatString for the periodic series in histogram's datatable" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 8 )]
        [DisplayName ( "FormatString" )]
        public string FormatString { get; set; }

        [Description ( "FormatString for the cumulated series in histogram's datatable" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 8 )]
        [DisplayName ( "FormatString Cumulated" )]
        public string FormatStringCumulated { get; set; }


        /// <summary>
        /// Saved with the configuration, unlike the Browsable(false) runtime flags further down.
        /// </summary>
        [Description ( "True if this item should be hidden from User Interface" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 7 )]
        [DisplayName ( "Hide from UI" )]
        public bool HideFromUI { get; set; }

        /// <summary>
        /// Defaults to true, so the bar is shown at startup unless the XML sets it to false.
        /// </summary>
        [Description ( "True if bar should be shown at startup" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 7 )]
        [DisplayName ( "BarShow" )]
        public bool BarShow { get; set; }

        [Description ( "Color of cumulated line (or dot)" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 8 )]
        [DisplayName ( "LineColor" )]
        [Editor ( "BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof ( System.Drawing.Design.UITypeEditor ) )]
        public string LineColor { get; set; }

        [Description ( "255 means 'fully transparent'" )]
        [XmlAttribute ( )]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 9 )] 
        [DisplayName ( "LineTransparency" )]
        public string LineTransparency { get; set; }

        /// <summary>
        /// Also defaults to true, like BarShow.
        /// </summary>
        [Description ( "True if line should be shown at startup" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 10 )]
        [DisplayName ( "LineShow" )]
        public bool LineShow { get; set; }
        [Description ( "The linetype of cumulated line" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 11 )]
        [DisplayName ( "LineType" )]
        public PFPLineType LineType { get; set; }

        /// <summary>
        /// The constructor sets "1", so an attribute left out of the XML gives the same weight that
        /// the description promises.
        /// </summary>
        [Description ( "The thickness of the line or dot.  If omitted, 1 is assumed." )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 12 )]
        [DisplayName ( "LineWeight" )]
        public string LineWeight { get; set; }

        [Description ( "Name of Alternative Start Field to use for time spread.  If given, it will be used instead of the Start field in the PDS Settings parameter." )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 13 )]
        [DisplayName ( "AltStartField" )]
        public string AltStartField { get; set; }


        [Description ( "Name of Alternative Start Field to use for time spread.  If given, it will be used instead of the Finish field in the PDS Settings parameter." )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 14 )]
        [DisplayName ( "AltFinishField" )]
        public string AltFinishField { get; set; }

        /// <summary>
        /// Kept as text, so any ordering by this value depends on how it is parsed elsewhere.
        /// </summary>
        [Description ( "1 means 'far back', and higher numbers imply closer to viewer" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 15 )]
        [DisplayName ( "Zorder" )]
        public string Zorder { get; set; }

        /// <summary>
        /// Runtime position, never persisted, but Clone copies it, so a fresh copy reports the same
        /// Index as its source until it is reassigned.
        /// </summary>
        [Description ( "Internal, should not be exposed to the user" )]
        [Browsable ( false )]
        [XmlIgnore ( )]

        public int Index { get; set; }
        [Description ( "Internal, should not be exposed to the user" )]
        [Browsable ( false )]
        [XmlIgnore ( )]
        public int DataSetIndex { get; set; }

        [Description ( "Internal, should not be exposed to the user" )]
        [Browsable ( false )]
        [XmlIgnore ( )]
        public bool HasValidData { get; set; }
        [Description ( "Internal, should not be exposed to the user" )]
        [Browsable ( false )]
        [XmlIgnore ( )]

        public bool HasValidFieldName { get; set; }
        [Description ( "Internal, should not be exposed to the user" )]
        [Browsable ( false )]
        [XmlIgnore ( )]
        public bool IsVisible { get; set; }

        [Description ( "Expression to calculate the value" )]
        [XmlAttribute]
        [Category ( "Periodized Field" )]
        [PropertyOrder ( 1 )]
        [DisplayName ( "Value Expression" )]
        public string ValueExpression { get; set; }

        /// <summary>
        /// Determines if the generated values are cumulated or periodic
        /// </summary>
        [Description ( "The calculated value is cumulated" )]
        [XmlAttribute]
        public bool Cumulated { get; set; }

        /// <summary>
        /// Checks if the generated column should be generated in cumulated and periodic variants
        /// </summary>
        [Description ( "Generate the other cumulated/periodic value" )]
        [XmlAttribute]
        public bool GenerateTheOtherValue { get; set; }

        /// <summary>
        /// A null or empty Caption falls through to EntityID, which may itself be null.
        /// </summary>
        public override string ToString() {
            if ( !string.IsNullOrEmpty ( Caption ) ) return Caption; else return EntityID;
        }

        /// <summary>
        /// All properties are strings, enums or bools, so copying values one by one gives a fully
        /// independent copy. HasValidFieldName is not assigned, so the copy keeps the constructor's
        /// true whatever the source holds. A property added to the class keeps its constructor or
        /// type default here unless it is added to this list.
        /// </summary>
        public object Clone() {
            var x = new PFP ( );
            x.Type = Type;
            x.FormatString = FormatString;
            x.FormatStringCumulated = FormatStringCumulated;
            x.AltFinishField = AltFinishField;
            x.AltStartField = AltStartField;
            x.BarColor = BarColor;
            x.BarShow = BarShow;
            x.BarTransparency = BarTransparency;
            // String concatenation treats null as empty, so an empty Caption becomes "Copy of " in
            // the copy. Because that text is non-empty, ToString then shows it instead of falling
            // back to EntityID: with EntityID "Cost" and no caption, the copy shows "Copy of ",
            // not "Copy of Cost".
            x.EntityID = "Copy of " + EntityID;
            x.Caption =  "Copy of " + Caption;
            x.DataSetIndex = DataSetIndex;
            x.FieldName = FieldName;
            x.DurationPercentField = DurationPercentField;
            x.HasValidData = HasValidData;
            x.Index = Index;
            x.IsVisible = IsVisible;
            x.LineColor = LineColor;
            x.LineShow = LineShow;
            x.LineTransparency = LineTransparency;
            x.LineType = LineType;
            x.LineWeight = LineWeight;
            x.ShrinkPercent = ShrinkPercent;
            x.SpreadType = SpreadType;
            x.Zorder = Zorder;
            x.ValueExpression = ValueExpression;
            x.Cumulated = Cumulated;
            x.GenerateTheOtherValue = GenerateTheOtherValue;
            x.ShowAsPercent = ShowAsPercent;
            x.HideFromUI = HideFromUI;
            return x;
        }
    }
}
