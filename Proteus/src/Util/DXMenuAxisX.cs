/*
 * Axis menu for an X axis, passing its caption, axis and image to DXMenuAxis.
 */
using DevExpress.XtraCharts;
using System.Drawing;

namespace Proteus.Util
{
	internal class DXMenuAxisX : DXMenuAxis
	{
		public DXMenuAxisX(AxisXBase axisX, Image image) : base("Axis X   ", axisX, image)
		{
		}
	}
}
