using DevExpress.XtraGrid;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    /// <summary>
    /// The Proteus StyleCondition Class.
    /// </summary>
	public class StyleCondition : StyleFormatCondition, IXmlSerializable
	{
        /// <summary>
        /// Gets the XMLSchema.
        /// </summary>
		public System.Xml.Schema.XmlSchema GetSchema()
		{
			// The IXmlSerializable contract expects null here.
			return null;
		}

		public void ReadXml(System.Xml.XmlReader reader)
		{
		}
		
		public void WriteXml(System.Xml.XmlWriter writer)
		{
        }
	}
}
