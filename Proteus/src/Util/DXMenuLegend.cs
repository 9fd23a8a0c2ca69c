/*
 * Legend submenu built on DXMenuBase with the given legend image. It holds three child menus for
 * horizontal alignment, vertical alignment and direction, added in that order.
 */
using System.Drawing;

namespace Proteus.Util
{
	internal class DXMenuLegend : DXMenuBase
	{
		public DXMenuLegend(DevExpress.XtraCharts.ChartControl chartControl, Image legendImage, Image alignmentHorizontalImage, Image alignmentVerticalImage, Image directionImage) : base(chartControl, "Legend   ", legendImage)
		{
		    Items.Add(new DXMenuLegendAlignmentHorizontal(this.chartControl, alignmentHorizontalImage));
		    Items.Add(new DXMenuLegendAlignmentVertical(this.chartControl, alignmentVerticalImage));
		    Items.Add(new DXMenuLegendDirection(this.chartControl, directionImage));
		}
	}
}
