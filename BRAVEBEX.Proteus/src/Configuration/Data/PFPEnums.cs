/*
 * Kinds, line styles and spread modes for PFP items; the spread modes carry XML names for
 * serialization.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum PFPType
    {
        Field,
        Calculated
    }

    public enum PFPLineType
    {
        Point,
        Line
    }

    public enum PFPSpreadType
    {
        /// <summary>
        /// Each XmlEnum name equals its member name, so the XML text matches the C# identifier.
        /// </summary>
        [XmlEnum(Name = "Periodic")]
        Periodic,
        [XmlEnum(Name = "StartToFinish")]
        StartToFinish,
        [XmlEnum(Name = "StartToTimeNow")]
        StartToTimeNow,
        [XmlEnum(Name = "TimeNowToFinish")]
        TimeNowToFinish,
        [XmlEnum(Name = "FinishToFinish")]
        FinishToFinish,
        [XmlEnum(Name = "StartToStart")]
        StartToStart,
        /// <summary>
        /// Unknown is pinned to -1, so the other spread modes keep the values 0 to 5.
        /// </summary>
        [XmlEnum(Name = "Unknown")]
        Unknown = -1
    }
}
