/*
 * Lets the list of action button data be looked up by the button's entity ID.
 */
using System.Collections.Generic;
using System.Linq;

namespace Proteus.Actions
{
	public class ActionButtonDataList : List<ActionButtonData>
	{
		public ActionButtonDataList()
		{
		}

		public ActionButtonData this[string pEntityID]
		{
			get
			{
				return this.FirstOrDefault(v => v.ActionButton.EntityID == pEntityID);
			}
		}
	}
}
