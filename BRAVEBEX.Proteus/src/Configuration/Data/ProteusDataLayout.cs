/*
 * Describes a data layout control through several groups of settings: identity and caption text,
 * report folder, relations to ignore, default control type, role lists for viewing and editing,
 * and the data sets to draw from. A list of EditorControlMapping entries picks an editor per
 * field. The scalar settings serialize as XML attributes, while the mapping list serializes as
 * nested elements. Clone makes a copy whose mapping list and entries are separate objects, so
 * editing the copy's mappings leaves the original's untouched.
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
    ///The Properties required to define a Proteus DataLayout Control
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("The Properties required to define a Proteus DataLayout Control")]
    public class ProteusDataLayout : ICloneable
    {
        /// <summary>
        /// MemberwiseClone copies every field, but the copy still points at the same mapping list.
        /// The loop then builds a new list of cloned EditorControlMapping entries and assigns it to
        /// the copy. EntityID is prefixed, so 'Orders' becomes 'Copy of Orders'. The loop needs
        /// EditorControlMappingList to be non-null: the constructor sets it, but a null assigned
        /// through the setter makes the foreach throw.
        /// </summary>
        public object Clone()
        {
            ProteusDataLayout lRetObj = new ProteusDataLayout();
            lRetObj = (ProteusDataLayout)this.MemberwiseClone();
            lRetObj.EntityID = "Copy of " + this.EntityID;
            List<EditorControlMapping> lNewEditorControlMappingList = new List<EditorControlMapping>();
            foreach (EditorControlMapping lECM in this.EditorControlMappingList)
            {
                EditorControlMapping lNewECM = (EditorControlMapping)lECM.Clone();
                lNewEditorControlMappingList.Add(lNewECM);
            }
            lRetObj.EditorControlMappingList = lNewEditorControlMappingList;
            return lRetObj;
        }
		
		/// <summary>
		/// Creating the empty list here means both a new layout and one XmlSerializer builds before
		/// reading its elements start with a usable list instead of null.
		/// </summary>
		public ProteusDataLayout()
		  : base()
		{
			EditorControlMappingList = new List<EditorControlMapping>();
		}

		[Description("The ID used to refer to the DataLayout")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(0)]
		public string EntityID { get; set; }
		
		
        [Description("The Tab caption or title of dock panel")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(1)]
		public string Caption { get; set; }

		
		[Description("The Description of DataLayout for user documentation purposes")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(2)]
		public string Description { get; set; }

        [Description("The Text shown above DataLayout")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(3)]
        public string HeaderText { get; set; }

        [Description("The Path to the folder containing the Reports for this DataLayout Control")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(4)]
        public string ReportFolderPath { get; set; }

		/// <summary>
		/// Held as one comma-separated string such as 'RelA,RelB'; this class keeps the text as
		/// given and does not split it.
		/// </summary>
		[Description("The list (comma separated) or relation names to ignore when binding data in DataLayout")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(5)]
		public string IgnoreRelationsList { get; set; }

		[Description("Default Control Type.  The controltype to use if no custom settings are given for field included in DataLayout")]
        [XmlAttribute()]
        [Category("General")]
        [PropertyOrder(6)]
		public string DefaultControlType { get; set; }

		/// <summary>
		/// Both role lists are kept as free text; this class neither splits nor checks them.
		/// </summary>
		[Description("List of roles that can see the DataLayout tab")]
        [XmlAttribute()]
        [Category("Update Settings")]
        [PropertyOrder(5)]
		[DisplayName("Roles that can see it")]
		public string RolesThatAllowSeeingIt { get; set; }

		[Description("List of roles that can edit layout")]
        [XmlAttribute()]
        [Category("Update Settings")]
        [PropertyOrder(6)]
		[DisplayName("Roles that allow Edit")]
		public string RolesThatAllowEdit { get; set; }
		
		 [Description("List of Field Types to include in control selector")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(1)]
        public string IncludeTheseFieldTypes { get; set; }
		
		[Description("The names (comma separated) of DataSets to include in control")]
        [XmlAttribute()]
        [Category("SourceData")]
        [PropertyOrder(0)]
		public string DataSetNames { get; set; }

		/// <summary>
		/// Returns EntityID, null when unset.
		/// </summary>
		public override string ToString()
		{
			return this.EntityID;
		}
		
		/// <summary>
		/// With no XmlAttribute here, XmlSerializer writes the list as a child element holding one
		/// element per EditorControlMapping.
		/// </summary>
		[Description("The List of EditorControlMapping items controlling which editor to user for what field.")]
        [TypeConverter(typeof(ListCountConverter))]
		public List<EditorControlMapping> EditorControlMappingList { get; set; }
	}
	
    ///<Summary>
    ///Defines which editor to user for which field in the DataLayoutControl.
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("Defines which editor to user for which field in the DataLayoutControl.")]
    public class EditorControlMapping : IComparable, ICloneable
    {		
		
		/// <summary>
		/// MemberwiseClone gives a fully independent copy here because every field of this class is
		/// a string, and strings are immutable.
		/// </summary>
		public object Clone()
        {
            EditorControlMapping lRetObj = new EditorControlMapping();
            lRetObj = (EditorControlMapping)this.MemberwiseClone();
            return lRetObj;
        }
	
        public int CompareTo(object pOther)
        {
            return -1;
        }

		/// <summary>
		/// None of the mapping's properties carry XmlAttribute, so each serializes as a child
		/// element of the mapping element. Null ones are left out.
		/// </summary>
		private String gDataSetName;
        public String DataSetName
        {
            get { return gDataSetName; }
            set { gDataSetName = value; }
        }
		
		private String gFieldName;
        public String FieldName
        {
            get { return gFieldName; }
            set { gFieldName = value; }
        }

		private String gEntityID;
        public String EntityID
        {
            get { return gEntityID; }
            set { gEntityID = value; }
        }

		/// <summary>
		/// EvaluateOnChange, the caption and tooltip expressions, ControlFormatting and
		/// ControlAttributes are stored as raw text; nothing in this class evaluates or parses
		/// them.
		/// </summary>
		private String gEvaluateOnChange;
        public String EvaluateOnChange
        {
            get { return gEvaluateOnChange; }
            set { gEvaluateOnChange = value; }
        }



		private String gControlType;
        public String ControlType
        {
            get { return gControlType; }
            set { gControlType = value; }
        }

		private String gControlCaptionExpression;
        public String ControlCaptionExpression
        {
            get { return gControlCaptionExpression; }
            set { gControlCaptionExpression = value; }
        }

		private String gControlToolTipExpression;
        public String ControlToolTipExpression
        {
            get { return gControlToolTipExpression; }
            set { gControlToolTipExpression = value; }
        }
		
		
		private String gControlFormatting;
        public String ControlFormatting
        {
            get { return gControlFormatting; }
            set { gControlFormatting = value; }
        }

		private String gControlAttributes;
        public String ControlAttributes
        {
            get { return gControlAttributes; }
            set { gControlAttributes = value; }
        }
		
		private String gDataSource;
        public String DataSource
        {
            get { return gDataSource; }
            set { gDataSource = value; }
        }
    }
}
