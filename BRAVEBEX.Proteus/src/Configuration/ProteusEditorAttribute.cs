using System;

namespace BRAVEBEX.Proteus.Configuration
{
	/// <summary>
	/// Marks a property with the form type used to edit it.
	/// </summary>
	public class ProteusEditorAttribute : Attribute
	{
		public ProteusEditorAttribute( Type pFormType )
		{
			this.FormType = pFormType;
		}
		
		public Type FormType{get;set;}

	}
}
