/*
 * Fills property-grid drop-down lists with field names. The base converter asks the edited data
 * set, or the data source named by a LookupList's DataSourceID, for its fields that match
 * FieldDataTypePattern. Each subclass only sets that pattern in its constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using BRAVEBEX.Proteus.Configuration;
using BRAVEBEX.Proteus.Configuration.Data;

namespace BRAVEBEX.Proteus.TypeConverters
{
	/// <summary>
	/// Property-grid picker of the fields of the edited data set (or of the data source named by the edited item's DataSourceID),
	/// limited to the data types that match FieldDataTypePattern.
	/// </summary>
	public class DataSourceAllFieldsListConverter : StringConverter
	{
		protected string FieldDataTypePattern = "";

		/// <summary>
		/// Always true, so the grid shows a drop-down. GetStandardValuesExclusive is not
		/// overridden, so typed values are still accepted.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			DataSetFields vFields = null;
			if (context.Instance is ProteusDataSet)
				vFields = ((ProteusDataSet)context.Instance).GetDataSetFields(FieldDataTypePattern, true);
			else if (context.Instance is LookupList && Repository.Current != null)
			{
				// This branch needs a current repository to find the data source by DataSourceID.
				DataSourceBase vDataSource = Repository.Current.DataSources.Find(((LookupList)context.Instance).DataSourceID);
				if (vDataSource != null) vFields = vDataSource.GetDataSetFields(FieldDataTypePattern, true);
			}
			// An empty list is returned when the instance is of neither kind, there is no
			// repository, or no data source is found. The picker then offers nothing instead of
			// failing.
			return new StandardValuesCollection(vFields == null ? new List<string>() : vFields.GetFieldNames());
		}
	}

	public class DataSourceFieldDateListConverter : DataSourceAllFieldsListConverter
	{
		public DataSourceFieldDateListConverter() { FieldDataTypePattern = "DateTime"; }
	}

	public class DataSourceFieldNumericListConverter : DataSourceAllFieldsListConverter
	{
		/// <summary>
		/// Several type names are joined by |. How they are matched is left to GetDataSetFields.
		/// </summary>
		public DataSourceFieldNumericListConverter() { FieldDataTypePattern = "Decimal|Int|Double|Single"; }
	}

	public class DataSourceFieldTextListConverter : DataSourceAllFieldsListConverter
	{
		public DataSourceFieldTextListConverter() { FieldDataTypePattern = "String"; }
	}
}
