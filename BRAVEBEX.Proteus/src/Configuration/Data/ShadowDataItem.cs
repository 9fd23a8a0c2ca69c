/*
 * Holds one shadow-data configuration entry as a set of properties, each stored in a private
 * backing field. Every setter compares the new value with the stored one and raises
 * PropertyChanged only when they differ, so a subscriber sees one notification for each real
 * change. The attributes on each property control how the entry is written as XML and how it
 * appears in a property grid, where it is grouped by category and ordered by PropertyOrder. Clone
 * builds an independent copy with its own lists and a renamed EntityID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration.Data
{
  /// <summary>
  /// The PropertyOrder values on the members below are meant to be read through this converter, and
  /// they order properties within each Category.
  /// </summary>
  [TypeConverter(typeof(PropertySorter))]
	[Description("Allows Proteus to have user maintained columns, or read snapshot data for comparing current and last values.")]
  public class ShadowDataItem : ICloneable, INotifyPropertyChanged
	{
    /// <summary>
    /// The three lists start empty, so a new item never has a null list; later assignment or
    /// deserialization can still set them to null, which is why Clone checks each one for null.
    /// </summary>
    public ShadowDataItem()
    {
      FieldListSelect = new List<string>();
      FieldListUpdate = new List<string>();
      SnapshotLastFieldList = new List<string>();
    }

    /// <summary>
    /// Each string field starts as null. Its setter compares with string inequality, so assigning
    /// "Orders" to a field already holding "Orders" raises no event.
    /// </summary>
    string gEntityID;
    [Description("The ID used when referring to this ShadowData Item")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(0)]
    [DisplayName("EntityID")]
    public string EntityID
    {
      get { return gEntityID; }
      set { if (gEntityID != value) { gEntityID = value; OnPropertyChanged("EntityID"); } }
    }


    string gDataConnectionID;
    [Description("The ID of the DataConnection to use")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(1)]
    [DisplayName("DataConnectionID")]
    [TypeConverter(typeof(DataConnectionListConverter))]
    public string DataConnectionID
    {
      get { return gDataConnectionID; }
      set { if (gDataConnectionID != value) { gDataConnectionID = value; OnPropertyChanged("DataConnectionID"); } }
    }


    /// <summary>
    /// No code here reads this value to pick between running SQL and loading a snapshot; any such
    /// choice happens wherever the item is consumed.
    /// </summary>
    string gTableNameSelect;
    [Description("The name of the table containing shadow data that extends the number of columns (see parameter Shadow_FieldList) given by the SQL parameter, and allows the user to edit values in these columns, or add snapshot reference values for comparisons." +
                 "  If you theer configuration parameter 'Snapshot_ProviderTypeID' is defined, then the data from the given snapshot will be loaded instead.  In this case you can leave out the 'SELECT'-substring.  Otherwise the SQL statement given in this parameter will be run to load the shadow data fields desired.  Any shadow-columns in the results from query given by parameters 'SQL' or 'SQLType=Binary', will be added to the the new datatable prior to giving this data to ShadowData.")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(2)]
    [DisplayName("TableName Select")]
    public string TableNameSelect
    {
      get { return gTableNameSelect; }
      set { if (gTableNameSelect != value) { gTableNameSelect = value; OnPropertyChanged("TableNameSelect"); } }
    }

    string gSnapshotID;
    [Description("The SnapshotID to get snapshot data from.  If blank, the last snapshot is used.")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(3)]
    [DisplayName("SnapshotID Expression")]
    public string SnapshotID
    {
      get { return gSnapshotID; }
      set { if (gSnapshotID != value) { gSnapshotID = value; OnPropertyChanged("SnapshotID"); } }
    }


    /// <summary>
    /// Without XmlAttribute the list is written as a child element, and XmlArrayItem names each
    /// entry "Field", e.g.
    /// &lt;FieldListSelect&gt;&lt;Field&gt;Name&lt;/Field&gt;&lt;/FieldListSelect&gt;.
    /// </summary>
    List<string> gFieldListSelect;
    [Description("The list of fields to maintain (select, update, insert) in table given by config parameter 'Shadow_TableName'.  You do not need to specify tha name of the ID-column, since it is assumed that the shadow-table contains a field with same name")]
    [Category("Shadow Data")]
    [PropertyOrder(4)]
    [DisplayName("FieldList Select")]
    [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    [XmlArrayItem("Field")]
    [TypeConverter(typeof(ListCountConverter))]
    public List<string> FieldListSelect
    {
      get { return gFieldListSelect; }
      // For lists, != compares references: assigning a new list with the same contents still
      // raises the event, while calling Add on the existing list raises nothing.
      set { if (gFieldListSelect != value) { gFieldListSelect = value; OnPropertyChanged("FieldListSelect"); } }
    }

    string gSelectWhere;
    [Description("An (optional) filter to limit the number of rows to load from shadow table")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(5)]
    [DisplayName("SelectWhere")]
    public string SelectWhere
    {
      get { return gSelectWhere; }
      set { if (gSelectWhere != value) { gSelectWhere = value; OnPropertyChanged("SelectWhere"); } }
    }

    string gTableNameUpdate;
    [Description("The name of the table to be updated when shadow columns are updated (edited by user).  If omitted, the value given in config parameter 'Shadow_TableName' will be used.  See this parameter for more info.")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(5)]
    [DisplayName("TableName Update")]
    public string TableNameUpdate
    {
      get { return gTableNameUpdate; }
      set { if (gTableNameUpdate != value) { gTableNameUpdate = value; OnPropertyChanged("TableNameUpdate"); } }
    }

    /// <summary>
    /// Per its description, entries may use the FieldName=Value form; nothing in this class parses
    /// or checks that syntax, so each entry is stored as the raw string.
    /// </summary>
    List<string> gFieldListUpdate;
    [Description("The list of fields to update in table given by config parameter 'Shadow_TableNameUpdate' (or if omitted 'Shadow_TableName'). Support for assigning values using 'FieldName=Value'-syntax. You do not need to specify the name of the ID-column, since it is assumed that the shadow-table contains a field with same name.")]
    [Category("Shadow Data")]
    [PropertyOrder(6)]
    [DisplayName("FieldList Update")]
    [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
    [XmlArrayItem("Field")]
    [TypeConverter(typeof(ListCountConverter))]
    public List<string> FieldListUpdate
    {
      get { return gFieldListUpdate; }
      set { if (gFieldListUpdate != value) { gFieldListUpdate = value; OnPropertyChanged("FieldListUpdate"); } }
    }


    string gExecuteSQL;
    [Description("The SQL to run on shadow data BEFORE loading it.")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(7)]
    [DisplayName("ExecuteSQL")]
    public string ExecuteSQL
    {
      get { return gExecuteSQL; }
      set { if (gExecuteSQL != value) { gExecuteSQL = value; OnPropertyChanged("ExecuteSQL"); } }
    }


    /// <summary>
    /// Defaults to false until it is set or deserialized.
    /// </summary>
    bool gKeepInSync;
    [Description("If true, all records that exist in the datatable but do NOT exist in shadow table, will be inserted there to ensure a one-to-one relationship between the regular data and shadow data.  If this is set to false, only the edited records are created in shadow")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(8)]
    [DisplayName("KeepInSync")]
    public bool KeepInSync
    {
      get { return gKeepInSync; }
      set { if (gKeepInSync != value) { gKeepInSync = value; OnPropertyChanged("KeepInSync"); } }
    }


    /// <summary>
    /// Defaults to the zero value of ShadowType until it is set or deserialized.
    /// </summary>
    ShadowType gType;
    [Description("Snapshot or UserEdit")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(10)]
    [DisplayName("Type")]
    public ShadowType Type
    {
      get { return gType; }
      set { if (gType != value) { gType = value; OnPropertyChanged("Type"); } }
    }

    string gRolesThatCanUpdate;
    [Description("List of roles that can update shadow data")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(11)]
    [DisplayName("Roles that can update data")]
    public string RolesThatCanUpdate
    {
      get { return gRolesThatCanUpdate; }
      set { if (gRolesThatCanUpdate != value) { gRolesThatCanUpdate = value; OnPropertyChanged("RolesThatCanUpdate"); } }
    }

    string gFieldNamePrefix;
    [Description("The prefix used to create the new fieldname.  For Snapshot this will be 'Last_' is omitted.")]
    [XmlAttribute]
    [Category("Shadow Data")]
    [PropertyOrder(12)]
    [TypeConverter(typeof(DataSourceListConverter))]
    public string FieldNamePrefix
    {
      get { return gFieldNamePrefix; }
      set { if (gFieldNamePrefix != value) { gFieldNamePrefix = value; OnPropertyChanged("FieldNamePrefix"); } }
    }

    /// <summary>
    /// Per its description, each entry may take the form FieldName|FormatIfGreater|Format. The
    /// entries are stored as raw strings, and this class does not split them.
    /// </summary>
    List<string> gSnapshotLastFieldList;
    [Description("Only relevant when Type=Snapshot. Four internal fields will be generated: Last_Fld, Delta_Fld, _ToolTip_Fld and _CellFormat_Fld. Color and formatting info may be supplied to each field by using this format: FieldName|FormatIfGreater|Format")]
    [Category("Snapshot Related")]
    [PropertyOrder(2)]
    [DisplayName("Snapshot LastFieldList")]
    [XmlArrayItem("Field")]
    public List<string> SnapshotLastFieldList
    {
      get { return gSnapshotLastFieldList; }
      set { if (gSnapshotLastFieldList != value) { gSnapshotLastFieldList = value; OnPropertyChanged("SnapshotLastFieldList"); } }
    }


    /// <summary>
    /// Picks the first usable identifier for display: EntityID if it is non-empty, otherwise the
    /// connection ID. For example, with EntityID null and DataConnectionID "Main" it returns
    /// "DC:Main". If both are null or empty it returns a fixed placeholder.
    /// </summary>
    public override string ToString()
    {
      if (!string.IsNullOrEmpty(EntityID))
        return EntityID;
      else if (!string.IsNullOrEmpty(DataConnectionID))
        return "DC:" + DataConnectionID;
      else
        return "Missing EnityID";
    }

    /// <summary>
    /// Copies every configurable property. The setters on the new object do raise PropertyChanged,
    /// but nothing has subscribed yet, so no handler runs, and the original's subscribers are not
    /// carried over.
    /// </summary>
    public object Clone()
    {
      ShadowDataItem tmp = new ShadowDataItem();
      tmp.DataConnectionID = this.DataConnectionID;
      tmp.ExecuteSQL = this.ExecuteSQL;
      // Each list is copied into a new list so that edits to the clone's fields do not change the
      // original. A null list stays null instead of keeping the empty list the constructor
      // created. The strings inside are shared, which is harmless because strings are immutable.
      tmp.FieldListSelect = this.FieldListSelect == null ? null : new List<string>(this.FieldListSelect);
      tmp.FieldListUpdate = this.FieldListUpdate == null ? null : new List<string>(this.FieldListUpdate);
      tmp.FieldNamePrefix = this.FieldNamePrefix;
      tmp.KeepInSync = this.KeepInSync;
      tmp.SelectWhere = this.SelectWhere;
      tmp.SnapshotID = this.SnapshotID;
      tmp.SnapshotLastFieldList = this.SnapshotLastFieldList == null ? null : new List<string>(this.SnapshotLastFieldList);
      tmp.TableNameSelect = this.TableNameSelect;
      tmp.TableNameUpdate = this.TableNameUpdate;
      tmp.RolesThatCanUpdate = this.RolesThatCanUpdate;
      tmp.Type = this.Type;
      // The prefix keeps the copy apart from its source in a list of items: "Orders" becomes "Copy
      // of Orders". A null EntityID gives just "Copy of ", because concatenating null adds
      // nothing.
      tmp.EntityID = "Copy of " + this.EntityID;
      return tmp;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Every setter calls this with a literal equal to its own property name, so handlers can
    /// switch on PropertyName. A typo in that literal would report a name that does not exist.
    /// </summary>
    protected void OnPropertyChanged(string pPropertyName)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(pPropertyName));
    }

    /// <summary>
    /// Protected, so a derived class can raise the event with arguments it builds itself.
    /// </summary>
    protected void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      // The null check is needed because the event is null when nobody has subscribed, and
      // invoking a null delegate would throw NullReferenceException.
      if (PropertyChanged != null)
        PropertyChanged(this, e);
    }
  }
}
