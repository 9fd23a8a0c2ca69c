using System;
using System.Linq;

namespace BRAVEBEX.Proteus.Configuration.Data
{

	/// <summary>
	/// A Class for holding information about Data Set sources and 
	/// their relations to other data sets and sources.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(PropertySorter))]
	public class ProteusDataSet : System.IComparable, System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Every collection is created here so the field and cleanup methods can use them without
		/// null checks. XmlSerializer calls this constructor before reading, so the defaults below
		/// stay for any value missing from the saved data and are replaced by any value present.
		/// </summary>
		public ProteusDataSet()
		{
			// Create the Calculated Column 
			this.CalculatedColumns = new CalculatedColumnList();
			this.GanttMarkers = new System.Collections.Generic.List<GanttMarker>();
			this.AlertSettings = new AlertSettings();
			// Create the PFP list
			this.PFPs = new System.Collections.Generic.List<PFP>();
			this.GroupSummaryItems = new GroupSummaryItemList();
			this.CompletionReports = new CompletionReportList();
			// Create the SetColumnValue-list
			this.SetColumnValues = new System.Collections.Generic.List<SetColumnValue>();
			// Create the ShadowData List
			this.ShadowDataItems = new ShadowDataItems();
			// Create the UnionData List
			this.UnionDataItems = new System.Collections.Generic.List<UnionDataItem>();
			this.LookupLists = new System.Collections.Generic.List<LookupList>();
			// Set up a binding list to store before and new values
			// we need binding list here bcs of grid editing
			// the inherit filterds
			this.InheritFieldList = new System.ComponentModel.BindingList<string>();
			this.PrePeriodicDataSources = new System.Collections.Generic.List<PrePeriodizedDataSource>();
			this.GridColumnCategories = new System.Collections.Generic.List<GridColumnCategory>();
			this.ExcelExportItems = new ExcelExports();
			// Placeholders are field names in curly brackets with an optional format after a
			// colon. Column_MovedDays, Column_Original_Start and Column_Original_Finish are the
			// extra fields listed for this tooltip. The <size>, <color> and <b> tags are tooltip
			// markup.
			this.DragToolTipFormatString = "<size=14>Item: <color=orange>{Column_UniqueID}</color></size>\r\n" +
				"Description: {Column_Description}\r\n" +
				"<b>New Range: {Column_Start:d} - {Column_Finish:d} (Moved {Column_MovedDays} days) </b>\r\n" +
				"Original: {Column_Original_Start:d} - {Column_Original_Finish:d}";
			// Style values are kept as strings, including numbers and colors, so each serializes
			// as a plain attribute. A width of "60" is 60 out of the 100 that stands for a
			// full-width bar.
			this.BarWidth = "60";
			this.BarLabelFillMode = "Solid"; 
			this.BarLabelColor = "Transparent";
			this.BarShadowColor = "Transparent";
			this.BarLabelTextColor = "black";
			this.BarLabelTextLeftOfBar = "{Column_UniqueID}";
			this.BarToolTipFormatString = "<b>Item: </b> <color=orange><size=12>{Column_UniqueID}</size></color> " + "\r\n" +
				  "<b>Description:</b> {Column_Description}" + "\r\n" +
				"<b>Start-Finish:</b> {Column_Start:d}-{Column_Finish:d}" + "\r\n" +
				"<b>Progress:</b> {Column_Progress:n0}% (Expected: {_ExpectedProgress:n0}%)";
			this.BarBorderColor = "black";
			this.BarBorderWidth = "1";
			// With Gradient fill, the main bar runs from BarColor to BarColor2, left to right. The
			// progress bar defaults to Solid, so ProgBarColor2 is left unset.
			this.BarFillMode = "Gradient";
			this.BarColor ="Red";
			this.BarColor2 = "IndianRed";
			this.BarGradientMode = "LeftToRight";
			this.ProgBarWidth = "20";
			this.ProgBarLabelFillMode = "Solid";
			this.ProgBarLabelColor = "Transparent";
			this.ProgBarShadowColor = "Transparent";
			this.ProgBarLabelTextColor = "black";
			this.ProgBarLabelTextRightOfBar = "{Column_Progress:n0}%";
			this.ProgBarBorderColor = "black";
			this.ProgBarBorderWidth = "1";
			this.ProgBarFillMode = "Solid";
			this.ProgBarColor = "yellow";
			// "0" trims no percent from either end of the histogram time range.
			this.AutoScaleRight = "0";
			this.AutoScaleLeft = "0";
			this.LinkArrowHeight = "5";
			this.LinkArrowWidth = "7";
			this.LinkThickness = "3";
			// By default a data set holds dated tasks. IsLinkData is set to true only for a set
			// that supplies Gantt link data for its parent.
			this.IsLinkData = false;
			this.LinkColor = "Gray";
			// Without this default the calendar type would be null. "Safran" is the format named
			// for the calendar list and rest data sources.
			this.CalendarType = "Safran";
		
		}


		
		/// <summary>
		/// IsIncluded holds an expression, and this default makes a new data set used unless the
		/// expression is changed.
		/// </summary>
		private const string DEFAULT_ISINCLUDED = "true";
		/// <summary>
		/// Null means no parent; the topmost data set may leave it blank.
		/// </summary>
		private System.Nullable<int> gParentIndex;
		private string gDataSourceID;
		/// <summary>
		/// Set at declaration, so the value survives when the saved data has no IsIncluded value,
		/// because XmlSerializer only assigns values it finds.
		/// </summary>
		private string gIsIncluded = DEFAULT_ISINCLUDED;
		/// <summary>
		/// The filter criteria applied at startup
		/// </summary>
		[System.ComponentModel.Description("The filter criteria to apply at startup for this level")]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(13)]
		public string StartupFilter { get; set; }

		

		/// <summary>
		/// Used to control if markers of expanded rows are shown
		/// </summary>
		[System.ComponentModel.Description("If true, when expanding a row in the Gantt grid, all the markers defined in expanded rows will be shown.  Default false")]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(14)]
		public bool GanttMarkersInSubGrid{get;set;}


		/// <summary>
		/// Used to control if tab for dataset existing
		/// </summary>
		[System.ComponentModel.Description("If true, the dataset will not be shown in its own tab")]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(14)]
		public bool HideTab { get; set; }

		/// <summary>
		/// Used to control if orhans of datasets get their own orphan Node in parent dataset
		/// </summary>
		[System.ComponentModel.Description("If true, any orphans detected (relative parent dataset) will not get their own Orphan node (in parent DataSet) where orphans are listed")]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(15)]
		public bool IgnoreOrphans { get; set; }

		/// <summary>
		/// The list of fields to inherit
		/// </summary>
		[System.ComponentModel.Description("A list of fields to inherit from parent PDS.  The fields are available with '_Parent' in front of the parent's fieldname.")]
		[System.ComponentModel.Category("Inherit Fields")]
		[PropertyOrder(16)]
		[ System.ComponentModel.Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",typeof(System.Drawing.Design.UITypeEditor))]
		[System.Xml.Serialization.XmlArrayItem("Field")]
		[System.ComponentModel.TypeConverter(typeof(ListCountConverter))]
		public System.ComponentModel.BindingList<string> InheritFieldList { get; set; }

		/// <summary>
		/// The expression to create the list of fields to inherit
		/// </summary>
		[System.ComponentModel.Description("The Expression that generates a string to use as list of inherit fields (comma separated).")]
		[PropertyOrder(17)]
		[System.Xml.Serialization.XmlAttribute]
		public string InheritFieldListExpression { get; set; }

		/// <summary>
		/// The command to launch when an object is double-clicked
		/// </summary>
		[System.ComponentModel.Description("The dos command to launch if object is dobleclicked. May include fieldnames embedded in curly brackets.")]
		[System.Xml.Serialization.XmlAttribute]
		[PropertyOrder(18)]
		public string DblClickActionFormatString { get; set; }


		/// <summary>
		/// Return the Parent ProeusDataSet
		/// </summary>
		public ProteusDataSet ParentDataSet
		{
			// DataSets is not serialized, so after loading from XML it stays null until the owning
			// collection assigns it. Reading ParentDataSet before that throws
			// NullReferenceException. The parent is looked up on every read and is not cached.
			get { return this.DataSets.GetParentDataSet(this); }
		}

		/// <summary>
		/// Parrent ProteusDataSets object - used to find parent
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public ProteusDataSets DataSets { get; set; }
		
		


		/// <summary>
		/// Get DataSource for this PDS [as DataSource]
		/// </summary>
		public DataSourceBase GetDataSource()
		{
			// Looks the ID up in the current repository's data sources on every call. The result
			// can be null when DataSourceID is unset or unknown, and the callers in this class
			// test for that.
			return Repository.Current.DataSources.Find (DataSourceID);
		}


		/// <summary>
		/// Returns the fields for the periodic data that can be associated with the specified data set 
		/// </summary>
		public DataSetFields GetDataSetFieldsPrePeriodic(bool pAddBlankItem)
		{
			DataSetFields vFields= new DataSetFields();
			// When requested, a blank entry with empty name, type and category is placed before
			// all others.
			if (pAddBlankItem) vFields.Add ("","","");
			foreach (var vPP in this.PrePeriodicDataSources) {
				// An entry whose DataSourceID is not found is skipped silently. A pre-periodized
				// source returns UniqueID, DateValue, Qty1..QtyN, so starting at index 2 lists
				// only the quantity columns. For example, with four fields, Qty1 and Qty2 are
				// offered. A source with two or fewer fields adds nothing.
				DataSourceBase vDS = Repository.Current.DataSources.Find(vPP.DataSourceID);
				if (vDS!=null) 
				{
					 // skip the first two fields - they're reserved Proteus fields and will not be accepted!
					for (int i = 2; i < vDS.Fields.Count;i++) 
					{
						string pDataType="";
						string vFieldName=vDS.ParseFieldNameAndDataType(vDS.Fields[i],out pDataType);
						// The category carries the EntityID of the pre-periodized source, so
						// fields with the same name from different sources can be told apart by
						// category.
						vFields.Add(vFieldName,pDataType,string.Format("PrePeriodic - {0}",vPP.EntityID));
					}
				}
			}
			return vFields;
		}

		/// <summary>
		/// Return list of dataset fields for this PDS
		/// </summary>
		public DataSetFields GetDataSetFields(bool pDataSource,bool pCalculated, bool pInherited, bool pInternal, bool pShadow ,bool pAddBlankItem)
		{
			// Passes an empty data type pattern; in the internal branch this keeps every internal
			// field.
			return GetDataSetFields(pDataSource, pCalculated, pInherited, pInternal, pShadow,"",pAddBlankItem);
		}


		/// <summary>
		/// Return list of fields for this PDS that match the pFieldDataTypeRegExPattern
		/// </summary>
		public DataSetFields GetDataSetFields(string pFieldDataTypeRegExPattern, bool pAddBlankItem)
		{
			// Includes all five field kinds; only the data type pattern narrows the result.
			return GetDataSetFields(true, true, true, true, true,pFieldDataTypeRegExPattern, pAddBlankItem);
		}

		/// <summary>
		/// Return list of dataset fields for this PDS
		/// </summary>
		public DataSetFields GetDataSetFields(bool pDataSource, bool pCalculated, bool pInherited, bool pInternal,bool pShadow, string pFieldDataTypeRegExPattern, bool pAddBlankItem)
		{
			// The list is built in a fixed order: optional blank entry, data source fields,
			// calculated columns, shadow fields, inherited fields, internal fields. Entries are
			// appended as found, and a name that occurs in more than one source is not merged.
			DataSetFields vFields = new DataSetFields();
			if (pAddBlankItem) vFields.Add("", "", "");
			if (pDataSource)
			{
				DataSourceBase vDS = GetDataSource();
				// A missing or unknown DataSourceID yields no source fields rather than an error.
				if (vDS != null)
				{
					vFields.AddRange(vDS.GetDataSetFields(pFieldDataTypeRegExPattern, false));
				}
			}
			if (pCalculated)
			{
				vFields.AddRange(this.CalculatedColumns.GetDataSetFields(pFieldDataTypeRegExPattern));
			}
			if (pShadow )
			{
				ShadowDataItems vSDS = this.ShadowDataItems;
				// ShadowDataItems has a public setter, so it can be null here even though the
				// constructor creates it. CalculatedColumns gets no such check and must be
				// non-null when pCalculated is true.
				if (vSDS!=null) vFields.AddRange(vSDS.GetDataSetFields(pFieldDataTypeRegExPattern));
			} 
			
			if (pInherited)
			{ // if blank uses the base datasource since not inheriting calcolumns
				// Inheritance looks only at the direct parent's data source and calculated
				// columns; the parent's shadow, internal and own inherited fields are not offered
				// here. With no parent, nothing is added.
				ProteusDataSet vParent = this.ParentDataSet;
				if (vParent!=null) 
				{
					DataSourceBase vPDS = this.ParentDataSet.GetDataSource();
					if (vPDS!=null) {
					// Only parent source fields whose names are in InheritFieldList are asked for,
					// tagged "Inherited". The list is copied into a new array, so the callee works
					// on a snapshot and not on the bound list.
					vFields.AddRange(vPDS.GetDataSetFields(pFieldDataTypeRegExPattern,
							new System.Collections.Generic.List<string>(this.InheritFieldList).ToArray(),
							"Inherited", false,false));
					}
					// Parent calculated columns are matched by their own names but listed with a
					// "_Parent_" prefix. For example, a parent column "Cost" named in
					// InheritFieldList appears here as "_Parent_Cost". These entries are added
					// without testing the data type pattern.
					foreach (var vCC in vParent.CalculatedColumns)
					{
						if ( this.InheritFieldList.Contains(vCC.FieldName)) vFields.Add("_Parent_" + vCC.FieldName, vCC.DataType.ToString(), "Inherited");
					}
				}
			}

			if (pInternal)
			{
				// Internal fields come from the workspace of the owning collection, so asking for
				// them requires DataSets and DataSets.Workspace to be set. The inherited branch
				// also needs DataSets, through ParentDataSet.
				foreach (var vInt in this.DataSets.Workspace.InternalFieldList)
				{
					// An empty pattern matches every data type, so the two-argument overload with
					// "" keeps all internal fields. A null pattern makes Regex.Match throw
					// ArgumentNullException. The pattern can match anywhere in the type name
					// unless it is anchored with ^ and $.
					if ( System.Text.RegularExpressions.Regex.Match(vInt.DataType, pFieldDataTypeRegExPattern).Success) vFields.Add(vInt.FieldName, vInt.DataType, "Internal");
				}
			}


			return vFields;
		}
		
		/// <summary>
		/// Run the custom export action with GridView info
		/// </summary>
		public void RunCustomExport(string pEntityID, DevExpress.XtraGrid.Views.Grid.GridView pGridView)
		{
			// An unknown export ID is ignored and no report is created. This overload passes the
			// grid view on to the report.
			ExcelExport vExport=this.ExcelExportItems.Find(pEntityID);
			if (vExport!=null)	vExport.CreateReport(pGridView);
		}
		/// <summary>
		/// Run the custom export action
		/// </summary>
		public void RunCustomExport(string pEntityID)
		{
			// Same lookup, but CreateReport is called without a grid view.
			ExcelExport vExport=this.ExcelExportItems.Find(pEntityID);
			if (vExport!=null) vExport.CreateReport();
		}

		/// <summary>
		/// Index of the level
		/// </summary>
        [System.ComponentModel.Description("Index - The numeric reference to the Proteus Data Set (used when referring to Parent)")]
		[System.ComponentModel.Category("Data Source / Relation")]
		[PropertyOrder(0)]
		public int Index { get; set; }

		/// <summary>
		/// Reference to the parent Level
		/// </summary>
		[System.ComponentModel.Description("The index (1 to N) of the PDS set that is the parent of this PDS.  The topmost PDS can have a blank value here.")]
		[System.ComponentModel.Category("Data Source / Relation")]
		[PropertyOrder(1)]
		public  System.Nullable<int> ParentIndex {
			get { return this.gParentIndex; }
			set {
				// Raises PropertyChanged only when the value really changes. Two nulls compare
				// equal, while null and a number differ, so clearing a set parent index does raise
				// the event.
				if (this.gParentIndex != value) { this.gParentIndex = value; OnPropertyChanged("ParentIndex"); }
			}
		}

		/// <summary>
		/// The fields to use as parentkeys for relation to child.  If fields are not supplied
		/// the UpdateID field (specified at Configuration level) will be used.
		/// </summary>
		[System.ComponentModel.Description("The field(s) to use as Parent field(s) for relationship with child DataSet. If omitted, the UniqueID field will be used.")]
		[PropertyOrder(2)]
		[System.ComponentModel.Category("Data Source / Relation")]
		public string ParentKeyFields { get; set; }


		/// <summary>
		/// Reference to the parent Level
		/// </summary>
		[System.ComponentModel.Description("DataSource for the Proteus Data Set (PDS)")]
		[System.ComponentModel.Category("Data Source / Relation")]
		[PropertyOrder(3)]
		[System.ComponentModel.TypeConverter(typeof(DataSourceListConverter))]
		public  string DataSourceID {
			get { return this.gDataSourceID; }
			set {
				// Same guard as ParentIndex. Strings compare by value, so assigning the same ID
				// again raises no event.
				if (this.gDataSourceID != value) { this.gDataSourceID = value; OnPropertyChanged("DataSourceID"); }
			}
		}

		/// <summary>
		/// Expression deciding whether the DataSet is used
		/// </summary>
		[System.ComponentModel.Description("If this expression evaluated to true, the DataSet will be used.")]
		[System.ComponentModel.Category("Data Source / Relation")]
		[PropertyOrder(4)]
		public string IsIncluded {
			get { return this.gIsIncluded; }
			// Unlike ParentIndex and DataSourceID, changing IsIncluded raises no PropertyChanged,
			// so bound listeners are not told.
			set { this.gIsIncluded = value; }
		}

		/// <summary>
		/// Use default calendar List Data Source Identifier
		/// </summary>
		/// 
		/// 
		[System.ComponentModel.Description("The DataSource to use when retrieving Calendar List (Safran Format). If not specified, the default setting at configuration level will be used.")]
		[System.ComponentModel.DisplayName("CalendarList DataSourceID")]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Calendar")]
		[PropertyOrder(0)]
		[System.ComponentModel.TypeConverter(typeof(DataSourceListConverter))]
		public string CalendarListDataSourceID { get; set; }

		/// <summary>
		/// Use Default Calendar Rest Data Source Identifier
		/// </summary>
		/// 
		[System.ComponentModel.Description("The DataSource to use when retrieving Calendar Rest (Safran Format). If not specified, the default setting at configuration level will be used.")]
		[System.ComponentModel.DisplayName("CalendarRest DataSourceID")]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Calendar")]
		[PropertyOrder(1)]
		[System.ComponentModel.TypeConverter(typeof(DataSourceListConverter))]
		public string CalendarRestDataSourceID { get; set; }

		/// <summary>
		/// Type of calendar to use for this PDS.  Safran is used for Progress/Proteus calendars.
		/// </summary>
		/// 
		[System.ComponentModel.Description("The Default Calendar Type.  Used in conjunction with the DefaultCalendarListDataSourceID (and DefaultCalendarRestDataSourceID for Safran Type Calendar)")]
		[System.ComponentModel.DisplayName("Calendar Type")]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Calendar")]
		[PropertyOrder(2)]
		public string CalendarType { get; set; }


		/// <summary>
		/// The column to use as unique ID.  This field is used to match with the parent PDS's ParentID column.
		/// If not mentioned, the unique ID column informaations specified in the general PDS settings are used.
		/// </summary>
		[System.ComponentModel.Description("The fieldname containing unique values for this PDS")]
		[PropertyOrder(0)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.AmbientValue(typeof(string), "MySTring")]
		[System.ComponentModel.TypeConverter( typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceAllFieldsListConverter))]
		public string ColumnUniqueID { get; set; }

		/// <summary>
		/// Column that make relation to Parent PDS.  If Level=0, set to blank (not used).
		/// </summary>
		[System.ComponentModel.Description("The fieldname in this level's SQL that should match UniqueID field of level above this.  This is only relevant if Level>1.")]
		[PropertyOrder(1)]
		[System.Xml.Serialization.XmlAttribute]		
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceAllFieldsListConverter))]
		public string ColumnParentID { get; set; }

		/// <summary>
		/// The Start date for this PDS level
		/// </summary>
		[System.ComponentModel.Description("The field that holds the start date")]
		[PropertyOrder(2)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceFieldDateListConverter))]
		public string ColumnStart { get; set; }

		/// <summary>
		/// The Finish date for this PDS level
		/// </summary>
		[System.ComponentModel.Description("The field that holds the finish date")]
		[PropertyOrder(3)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceFieldDateListConverter))]
		public string ColumnFinish { get; set; }

		/// <summary>
		/// The Progress value (steps of 10 from 0-100)
		/// </summary>
		[System.ComponentModel.Description("The field that holds progress value(0-100)")]
		[PropertyOrder(4)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceFieldNumericListConverter))]
		public string ColumnProgress { get; set; }

		/// <summary>
		/// The id of the calendar for the specified PDS (configured at Calendar table in global settings)
		/// If not provided, the default calendar is used.
		/// </summary>
		[System.ComponentModel.Description("The field that holds the reference to calendar (workpattern).  If not supplied, a default calendar will be used using Saturday and Sunday as non-working days.")]
		[PropertyOrder(5)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceAllFieldsListConverter))]
		public string ColumnCalendarID{ get; set; }
        
        /// <summary>
		/// The id of the curve profile (Curve Configuration setting in global configuration setting).
		/// If not provided, a curve will be considered LINEAR not SCURVED.
		/// </summary>
		[System.ComponentModel.Description("The field that holds the reference to which curve profile to use.")]
		[PropertyOrder(5)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceAllFieldsListConverter))]
		public string ColumnProfileID { get; set; }

		/// <summary>
		/// The fields that holds the description text.  If more then one, they should be comma separated
		/// </summary>
		[System.ComponentModel.Description("The field that holds the description info")]
		[PropertyOrder(6)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceFieldTextListConverter))]
		public string ColumnDescription { get; set; }

		/// <summary>
		/// The Column used to limit gantt movement
		/// </summary>
		[System.ComponentModel.Description("Set the column containing the value that limits the movements for Gantt-bar editing, by defining earliest allowable date.")]
		[PropertyOrder(7)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceFieldDateListConverter))]
		public string ColumnEarliestStart { get; set; }
		/// <summary>
		/// The Column used to limit gantt movement
		/// </summary>
		[System.ComponentModel.Description("This sets the finish date limitation for moving Gantt-bar.  See parameter 'ColumnEarliestStart' for more info.")]
		[PropertyOrder(8)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		[System.ComponentModel.TypeConverter(typeof(BRAVEBEX.Proteus.TypeConverters.DataSourceFieldDateListConverter))]
		public string ColumnLatestFinish { get; set; }


		/// <summary>
		/// The Column that holds the Execute SQL
		/// </summary>
		[System.ComponentModel.Description("The name of the column containing the SQL used to committ Gantt date changes back to source.")]
		[PropertyOrder(9)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned Columns")]
		public string ColumnExecuteSQL { get; set; }


		/// <summary>
		/// The Column that holds the Predecessor ID
		/// </summary>
		[System.ComponentModel.Description("The name of the column containing the Predecessor ID.")]
		[PropertyOrder(10)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned TaskLink Columns")]
		public string ColumnPredecessor { get; set; }


		/// <summary>
		/// The Column that holds the Successor ID
		/// </summary>
		[System.ComponentModel.Description("The name of the column containing the Successor ID.")]
		[PropertyOrder(11)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned TaskLink Columns")]
		public string ColumnSuccessor { get; set; }


		/// <summary>
		/// The Column that holds the Lag value
		/// </summary>
		[System.ComponentModel.Description("The name of the column containing the Lag value.")]
		[PropertyOrder(12)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned TaskLink Columns")]
		public string ColumnLag { get; set; }

		/// <summary>
		/// The Column that holds the Link Type
		/// </summary>
		[System.ComponentModel.Description("The name of the column containing the Link Type.")]
		[PropertyOrder(13)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Assigned TaskLink Columns")]
		public string ColumnLinkType { get; set; }

		/// <summary>
		/// Color string to use to represent thos PDS
		/// </summary>
		[System.ComponentModel.Description("The color to used to represent the PDS")]
		[PropertyOrder(7)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("General")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public  string DefaultColor { get; set; }


		/// <summary>
		/// The caption to use for this level
		/// </summary>
		[PropertyOrder(8)]
		[System.ComponentModel.Description("The text used to refer to this PDS in application")]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("General")]
		public string Caption { get; set; }


		/// <summary>
		/// Setting controlling auto-scale left-range: setting this to X will shift histogram Start Time (default is startdate in target range) by X% to the right
		/// </summary>
		[System.ComponentModel.Description("Percent of scope to trim before settig start of histogram time-range")]
		[PropertyOrder(9)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("General")]
		public string AutoScaleLeft { get; set;}

		/// <summary>
		/// Setting controlling auto-scale right-range: setting this to X will shift histogram End Time (default is enddate in target range) by X% to the left
		/// </summary>
		[System.ComponentModel.Description("Percent of scope to trim before setting end of histogram time-range")]
		[PropertyOrder(10)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("General")]
		public string AutoScaleRight { get; set;}

		/// <summary>
		/// If true, this ProteusDataset is intended for links (i.e. Predecessor/Successor instead of dates)
		/// </summary>
		[System.ComponentModel.Description("Is this DataSet used as Gantt Link rendering info for Parent DataSet?")]
		[PropertyOrder(11)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("General")]
		public bool IsLinkData { get; set;}



		#region "GroupToAllowUpdating"
		/// <summary>
		/// These group arrays are not created by the constructor and carry no XmlAttribute, so they
		/// are null until set and serialize as child elements.
		/// </summary>
		[System.ComponentModel.Description("A list of UserGroups that can update this GanttData (start + finish columns) for this dataset")]
		public string[] AllowGanttUpdateGroups { get; set; }

		[System.ComponentModel.Description("A list of UserGroups that can update grid data for this dataset (other than Start + Finish fields where access is controlled separately)")]
		public string[] AllowGridUpdateGroups { get; set; }

		[System.ComponentModel.Description("A list of UserGroups that can insert grid data for this dataset")]
		public string[] AllowGridInsertGroups { get; set; }
		
		[System.ComponentModel.Description("A list of UserGroups that can delete grid data for this dataset")]
		public string[] AllowGridDeleteGroups { get; set; }
		#endregion

		/// <summary>
		/// How to limit the update of the PDS (could be a relative PDS level in Chart or Grid)
		/// </summary>
		[System.ComponentModel.Description("This parameter controls what should happen if user tries to move a Gantt-bar outside of defined bounds.")]
		[PropertyOrder(14)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Update Settings")]
		public UpdateLimitiationType LimitationType { get; set; }

		/// <summary>
		/// How the LimitationType should be interpreted
		/// </summary>
		[System.ComponentModel.Description("How to handle 'tresspassing' a boundary?")]
		[PropertyOrder(15)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Update Settings")]
		public UpdateLimitationActionType LimitationAction { get; set; }

		/// <summary>
		/// The format string used to generate the tool-tip under dragging action (over bar) 
		/// </summary>
		[System.ComponentModel.Description("The tooltip to show as the user drags Gantt bars.  Fields: Column_MovedDays, Column_Original_Start, Column_Original_Finish.")]
		[PropertyOrder(16)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Update Settings")]
		public string DragToolTipFormatString { get; set; }

		/// <summary>
		/// Bar width
		/// </summary>
		[System.ComponentModel.Description("Width of bar where 100 is full width")]
		[System.ComponentModel.DisplayName("Width")]
		[PropertyOrder(1)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.GanttBarEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarWidth { get; set; }


		// FillMode accepted values: Gradient, Hatch, Solid, Texture
		/// <summary>
		/// FillMode accepted values: Gradient, Hatch, Solid, Texture
		/// </summary>
		[System.ComponentModel.Description("How background of bar is filled")]
		[System.ComponentModel.DisplayName("FillMode")]
		[PropertyOrder(2)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.TypeConverter( typeof(EnumFillModeConverter))]
		public string BarFillMode { get; set; }


		/// <summary>
		/// Bar color
		/// </summary>
		[System.ComponentModel.Description("Bar color")]
		[System.ComponentModel.DisplayName("Color")]
		[PropertyOrder(4)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarColor { get; set; }

		/// <summary>
		/// Bar gradient end color
		/// </summary>
		[System.ComponentModel.Description("Gradient end color")]
		[System.ComponentModel.DisplayName("Color2")]
		[PropertyOrder(5)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarColor2 { get; set; }

		/// <summary>
		/// Bar border color
		/// </summary>
		[System.ComponentModel.Description("Bar's border color")]
		[System.ComponentModel.DisplayName("Border Color")]
		[PropertyOrder(6)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarBorderColor { get; set; }

		/// <summary>
		/// Bar's border width
		/// </summary>
		[System.ComponentModel.Description("Bar's border width")]
		[System.ComponentModel.DisplayName("Border Width")]
		[PropertyOrder(7)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]

		public string BarBorderWidth { get; set; }


		/// <summary>
		/// Bar's shadow color
		/// </summary>
		[System.ComponentModel.Description("Shadow color")]
		[System.ComponentModel.DisplayName("Shadow Color")]
		[PropertyOrder(8)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarShadowColor { get; set; }

		/// <summary>
		/// Bar's shadow size
		/// </summary>
		[System.ComponentModel.Description("Shadow size")]
		[System.ComponentModel.DisplayName("Shadow Size")]
		[PropertyOrder(9)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		public string BarShadowSize { get; set; }

		/// <summary>
		/// Left to Right or Top to Bottom
		/// </summary>
		[System.ComponentModel.Description("Direction of gradient")]
		[System.ComponentModel.DisplayName("GradientMode")]
		[PropertyOrder(10)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.TypeConverter( typeof(EnumRectangleGradientModeConverter))]
		public string BarGradientMode { get; set; }


		/// <summary>
		/// Bar tool tip
		/// </summary>
		[System.ComponentModel.Description("The tooltip shown for bar")]
		[System.ComponentModel.DisplayName("ToolTipFormatString")]
		[PropertyOrder(11)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]

		public string BarToolTipFormatString { get; set; }


		/// <summary>
		/// Bar name for label at left of bar
		/// </summary>
		[System.ComponentModel.Description("Text for label at left of bar")]
		[System.ComponentModel.DisplayName("Label Text LeftOfBar")]
		[PropertyOrder(12)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]

		public string BarLabelTextLeftOfBar { get; set; }

		/// <summary>
		/// Bar name for label at right of bar
		/// </summary>
		[System.ComponentModel.Description("Text for label at right of bar")]
		[System.ComponentModel.DisplayName("Label Text RightOfBar")]
		[PropertyOrder(13)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]

		public string BarLabelTextRightOfBar { get; set; }

		/// <summary>
		/// Bar label border width
		/// </summary>
		[System.ComponentModel.Description("Label's border width")]
		[System.ComponentModel.DisplayName("Label Border Width")]
		[PropertyOrder(14)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		public string BarLabelBorderWidth { get; set; }

		/// <summary>
		/// How background of label is filled
		/// </summary>
		[System.ComponentModel.Description("How background of label is filled")]
		[System.ComponentModel.DisplayName("Label FillMode")]
		[PropertyOrder(15)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]

		public string BarLabelFillMode { get; set; }

		/// <summary>
		/// Bar label font
		/// </summary>
		[System.ComponentModel.Description("Label's font name")]
		[System.ComponentModel.DisplayName("Label FontName")]
		[PropertyOrder(16)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.TypeConverter(typeof(EnumFontNameConverter))]
		public string BarLabelFontName { get; set; }

		/// <summary>
		/// Bar label font
		/// </summary>
		[System.ComponentModel.Description("Label's font size")]
		[System.ComponentModel.DisplayName("Label FontSize")]
		[PropertyOrder(17)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		public string BarLabelFontSize { get; set; }

		//Accepted Values: Bold, Italic, Regular, Strikeout, Underline
		/// <summary>
		/// Bar label font
		/// </summary>
		[System.ComponentModel.Description("Style of font: combine to ',' list if more than one is to be used")]
		[System.ComponentModel.DisplayName("Label FontStyle")]
		[PropertyOrder(18)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.TypeConverter( typeof(EnumFontStyleConverter))]
		public string BarLabelFontStyle { get; set; }

		/// <summary>
		/// Bar label text color
		/// </summary>
		[System.ComponentModel.Description("Label's text color")]
		[System.ComponentModel.DisplayName("Label TextColor")]
		[PropertyOrder(19)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarLabelTextColor { get; set; }

		/// <summary>
		/// Bar label background color
		/// </summary>
		[System.ComponentModel.Description("Label's background color")]
		[System.ComponentModel.DisplayName("Label Color")]
		[PropertyOrder(20)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarLabelColor { get; set; }

		/// <summary>
		/// Bar label gradient end color
		/// </summary>
		[System.ComponentModel.Description("Label's gradient end color")]
		[System.ComponentModel.DisplayName("Label Color2")]
		[PropertyOrder(21)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarLabelColor2 { get; set; }

		/// <summary>
		/// Bar lable border color
		/// </summary>
		[System.ComponentModel.Description("Label's border color")]
		[System.ComponentModel.DisplayName("Label BorderColor")]
		[PropertyOrder(22)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string BarLabelBorderColor { get; set; }

		// specifies the label's gradient mode, either to gradient from left to right or gradient from top to bottom.
		/// <summary>
		/// Left to Right or Top to Bottom
		/// </summary>
		[System.ComponentModel.Description("Left to Right or Top to Bottom")]
		[System.ComponentModel.DisplayName("Label GradientMode")]
		[PropertyOrder(23)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar")]
		[System.ComponentModel.TypeConverter( typeof(EnumRectangleGradientModeConverter))]
		public string BarLabelGradientMode { get; set; }


		/// <summary>
		/// Progress bar width
		/// </summary>
		[System.ComponentModel.Description("Width of bar where 100 is full width")]
		[System.ComponentModel.DisplayName("Width")]
		[PropertyOrder(1)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarWidth { get; set; }


		/// <summary>
		/// FillMode accepted values: Gradient, Hatch, Solid, Texture
		/// </summary>
		[System.ComponentModel.Description("How background of bar is filled")]
		[System.ComponentModel.DisplayName("FillMode")]
		[PropertyOrder(2)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.TypeConverter( typeof(EnumFillModeConverter))]
		public string ProgBarFillMode { get; set; }


		/// <summary>
		/// Bar color
		/// </summary>
		[System.ComponentModel.Description("Bar color")]
		[System.ComponentModel.DisplayName("Color")]
		[PropertyOrder(4)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarColor { get; set; }

		/// <summary>
		/// Bar gradient end color
		/// </summary>
		[System.ComponentModel.Description("Gradient end color")]
		[System.ComponentModel.DisplayName("Color2")]
		[PropertyOrder(5)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarColor2 { get; set; }

		/// <summary>
		/// Bar border color
		/// </summary>
		[System.ComponentModel.Description("Bar's border color")]
		[System.ComponentModel.DisplayName("Border Color")]
		[PropertyOrder(6)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarBorderColor { get; set; }

		/// <summary>
		/// Bar's border width
		/// </summary>
		[System.ComponentModel.Description("Bar's border width")]
		[System.ComponentModel.DisplayName("Width")]
		[PropertyOrder(7)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarBorderWidth { get; set; }

		/// <summary>
		/// Bar's shadow color
		/// </summary>
		[System.ComponentModel.Description("Shadow color")]
		[System.ComponentModel.DisplayName("Shadow Color")]
		[PropertyOrder(8)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarShadowColor { get; set; }

		/// <summary>
		/// Bar's shadow size
		/// </summary>
		[System.ComponentModel.Description("Shadow size")]
		[System.ComponentModel.DisplayName("Shadow Size")]
		[PropertyOrder(9)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarShadowSize { get; set; }

		/// <summary>
		/// Left to Right or Top to Bottom
		/// </summary>
		[System.ComponentModel.Description("Direction of gradient")]
		[System.ComponentModel.DisplayName("GradientMode")]
		[PropertyOrder(10)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.TypeConverter( typeof(EnumRectangleGradientModeConverter))]
		public string ProgBarGradientMode { get; set; }




		/// <summary>
		/// Bar tool tip
		/// </summary>
		[System.ComponentModel.Description("The tooltip shown for bar")]
		[System.ComponentModel.DisplayName("ToolTipFormatString")]
		[PropertyOrder(11)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarToolTipFormatString { get; set; }


		/// <summary>
		/// Bar name for label at left of bar
		/// </summary>
		[System.ComponentModel.Description("Text for label at left of bar")]
		[System.ComponentModel.DisplayName("Label Text LeftOfBar")]
		[PropertyOrder(12)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarLabelTextLeftOfBar { get; set; }

		/// <summary>
		/// Bar name for label at right of bar
		/// </summary>
		[System.ComponentModel.Description("Text for label at right of bar")]
		[System.ComponentModel.DisplayName("Label Text RightOfBar")]
		[PropertyOrder(13)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarLabelTextRightOfBar { get; set; }

		/// <summary>
		/// Bar label border width
		/// </summary>
		[System.ComponentModel.Description("Label's border width")]
		[System.ComponentModel.DisplayName("Label Border Width")]
		[PropertyOrder(14)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		
		public string ProgBarLabelBorderWidth { get; set; }

		/// <summary>
		/// How background of label is filled
		/// </summary>
		[System.ComponentModel.Description("How background of label is filled")]
		[System.ComponentModel.DisplayName("Label FillMode")]
		[PropertyOrder(15)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarLabelFillMode { get; set; }

		/// <summary>
		/// Bar label font
		/// </summary>
		[System.ComponentModel.Description("Label's font name")]
		[System.ComponentModel.DisplayName("Label FontName")]
		[PropertyOrder(16)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarLabelFontName { get; set; }

		/// <summary>
		/// Bar label font
		/// </summary>
		[System.ComponentModel.Description("Label's font size")]
		[System.ComponentModel.DisplayName("Label FontSize")]
		[PropertyOrder(17)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		public string ProgBarLabelFontSize { get; set; }

		//Accepted Values: Bold, Italic, Regular, Strikeout, Underline
		/// <summary>
		/// Bar label font
		/// </summary>
		[System.ComponentModel.Description("Style of font: combine to ',' list if more than one is to be used")]
		[System.ComponentModel.DisplayName("Label FontStyle")]
		[PropertyOrder(18)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.TypeConverter( typeof(EnumFontStyleConverter))]
		public string ProgBarLabelFontStyle { get; set; }

		/// <summary>
		/// Bar label text color
		/// </summary>
		[System.ComponentModel.Description("Label's text color")]
		[System.ComponentModel.DisplayName("Label TextColor")]
		[PropertyOrder(19)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarLabelTextColor { get; set; }

		/// <summary>
		/// Bar label background color
		/// </summary>
		[System.ComponentModel.Description("Label's background color")]
		[System.ComponentModel.DisplayName("Label Color")]
		[PropertyOrder(20)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarLabelColor { get; set; }

		/// <summary>
		/// Bar label gradient end color
		/// </summary>
		[System.ComponentModel.Description("Label's gradient end color")]
		[System.ComponentModel.DisplayName("Label Color2")]
		[PropertyOrder(21)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarLabelColor2 { get; set; }

		/// <summary>
		/// Bar lable border color
		/// </summary>
		[System.ComponentModel.Description("Label's border color")]
		[System.ComponentModel.DisplayName("Label BorderColor")]
		[PropertyOrder(22)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string ProgBarLabelBorderColor { get; set; }

		// specifies the label's gradient mode, either to gradient from left to right or gradient from top to bottom.
		/// <summary>
		/// Left to Right or Top to Bottom
		/// </summary>
		[System.ComponentModel.Description("Left to Right or Top to Bottom")]
		[System.ComponentModel.DisplayName("Label GradientMode")]
		[PropertyOrder(23)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Bar Progress")]
		[System.ComponentModel.TypeConverter( typeof(EnumRectangleGradientModeConverter))]
		public string ProgBarLabelGradientMode { get; set; }


		/// <summary>
		/// Link color
		/// </summary>
		[System.ComponentModel.Description("Link color")]
		[System.ComponentModel.DisplayName("Color")]
		[PropertyOrder(0)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Link")]
		[System.ComponentModel.Editor("BRAVEBEX.Proteus.Configuration.Editors.ColorEditor", typeof(System.Drawing.Design.UITypeEditor))]
		public string LinkColor { get; set; }



		/// <summary>
		/// Link arrow height
		/// </summary>
		[System.ComponentModel.Description("The Arrow Hight for Links")]
		[System.ComponentModel.DisplayName("Arrow Height")]
		[PropertyOrder(1)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Link")]
		public string LinkArrowHeight { get; set; }

		/// <summary>
		/// Link arrow width
		/// </summary>
		[System.ComponentModel.Description("The Arrow Width for Links")]
		[System.ComponentModel.DisplayName("Arrow Width")]
		[PropertyOrder(2)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Link")]
		public string LinkArrowWidth { get; set; }



		/// <summary>
		/// Link line thickness
		/// </summary>
		[System.ComponentModel.Description("The Thickness of Links")]
		[System.ComponentModel.DisplayName("Line Thickness")]
		[PropertyOrder(3)]
		[System.Xml.Serialization.XmlAttribute]
		[System.ComponentModel.Category("Gantt Link")]
		public string LinkThickness { get; set; }




		#region "--------------- COLLECTIONS -----------"


		/// <summary>
		/// A list of AlertSettings
		/// </summary>
		[System.ComponentModel.Description("A list of AlertSetting objects")]
		[System.ComponentModel.Category("Alert Settings")]
		public AlertSettings AlertSettings { get; set;}

		/// <summary>
		/// List of CalculatedColumns - must use custom type descriptor to resolve the parents CalculatedColumns.
		/// </summary>
		[System.ComponentModel.Description("List of Calculated Column objects")]
		[System.ComponentModel.Category("Calculated Columns")]
		public CalculatedColumnList CalculatedColumns { get; set; }

		/// <summary>
		/// List of Gantt Mardkers
		/// </summary>
		[System.ComponentModel.Description("List of GanttMarker objects")]
		[System.ComponentModel.Category("Gantt Markers")]
		public System.Collections.Generic.List<GanttMarker> GanttMarkers { get; set; }

		/// <summary>
		/// A list of the PyP fields to calculate
		/// </summary>
		[System.ComponentModel.Description("List of Peridized Fields")]
		[System.ComponentModel.Category("Periodized Fields")]
		public System.Collections.Generic.List<PFP> PFPs { get; set; }

		/// <summary>
		/// A List of CompletionReports
		/// </summary>
		[System.ComponentModel.Description("List of all CompletionReport objects")]
		[System.ComponentModel.DisplayName("Completion Matrix")]
		[PropertyOrder(1)]
		[System.ComponentModel.Category("Completion Matrices")]
		public CompletionReportList CompletionReports { get; set; }

		/// <summary>
		/// List of GroupSummaryItems objects
		/// </summary>
		[System.ComponentModel.Description("List of GroupSummaryItem objects")]
		[System.ComponentModel.Category("Group Summary")]
		public GroupSummaryItemList GroupSummaryItems { get; set; }


		/// <summary>
		/// List of ShadowData table objects object
		/// </summary>
		[System.ComponentModel.Description("List of ShadowDataItem objects")]
		[System.ComponentModel.Category("Shadow Data")]
		public ShadowDataItems ShadowDataItems { get; set; }

		/// <summary>
		/// List of UnionData objects object
		/// </summary>
		[System.ComponentModel.Description("List of UnionDataItem objects")]
		[System.ComponentModel.Category("Union Data")]
		public System.Collections.Generic.List<UnionDataItem> UnionDataItems { get; set; }

		/// <summary>
		/// List of PrePeriodizedDataSource objects object
		/// </summary>
		[System.ComponentModel.Description("List of Pre-Periodized DataSources to superimpose in Histogram. Such a DataSource must return these columns: UniqueID, DateValue, Qty1, Qty2,..., QtyN")]
		[System.ComponentModel.Category("PrePeriodized Data")]
		public System.Collections.Generic.List<PrePeriodizedDataSource> PrePeriodicDataSources { get; set; }

		/// <summary>
		/// A list of LooupLists
		/// </summary>
		[System.ComponentModel.Description("List of LookupList objects")]
		[System.ComponentModel.Category("LookupLists")]
		[System.ComponentModel.TypeConverter(typeof(ListCountConverter))]
		public System.Collections.Generic.List<LookupList> LookupLists { get; set; }

		/// <summary>
		/// A list of SetColumnValue objects
		/// </summary>
		[System.ComponentModel.Description("List of SetColumnValue objects")]
		[System.ComponentModel.Category("Set Column Values")]
		[System.ComponentModel.TypeConverter(typeof(ListCountConverter))]
		public System.Collections.Generic.List<SetColumnValue> SetColumnValues { get; set; }

		/// <summary>
		/// A list of ExcelExport objects
		/// </summary>
		[System.ComponentModel.Description("List of ExcelExport objects")]
		[System.ComponentModel.Category("Excel Export Definitions")]
		public ExcelExports ExcelExportItems { get; set; }

		// A List of GridColumCategories
		[PropertyOrder(14)]
		[System.ComponentModel.Description("List of all GridColumCategory objects.  Allows grouping columns in useful groups to show/hide by users")]
		[System.ComponentModel.DisplayName("GridColumn Categories")]
		[System.ComponentModel.Category("Column Groups")]
		[System.ComponentModel.TypeConverter(typeof(ListCountConverter))]
		public System.Collections.Generic.List<GridColumnCategory> GridColumnCategories { get; set; }


		#endregion


		/// <summary>
		/// Gives the property grid and lists a readable name; a set with no caption shows "[Unnamed
		/// ProteusDataSet]".
		/// </summary>
		public override string ToString()
		{
			if (String.IsNullOrEmpty(Caption)) return "[Unnamed ProteusDataSet]"; else return Caption;
		}


		#region Implements IComparable
		/// <summary>
		/// Comparable - based on Index and Name
		/// </summary>
		public int CompareTo(object obj)
		{
			// Orders by Index ascending, then by Caption with String.Compare, which is
			// culture-sensitive and case-sensitive and puts a null caption before any other. For
			// example, Index 1 sorts before Index 2, and two sets with Index 3 captioned
			// "Activities" and "Tasks" sort in that order. obj must be a non-null ProteusDataSet:
			// null throws NullReferenceException and any other type throws InvalidCastException.
			int vObj = ((ProteusDataSet)obj).Index;
			if (vObj == this.Index)
			{
				string vComp = ((ProteusDataSet)obj).Caption;
				return System.String.Compare(this.Caption, vComp);
			}
			else
				if (vObj > this.Index) return -1; else return 1;
		} 
		#endregion

		#region "property changed interface"

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string pPropertyName)
		{
			OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(pPropertyName));
		}

		protected virtual void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Nothing is raised when no handler is attached.
			if (PropertyChanged != null) PropertyChanged(this, e);
		}
		#endregion


		/// <summary>
		/// Clean up the inheritFieldList removing fieldnames that are no longer present on parent recursively
		/// </summary>
		public void CleanupInheritFieldList()
		{
			// Walks up the parent chain before pruning this list, so names already dropped from
			// the parent's own list are gone before this level is checked against the parent. A
			// data set with no parent keeps no inherited fields, so its list is cleared. The chain
			// of parents must end; a data set that is its own ancestor would recurse until the
			// stack overflows. Each use of ParentDataSet repeats the lookup, and each lookup needs
			// DataSets to be set.
			if (ParentDataSet!=null)
			{
				ParentDataSet.CleanupInheritFieldList();  // if the parent have removed some inherit items we should first enforce that
				// get the available parent fields that can be inherited
				DataSetFields vFields=ParentDataSet.GetDataSetFields("",false);
				// Runs from the last index down so that RemoveAt only shifts entries already
				// checked. For example, with [A, B, C] and B gone from the parent: i=2 keeps C,
				// i=1 removes B, i=0 keeps A, leaving [A, C]. Each removal raises a ListChanged
				// event on the BindingList, so a bound grid is told once per removed name.
				for(int i=this.InheritFieldList.Count-1;i>=0;i--) {
					// Remove fields that are no longer present in parent
					if (!vFields.Any( v=>v.FieldName==this.InheritFieldList[i])) InheritFieldList.RemoveAt(i);
				}
			} else InheritFieldList.Clear();
		}
	}
}
