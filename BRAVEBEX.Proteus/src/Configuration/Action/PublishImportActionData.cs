/*
 * Holds a publish action that takes rows from a file. It keeps the dataset index, per-row SQL, the
 * file path and the named range to read. Clone copies these four fields on top of the
 * PublishActionData chain.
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
    public class PublishImportActionData : PublishActionData
    {
        [Description("Reference to the dataset which is used")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(1)]
        public int DataSetIndex { get; set; }

        /// <summary>
        /// Not marked XmlAttribute, so XmlSerializer writes it as a child element.
        /// </summary>
        [Description("List of SQL Statements to be executed for each row.  Use {} notation to refer to fieldvalues.")]
        [Category("Data")]
        [Editor(typeof(MultilineStringEditor),
                typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyOrder(2)]
        public string RowExecuteSQL { get; set; }

        [Description("The full path of the file to import data from")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(4)]
        public string ImportFile { get; set; }

        /// <summary>
        /// An empty value means the fallback range name given in the description applies.
        /// </summary>
        [Description("The name of the bookmark to get data from - topmost row must contain fieldnames.  If omitted 'ImportRange' is used.")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(5)]
        public string ImportRange { get; set; }

        /// <summary>
        /// Follows the same pattern as the other publish subclasses: base.Clone builds this type,
        /// and only its own fields are added here.
        /// </summary>
        public override object Clone()
        {
            PublishImportActionData retVal = (PublishImportActionData)base.Clone();

            retVal.DataSetIndex = DataSetIndex;
            retVal.RowExecuteSQL = RowExecuteSQL;
            retVal.ImportFile = ImportFile;
            retVal.ImportRange = ImportRange;
            return retVal;
        }
    }
}
