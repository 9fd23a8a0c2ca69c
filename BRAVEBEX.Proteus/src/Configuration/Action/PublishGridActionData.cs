/*
 * Holds a publish action that works on a grid's data. It names the dataset by index, keeps per-row
 * SQL and chooses between a fixed filter and the application's current one. Clone extends the
 * PublishActionData chain with these four fields.
 */
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Evaluator;
using BRAVEBEX.Proteus.Util;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    [TypeConverter(typeof(PropertySorter))]
    public class PublishGridActionData : PublishActionData
    {
        /// <summary>
        /// Being an int, the index defaults to 0 when the XML omits the attribute.
        /// </summary>
        [Description("Reference to the dataset which is used")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(1)]
        public int DataSetIndex { get; set; }

        /// <summary>
        /// With no XmlAttribute, this text is written as a child element rather than an attribute.
        /// </summary>
        [Description("List of SQL Statements to be executed for each row.  Use {} notation to refer to fieldvalues.")]
        [Category("Data")]
        [Editor(typeof(MultilineStringEditor),
                typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyOrder(2)]
        public string RowExecuteSQL { get; set; }

        /// <summary>
        /// A bool, so it is false unless set, which means ActiveFilter applies by default.
        /// </summary>
        [Description("Ignore the Active filter property use the currently active filter in the application")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(3)]
        public bool UseCurrentFilter { get; set; }

        [Description("Use this filter when executing the action")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(4)]
        public string ActiveFilter { get; set; }

        /// <summary>
        /// Runs after PublishActionData.Clone has copied the ID, messages, connection and SQL.
        /// </summary>
        public override object Clone()
        {
            PublishGridActionData retVal = (PublishGridActionData)base.Clone();

            retVal.DataSetIndex = DataSetIndex;
            retVal.RowExecuteSQL = RowExecuteSQL;
            retVal.UseCurrentFilter = UseCurrentFilter;
            retVal.ActiveFilter = ActiveFilter;

            return retVal;
        }
    }
}
