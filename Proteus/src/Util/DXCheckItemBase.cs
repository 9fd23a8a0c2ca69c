/*
 * Abstract base for chart context-menu check items, holding the chart control that subclasses read
 * and change.
 */
using DevExpress.Utils.Menu;

namespace Proteus.Util
{
	internal abstract class DXCheckItemBase : DXMenuCheckItem
	{
		protected DevExpress.XtraCharts.ChartControl chartControl;

		public DXCheckItemBase(DevExpress.XtraCharts.ChartControl chartControl, string caption) : base(caption)
		{
			this.chartControl = chartControl;
		}
	}
}
