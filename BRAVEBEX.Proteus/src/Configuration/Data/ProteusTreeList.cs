/*
 * Describes a tree list control: display and expand settings, drag-and-drop rules, the
 * hierarchical source data set, and per-level caption, tooltip and image fields. An optional
 * transaction log records node moves and turns them into SQL through expressions and templates.
 * Two nested lists refine it: ValueToFieldMapping entries hold the expressions that fill each
 * transaction column, and TreeFieldColumnMapping entries build tree columns from per-level source
 * fields. Scalar settings serialize as XML attributes and the lists as child elements, while the
 * constructor sets the numeric defaults.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
#endregion
namespace BRAVEBEX.Proteus.Configuration.Data
{
    ///<Summary>
    ///The Properties required to define a Proteus TreeView Control
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("The Properties required to define a Proteus TreeView Control")]
    public class ProteusTreeList
    {
        /// <summary>
        /// XmlSerializer runs this constructor before reading attributes, so these defaults stay in
        /// force for any attribute missing from the XML. With these values the tree starts fully
        /// collapsed at level 1 and shows expand buttons '1', '2' and 'ALL'. A hovered node
        /// auto-expands after 3000 ms, that is 3 seconds. The bool settings are not set here and
        /// start false.
        /// </summary>
        public ProteusTreeList()
            : base()
        {
            InitialExpandLevel = 1;
            NoOfExpandButtons = 2;
            HoverExpandDelay = 3000;
        }

        [Description("The ID used to refer to the Scheduler")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(0)]
        public string EntityID { get; set; }

        [Description("The Tab caption or title of dock panel")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(1)]
        public string Caption { get; set; }

        [Description("The Description of Scheduler for user documentation purposes")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(2)]
        public string Description { get; set; }

        [Description("The Text shown above TreeView")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(3)]
        public string HeaderText { get; set; }

        /// <summary>
        /// Bool and int properties are value types, so XmlSerializer always writes them as
        /// attributes, including false or 0. Null strings, by contrast, are left out.
        /// </summary>
        [Description("Set to true if drag and drop within nodes is allowed")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(4)]
        public bool AllowDragDrop { get; set; }

        [Description("Set to true if intermediate nodes should be injected to preserve missing levels in hierarchy.  Only has effect if node is dropped on 2 or more lower levels")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(5)]
        public bool PreserveHierarchy { get; set; }

        [Description("The number buttons to show for expanding/collapsing tree levels.  Example: If 2 is shown here, then buttons 1', '2' and 'ALL' will show.")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(6)]
        public int NoOfExpandButtons { get; set; }

        [Description("The number of tree levels to show initially.  0 means the entire tree is expanded, 1 means full collapse.")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(7)]
        public int InitialExpandLevel { get; set; }

        [Description("The number of milliseconds before a node is automatically expanded during mouse hovering.")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(8)]
        public int HoverExpandDelay { get; set; }


        [Description("Set to true if changes made in tree should affect the Source DataSet")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(1)]
        public bool UseDataBinding { get; set; }

        [Description("The DataSet to use as source - includes related hierachical sets as well")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(0)]
        public string SourceDataSet { get; set; }

        /// <summary>
        /// Each comma-separated entry matches one hierarchy level in order. For example,
        /// 'Region,Country,City' shows three levels captioned from those fields, and a data set
        /// nested deeper than three levels is cut off at three. The tooltip and image index lists
        /// follow the same one-entry-per-level order.
        /// </summary>
        [Description("The Fields to use for TreeView's caption. A ','-separated list of fields relating to each hierarchy for DataSet.  NOTE: The TreeView will only show as many hierarchical levels as there at fields here, so can be used to limit hierarchy levels")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(2)]
        public string LevelCaptionFields { get; set; }

        [Description("The Fields to use for TreeView's ToolTips. A ','-separated list of fields relating to each hierarchy for DataSet.")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(3)]
        public string LevelToolTipFields { get; set; }

        [Description("The Fields to use for TreeView's ImageIndex. A ','-separated list of fields relating to each hierarchy for DataSet.")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(4)]
        public string LevelImageIndexFields { get; set; }

        [Description("The Field to use as ParentID.")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(5)]
        public string ParentFieldName { get; set; }

        /// <summary>
        /// CanDragExpression and CanDropExpression hold expression text only; this class stores
        /// them and does not evaluate them.
        /// </summary>
        [Description("Expression, that if evalueated to True, allows node to be dragged.")]
        [XmlAttribute()]
        [Category("DragDropValidation")]
        [PropertyOrder(0)]
        public string CanDragExpression { get; set; }

        [Description("Expression, that if evalueated to True, allows node to be dropped.")]
        [XmlAttribute()]
        [Category("DragDropValidation")]
        [PropertyOrder(1)]
        public string CanDropExpression { get; set; }

        /// <summary>
        /// The TransactionLog properties work as a group. TransactionDataSet names where moves are
        /// recorded, and PostSaveIncludeNodeExpression picks nodes for the post-save scan. The SQL
        /// expressions and templates turn the recorded rows into SQL for DestDataConnection.
        /// </summary>
        [Description("The DataSet to use as Transaction Log - recording each move of tree nodes, as well as the PostSave tree-scan. If supplied, the data will be unbound to the DataSource.")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(0)]
        public string TransactionDataSet { get; set; }

        [Description("The Expression that, if evaluated to True, includes the node in the Transaction DataSet after Save has been pressed")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(1)]
        public string PostSaveIncludeNodeExpression { get; set; }

        [Description("The DataConnection to execute Sql:s for")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(2)]
        public string DestDataConnection { get; set; }

        [Description("The Expression used to generate SQL from row in Transaction DataSet")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(3)]
        public string SQLExpression { get; set; }

        /// <summary>
        /// Example: with the template 'BEGIN TRAN [TRANSACTIONSQL] COMMIT', the marker is replaced
        /// by the SQL that SQLExpression builds from the transaction rows, giving one final batch.
        /// </summary>
        [Description("The Template for generating Final SQL.  Replacement marker [TRANSACTIONSQL] will be replaced with the SQL generated from transaction rows")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(4)]
        public string SQLTemplate { get; set; }


        /// <summary>
        /// The inverse expression is applied to transaction rows from last to first, so the
        /// statements come out in reverse order of the moves. InverseSQLTemplate wraps them using
        /// the same [TRANSACTIONSQL] marker.
        /// </summary>
        [Description("The Expression used to generate the Inverse (Unto) SQL from row in Transaction DataSet (traversed from bottom to top)")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(5)]
        public string InverseSQLExpression { get; set; }

        [Description("The Template for generating Final Inverse SQL.  Replacement marker [TRANSACTIONSQL] will be replaced with the Inverse-SQL generated from transaction rows")]
        [XmlAttribute()]
        [Category("TransactionLog")]
        [PropertyOrder(6)]
        public string InverseSQLTemplate { get; set; }



        /// <summary>
        /// Both lists start empty through field initializers, so a new or deserialized instance
        /// holds a list rather than null unless null is assigned through the setter.
        /// </summary>
        private List<ValueToFieldMapping> gValueToFieldMappingList = new List<ValueToFieldMapping>();
        [Description("The List of ValueToFieldMapping items controlling mapping of Values-To-Fields in Transaction DataSet.")]
        [TypeConverter(typeof(ListCountConverter))]
        public List<ValueToFieldMapping> ValueToFieldMappingList
        {
            get { return gValueToFieldMappingList; }
            set { gValueToFieldMappingList = value; }
        }

        private List<TreeFieldColumnMapping> gTreeFieldColumnMappingList = new List<TreeFieldColumnMapping>();
        [Description("The List of TreeFieldColumnMapping items controlling which fields to create in TreeList and which source columns to get their values from.")]
        [TypeConverter(typeof(ListCountConverter))]
        public List<TreeFieldColumnMapping> TreeFieldColumnMappingList
        {
            get { return gTreeFieldColumnMappingList; }
            set { gTreeFieldColumnMappingList = value; }
        }

        /// <summary>
        /// Returns EntityID, null when unset.
        /// </summary>
        public override string ToString()
        {
            return this.EntityID;
        }
    }

    ///<Summary>
    ///Mapping of Hierarchical Source columns to resulting TreeList column. The SourceFields is a ','-separated list representing fields from the respective hierarchy DataSet.
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("Mapping of Hierarchical Source columns to resulting TreeList column. The SourceFields is a ','-separated list representing fields from the respective hierarchy DataSet.")]
    public class TreeFieldColumnMapping
    {
        /// <summary>
        /// FieldName is the resulting tree column, and SourceFields lists one source field per
        /// hierarchy level. For example, 'RegionName,CountryName,CityName' fills one column from a
        /// different field on each of three levels.
        /// </summary>
        private String gFieldName;
        public String FieldName
        {
            get { return gFieldName; }
            set { gFieldName = value; }
        }

        private String gSourceFields;
        public String SourceFields
        {
            get { return gSourceFields; }
            set { gSourceFields = value; }
        }
    }

    ///<Summary>
    ///Value-To-Field Mapping for TreeList's Transaction Log.  Controls how each column in Transaction DataSet gets its value (QAF Expression).
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("Value-To-Field Mapping for TreeList's Transaction Log.  Controls how each column in Transaction DataSet gets its value (QAF Expression).")]
    public class ValueToFieldMapping
    {
        /// <summary>
        /// FieldName names a column of the transaction data set. The two expression properties hold
        /// the text that gives that column its value, one for a drop and one for the post-save
        /// scan. Nothing here evaluates them.
        /// </summary>
        private String gFieldName;
        public String FieldName
        {
            get { return gFieldName; }
            set { gFieldName = value; }
        }

        private String gValueDropExpression;
        public String ValueDropExpression
        {
            get { return gValueDropExpression; }
            set { gValueDropExpression = value; }
        }

        private String gValuePostSaveExpression;
        public String ValuePostSaveExpression
        {
            get { return gValuePostSaveExpression; }
            set { gValuePostSaveExpression = value; }
        }
    }
}
