/*
 * Serves as the base for publish actions. It adds a destination data connection ID and SQL text to
 * ActionData, shown in the property grid in PropertyOrder sequence under the Data category. The
 * XmlInclude list registers its three subclasses for XML serialization.
 */
using BRAVEBEX.Proteus.Evaluator;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    [TypeConverter(typeof(PropertySorter))]
    [XmlInclude(typeof(PublishGridActionData)),
     XmlInclude(typeof(PublishImportActionData)),
     XmlInclude(typeof(PublishSnapShotActionData))]
    public class PublishActionData : ActionData
    {
        [Description("The ID of the data source to use")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(0)]
        [TypeConverter(typeof(DataConnectionListConverter))]
        public string DestinationDataConnectionID { get; set; }

        [Description("The SQL to be executed")]
        [XmlAttribute]
        [Category("Data")]
        [Editor(typeof(MultilineStringEditor),
                typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyOrder(1)]
        public string ExecuteSQL { get; set; }

        /// <summary>
        /// base.Clone already builds the runtime subclass, so this cast also holds for derived
        /// types. This override adds the two data fields, and each subclass then adds its own
        /// fields on top.
        /// </summary>
        public override object Clone()
        {
            PublishActionData retVal = (PublishActionData)base.Clone();

            retVal.DestinationDataConnectionID = this.DestinationDataConnectionID;
            retVal.ExecuteSQL = this.ExecuteSQL;
            return retVal;
        }
    }
}
