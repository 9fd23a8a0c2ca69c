/*
 * Offers the current repository's data source IDs as the only allowed choices in a drop-down for a
 * string property in the property grid.
 */
using System.ComponentModel;
namespace BRAVEBEX.Proteus.Configuration
{
	public class DataSourceListConverter : System.ComponentModel.StringConverter
	{
		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			return true;
		}

		public override bool GetStandardValuesExclusive( ITypeDescriptorContext context )
		{
			return true;
		}
		
		public override TypeConverter.StandardValuesCollection GetStandardValues( ITypeDescriptorContext context )
		{
			return new TypeConverter.StandardValuesCollection( Repository.Current.DataSources.ToStringArray() );
		}
	}
}
