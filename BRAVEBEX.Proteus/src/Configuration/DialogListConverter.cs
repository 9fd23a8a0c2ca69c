/*
 * Offers the names from the current repository's dialog list as the only allowed drop-down values
 * for a string property in the property grid.
 */
using System.ComponentModel;
namespace BRAVEBEX.Proteus.Configuration
{
	public class DialogListConverter : System.ComponentModel.StringConverter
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
			return new TypeConverter.StandardValuesCollection( Repository.Current.Dialogs.ToStringArray() );
		}
	}
}
