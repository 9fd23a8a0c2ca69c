/*
 * Links a grid column to a data source for use as a dropdown editor. DataSourceID names the
 * source, BindToColumn names the field it binds to, and ColumnWidths carries the column widths.
 * All three serialize as XML attributes, and ToString shows DataSourceID.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.Xml;
using System.Drawing.Design;
using BRAVEBEX.Windows;
using DevExpress.XtraEditors.Repository;
using BRAVEBEX.Evaluator;



namespace BRAVEBEX.Proteus.Configuration.Data
{
    ///<Summary>
    ///Ties a datasource to a column in a grid, used as a dropdown editor for column values
    ///</Summary>
    [TypeConverter(typeof(PropertySorter))]
    [Description("Ties a datasource to a column in a grid, used as a dropdown editor for column values")]
    public class LookupList
    {
        [Description("The ID of the data source to use")]
        [XmlAttribute()]
        [PropertyOrder(0)]
        [TypeConverter(typeof(DataSourceListConverter))]
        public string DataSourceID { get; set; }

        [Description("The name of the field to bind the DataSource to")]
        [XmlAttribute()]
        [PropertyOrder(1)]
        [TypeConverter(typeof(TypeConverters.DataSourceAllFieldsListConverter))]
        public string BindToColumn { get; set; }

        /// <summary>
        /// All widths go into one string, for example '80;120;60' for three columns; this class
        /// neither parses nor validates it.
        /// </summary>
        [Description("List of widths (integer) for columns, separated by ';'")]
        [XmlAttribute()]
        [PropertyOrder(2)]
		public string ColumnWidths { get; set; }

		/// <summary>
		/// Returns DataSourceID, null when none is set.
		/// </summary>
		public override string ToString()
		{
			return DataSourceID;
		}
		
    }
}
