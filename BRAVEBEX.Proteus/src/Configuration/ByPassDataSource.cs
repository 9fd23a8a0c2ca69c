/*
 * Holds three settings for a bypass data source: the ID of the data connection to use, whether
 * every user is covered, and one string listing users. Each is serialized as an XML attribute and
 * described for a property editor.
 */
using System.ComponentModel;
using System.Xml.Serialization;


namespace BRAVEBEX.Proteus.Configuration
{
    public class ByPassDataSource
    {
        public ByPassDataSource()
        {
        }

        [Description("The DataSource to get persisted (via snapshots) ProteusDataSets")]
        [XmlAttribute()]
        [TypeConverter(typeof(DataConnectionListConverter))]
        public string DataConnectionID { get; set; }

        [Description("If true, all users will be routed to the source-bypass data.  Default false")]
        [XmlAttribute()]
        public bool ApplyToAllUsers { get; set; }

        [Description("A list of users to use the bypass.")]
        [XmlAttribute()]
        public string ByPassUserList { get; set; }
    }
}
