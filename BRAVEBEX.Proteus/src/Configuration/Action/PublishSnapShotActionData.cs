/*
 * Holds the settings of a snapshot publish action: which datasets to persist, whether to overwrite
 * or append, an expression yielding the snapshot ID, the table name prefix and the fields to
 * create. A new instance starts with an ID expression that formats today's date. Clone carries all
 * five settings forward.
 */
using BRAVEBEX.Proteus.Evaluator;
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace BRAVEBEX.Proteus.Configuration.Action
{
    [TypeConverter(typeof(PropertySorter))]
    public class PublishSnapShotActionData : PublishActionData
    {
        /// <summary>
        /// Cloning invokes this constructor through reflection, but Clone then overwrites the
        /// default with the source's value, even when that value is null.
        /// </summary>
        public PublishSnapShotActionData()
        {
            // The stored value is expression text, not a date: it is evaluated later to yield
            // today's date in year-month-day form.
            SnapshotIDExpression = "DateTime.Today.ToString(\"yyyy-MM-dd\")";
        }

        [Description("A ',' separated list of DataSet Indices. Leave blank or type 'ALL' for all DataSets")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(1)]
        public string PDSIndexList { get; set; }

        /// <summary>
        /// False by default, which means each run appends rather than replaces.
        /// </summary>
        [Description("Set to True if you only want to keep the last shapshot, otherwise the shapshot table will append data every time action is run.")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(2)]
        public bool Overwrite { get; set; }

        [Description("This expression will be evalutated to provide the snapshot with an identifier for later retrieval")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(3)]
        public string SnapshotIDExpression { get; set; }

        [Description("The DataSets will be persisted in tables and the tablenames will be automatically generated from the Workspace name together with DataSet caption.  If this setting is defined, it will be used instead of workspace name, and if starting with '!', then this will be used as the actual Tablename.")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(4)]
        public string TableNamePrefix { get; set; }


        [Description("The comma separated list of fields to create in destination database.  Supports assigning values using the 'FieldName={ExpressionName}'. Length will be truncated to 255 chars (for MSACCESS) unless a '!' is used as prefix for field.  If blank, all fields in PDSTable (from SQL source) will be created")]
        [XmlAttribute]
        [Category("Data")]
        [PropertyOrder(5)]
        [Editor(typeof(MultilineStringEditor),
        typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public string CreateFieldList { get; set; }

        /// <summary>
        /// All five snapshot settings are copied after base.Clone has filled in the publish and
        /// ActionData fields.
        /// </summary>
        public override object Clone()
        {
            PublishSnapShotActionData retVal = (PublishSnapShotActionData)base.Clone();

            retVal.PDSIndexList = this.PDSIndexList;
            retVal.Overwrite = this.Overwrite;
            retVal.SnapshotIDExpression = this.SnapshotIDExpression;
            retVal.TableNamePrefix = this.TableNamePrefix;
            retVal.CreateFieldList = this.CreateFieldList;

            return retVal;
        }
    }
}
