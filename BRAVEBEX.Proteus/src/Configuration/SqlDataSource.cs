/*
 * A data source defined by SQL text. It loads rows through the SQL connection of its assigned data
 * connection and holds settings for new-row field values, updatable fields and a base table for
 * updates. The SQL is written as a CDATA section in XML, and its line breaks are rewritten on
 * reading. Before it runs, the SQL passes through the current repository's field replacement if a
 * repository is loaded. Clone builds separate copies of the new-row values and the updatable field
 * list.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Proteus.Configuration
{
	[System.Xml.Serialization.XmlRoot( "DataSource" ) ]
	[TypeConverter( typeof( PropertySorter ) )]
	public class SqlDataSource : DataSourceBase, ICloneable, INotifyPropertyChanged
    {
        public SqlDataSource()
        {
        }

        /// <summary>
        /// This is null when the assigned connection is not a SqlDataConnectionBase; then Fill does
        /// nothing and LoadData returns null.
        /// </summary>
        protected SqlDataConnectionBase SqlDataConnection
        {
            get { return this.DataConnection as SqlDataConnectionBase; }
        }

        #region Serialized properties
        [Description("A list of items controlling how fields in new row gets their values")]
        [TypeConverter(typeof(ListCountConverter))]
        public List<NewRowFieldValue> NewRowFieldValues
        {
            get { return gNewRowFieldValues; }
            set { gNewRowFieldValues = value; }
        }
        #endregion

        #region new properties
        [Description("The SQL used when loading data")]
        [PropertyOrder(2)]
        [Category("General")]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.SqlEditor", typeof(System.Drawing.Design.UITypeEditor))]
        [XmlIgnore]
        public string Sql { get; set; }

        /// <summary>
        /// Sql itself is marked XmlIgnore; this property carries its text into the XML as CDATA.
        /// </summary>
        [Browsable(false)]
        public System.Xml.XmlCDataSection SqlSerialized
        {
            get
            {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                return doc.CreateCDataSection(Sql);
            }
            set
            {
                // The pattern captures the character before an LF and puts a CR between them. So
                // "a\nb\r\nc" becomes "a\r\nb\r\nc", and the existing CRLF is left as it is.
                Sql = Regex.Replace(value.Data, "(^|[^\\r])\\n", "$1\r\n");
            }
        }

        [Description("Persisted data is locked?.  Set to false to update (when saving SQL)")]
        [XmlElement]
        [PropertyOrder(7)]
        [Category("Persisted Data")]
        public bool Locked { get; set; }

        [Description("A list of fields that can be committed back to base table (given in parameter below)")]
        [PropertyOrder(1)]
        [Category("Update Settings")]
        [TypeConverter( typeof( ListCountConverter ) )]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [XmlArrayItem("Field")]
        public List<string> UpdatableFields { get; set; }

        [Description("The name of the base table to update data for.")]
        [XmlAttribute]
        [PropertyOrder(2)]
        [Category("Update Settings")]
        public string UpdateBaseTable { get; set; }
        #endregion

        #region Implementation of fields
        /// <summary>
        /// Starts as an empty list, so NewRowFieldValues is non-null unless a caller sets null.
        /// </summary>
        List<NewRowFieldValue> gNewRowFieldValues = new List<NewRowFieldValue>();
        #endregion

        public override object Clone()
        {
            SqlDataSource vResult = new SqlDataSource();
            vResult.AccessibilityContext = AccessibilityContext;
            vResult.DataConnectionID = DataConnectionID;
            // The copy gets "Copy of " before its ID, as the other clones here do.
            vResult.EntityID = "Copy of " + this.EntityID;
            vResult.Fields = Fields;
            vResult.Locked = Locked;
            // New-row values are rebuilt entry by entry, so editing the clone's list or its
            // entries leaves the original unchanged.
            List<NewRowFieldValue> vNewRowFieldValues = new List<NewRowFieldValue>();
            foreach (NewRowFieldValue vItem in NewRowFieldValues)
            {
                NewRowFieldValue vClone = new NewRowFieldValue();
                vClone.FieldName = vItem.FieldName;
                vClone.ValueExpression = vItem.ValueExpression;
                vNewRowFieldValues.Add(vClone);
            }
            vResult.NewRowFieldValues = vNewRowFieldValues;
            vResult.NoOfRowsToPersist = NoOfRowsToPersist;
            vResult.PersistedData = PersistedData;
            vResult.Sql = Sql;
            List<string> vDsArray = new List<string>();
            // A null UpdatableFields on the original becomes an empty list on the clone.
            if (UpdatableFields != null)
            {
                foreach (string vItem in UpdatableFields)
                {
                    vDsArray.Add(vItem);
                }
            }
            vResult.UpdatableFields = vDsArray;
            vResult.UpdateBaseTable = UpdateBaseTable;
            vResult.UsePersistedDataExpression = UsePersistedDataExpression;
            return vResult;
        }

        public override void Fill(System.Data.DataTable pTable)
        {
            if (SqlDataConnection != null)
                SqlDataConnection.Fill(pTable, GetSelectSql());
        }

        public string GetSelectSql()
        {
            // The repository replaces field references only when one is current; otherwise the SQL
            // runs as written.
            if (Repository.Current != null)
                return Repository.Current.ReplaceFields(Sql);
            return Sql;
        }

        protected override System.Data.DataTable LoadData(int pTopN, int pTimeOut)
        {
            if (SqlDataConnection != null)
            {
                // Passes the row limit and timeout to the connection along with the expanded SQL.
                return SqlDataConnection.GetDataTable(GetSelectSql(), pTopN, pTimeOut);
            }
            return null;
        }
    }

	#region NewRowFieldValue
    /// <summary>
    /// Pairs a field name with an expression text; both start as empty strings.
    /// </summary>
    [TypeConverter(typeof(PropertySorter)), Description("Defines how one field value of a newly added row will get its value (from a QAF ValueExpression).")]
    public class NewRowFieldValue : IComparable
    {
        string gFieldName = "";
        public string FieldName
        {
            get { return gFieldName; }
            set { gFieldName = value; }
        }
        string gValueExpression = "";
        public string ValueExpression
        {
            get { return gValueExpression; }
            set { gValueExpression = value; }
        }

        public int CompareTo(object pOther)
        {
            Boolean vIsLesser = false;
            // Any object that is not a NewRowFieldValue raises an exception naming its type.
            if (!(pOther is NewRowFieldValue)) throw new Exception("Can not compare to " + pOther.GetType());
            vIsLesser = true;
            if (vIsLesser)
                return 1;
            else
                return -1;
        }
    }
	#endregion


}
