/*
 * Points the histogram at a data source whose values are already periodized, and records whether
 * those values are cumulated or periodic. It is configured in a property grid ordered by
 * PropertySorter and saved as XML attributes. Its ID appears in lists through ToString, and Clone
 * produces a renamed copy.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data {
    /// <summary>
    /// Unlike the other items here, this type sets no Category, so its properties appear without a
    /// group heading.
    /// </summary>
    [TypeConverter(typeof(PropertySorter ) )]
    [Description("Allows Proteus to show pre-peridized data in histogram.")]
    public class PrePeriodizedDataSource : System.ICloneable {

        /// <summary>
        /// Shown as the item's text in lists; a null ID gives a null ToString.
        /// </summary>
        [Description("The ID used when referring to this Item")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [DisplayName ( "EntityID" )]
        public string EntityID { get; set; }

        /// <summary>
        /// The DataSourceID to use as source when superimposing predata in histogram
        /// </summary>
        [Description("The DataSourceID to use as source when superimposing pre-periodized data in histogram")]
        [XmlAttribute()]
        [PropertyOrder(1)]
        [TypeConverter(typeof(DataSourceListConverter))]
        public string DataSourceID { get; set; }


        [Description("Indicates if the DataSource contains cumulated values (or periodic)")]
        [XmlAttribute()]
        [PropertyOrder(2)]
        public bool HasCumulatedValues { get; set; } 


        /// <summary>
        /// Returns the ID as stored, with no fallback when it is null.
        /// </summary>
        public override string ToString() {
            return EntityID;
        }

        /// <summary>
        /// Only EntityID is renamed; the copy still refers to the same DataSourceID.
        /// </summary>
        public object Clone() {
            var x = new PrePeriodizedDataSource();
            x.EntityID = "Copy of " + EntityID;
            x.DataSourceID = DataSourceID;
            x.HasCumulatedValues = HasCumulatedValues;
            return x;
        }
    }
}
