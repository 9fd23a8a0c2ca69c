/*
 * Axis menu for a Y axis, passing its caption, axis and image to DXMenuAxis.
 */
using DevExpress.XtraCharts;
using System.Drawing;

namespace Proteus.Util
{
	internal class DXMenuAxisY : DXMenuAxis
	{
		public DXMenuAxisY(AxisYBase axisY, Image image) : base("Axis Y   ", axisY, image)
		{
		}
	}
}
