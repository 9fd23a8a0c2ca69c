/*
 * Variant of the main chart menu that drops its first item whenever the chart's diagram is an
 * XYDiagram.
 */
using DevExpress.XtraCharts;

namespace Proteus.Util
{
	internal class DXMenuGantt : DXMenuMain
	{
		public DXMenuGantt(DevExpress.XtraCharts.ChartControl chartControl) : base(chartControl)
		{
			if(this.chartControl.Diagram is XYDiagram)
				Items.RemoveAt(0);
		}
	}
}
