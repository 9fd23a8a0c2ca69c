/*
 * Names one data source whose rows are appended to others that share the same column layout. It is
 * edited in a property grid, where DataSourceListConverter supplies the data source choices. The
 * item is saved as XML attributes and can be cloned.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data {
    [TypeConverter(typeof(PropertySorter ) )]
    [Description("Allows Proteus to append data to from several sources having identical column structure.")]
    public class UnionDataItem : System.ICloneable {

        [Description("The ID used when referring to this Item")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(0)]
        [DisplayName ( "EntityID" )]
        public string EntityID { get; set; }

        /// <summary>
        /// The same column structure is required across sources, per the class description; nothing
        /// here checks it.
        /// </summary>
        [Description("The ID of the data source to append data from")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(1)]
        [TypeConverter(typeof(DataSourceListConverter))]
        public string DataSourceID { get; set; }

        public override string ToString() {
            return EntityID;
        }

        /// <summary>
        /// The copy keeps the same DataSourceID, so only its EntityID, prefixed with "Copy of ",
        /// tells it apart from the source item.
        /// </summary>
        public object Clone() {
            var x = new UnionDataItem();
            x.DataSourceID = DataSourceID;
            x.EntityID =  "Copy of " + EntityID;

            return x;
        }
    }
}
