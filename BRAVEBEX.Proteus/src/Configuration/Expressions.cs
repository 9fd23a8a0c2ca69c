/*
 * Defines a named expression that is serialized to XML, and a list of such expressions searched by
 * ID, so configuration can look up an expression and replace its text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace BRAVEBEX.Proteus.Configuration
{
	public class Expression : System.ICloneable
	{

        #region Serialized Properties
		[Description("The name of the Global Value to use when referenceing it"), XmlAttribute]
        public string EntityID { get; set; }
		
		[Description("The expression used to calculate its value"), XmlAttribute]
        [Editor("BRAVEBEX.Proteus.Configuration.Editors.TextEditor", typeof(System.Drawing.Design.UITypeEditor))]
        public string ValueExpression { get; set; }

		[Description("Allows comments for documenting thoughts or background for this expression. Used for internal (developer) documentation"), XmlAttribute]
        public string Comments { get; set; }
        #endregion

        public override string ToString()
		{
            return EntityID;
		}

		#region ICloneable Members

		public object Clone()
		{
			Expression vClone = new Expression();
			// Only the ID and the expression text are carried over, and the ID gets a prefix, so
			// "Total" becomes "Copy of Total".
			vClone.EntityID = "Copy of " + EntityID;
			vClone.ValueExpression = ValueExpression;
			return vClone;
		}


		#endregion
	}

	public class Expressions : List<Expression>
	{
		public Expression this[string pID]
		{ 
			get { 
				// A linear scan with case-sensitive equality returns the first entry with that ID,
				// or null when none matches.
				foreach( Expression vExpression in this )
					if( vExpression.EntityID == pID ) 
						return vExpression;
				return null;
			}
		}

		public void SetValueExpression( string pEntityID, string pValueExpression )
		{
			// Goes through the string indexer, so the first expression with exactly this ID is
			// updated.
			this[ pEntityID ].ValueExpression = pValueExpression;
			// get from list by entityid and set valueexpression
		}
	}
}
