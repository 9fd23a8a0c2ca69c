/*
 * Describes one pairing of calendar and profile-curve data sources for a source type. Each setting
 * is a string that XML serialization reads and writes as an attribute. CalendarAndCurves is a
 * plain list of these entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    [Description("Allows setting up multiple calendar types and curve types. Is the element in collection CalendarAndCurves")]
    public class CalendarAndCurve
    {
        [XmlAttribute]
        [Description("Source Type.  Currently supported choises are: 'Safran', 'Primavera'.")]
        [PropertyOrder(0)]
        public string SourceType { get; set; }
        [XmlAttribute]
        [Description("The Name of the DataSource used to specify the list of calendars.")]
        [PropertyOrder(1)]
        public string CalendarList { get; set; }

        /// <summary>
        /// No default is assigned, so this stays null when the attribute is absent from the XML.
        /// Its description ties it to SourceType 'Safran' only.
        /// </summary>
        [XmlAttribute]
        [Description("The Name of the DataSource used to specify the list of non-working days.  Relevant for SourceType='Safran'.")]
        [PropertyOrder(2)]
        public string CalendarRest { get; set; }

        [XmlAttribute]
        [Description("The Name of the DataSource used to specify the list of Profile Curves.")]
        [PropertyOrder(3)]
        public string ProfileList { get; set; }

        [XmlAttribute]
        [Description("The method for interpolating values between two consecutive profile curve samples.  Choices are 'Linear', 'Step', 'Bezier'.")]
        [PropertyOrder(4)]
        public string ProfileInterpolationMode { get; set; }
    }

    /// <summary>
    /// Adds no members over List&lt;CalendarAndCurve&gt;; it only gives the collection its own type
    /// name.
    /// </summary>
    public class CalendarAndCurves : List<CalendarAndCurve> { }
}
