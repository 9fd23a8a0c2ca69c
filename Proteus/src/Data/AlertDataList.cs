/*
 * A BindingList of alerts, so adding or removing entries raises list-change notifications.
 */
using System.ComponentModel;

namespace Proteus.Data
{
	public class AlertDataList : BindingList<AlertData>
	{
		public AlertDataList()
		{
		}
	}
}
