/*
 * Gives the property grid a drop-down of the current repository's connection IDs and accepts only
 * those values. When no repository is current, no list is offered.
 */
using System.ComponentModel;
namespace BRAVEBEX.Proteus.Configuration
{
	public class DataConnectionListConverter : System.ComponentModel.StringConverter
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
			if( Repository.Current != null )
				return new TypeConverter.StandardValuesCollection( Repository.Current.Connections.ToStringArray() );
			else
				return null;
		}
	}
}
