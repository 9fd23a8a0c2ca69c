/*
 * Variant of the main chart menu that, for an XYDiagram, adds check items toggling the visibility
 * of the first secondary X and Y axes. Each item keeps the diagram from construction and sets its
 * checked and enabled state from the axis collection. When its check changes, it writes True or
 * False back to that first axis.
 */
using DevExpress.XtraCharts;

namespace Proteus.Util
{
	internal class DXMenuSecondaryAxes : DXMenuMain
	{
		public DXMenuSecondaryAxes(DevExpress.XtraCharts.ChartControl chartControl) : base(chartControl)
		{
			if(this.chartControl.Diagram is XYDiagram)
			{
				// Both inserts use index 3, so the X item, inserted second, lands at 3 and pushes
				// the Y item to 4.
				Items.Insert(3, new DXCheckItemMainSecondaryAxisY(chartControl));
				Items.Insert(3, new DXCheckItemMainSecondaryAxisX(chartControl));
			}
		}

		private class DXCheckItemMainSecondaryAxisX : DXCheckItemBase
		{
		    private XYDiagram diagram;

		    public DXCheckItemMainSecondaryAxisX(DevExpress.XtraCharts.ChartControl chartControl) : base(chartControl, "Secondary AxisX")
			{
			    // The cast holds because the outer constructor creates this item only when the
			    // diagram is an XYDiagram.
			    diagram = (XYDiagram)chartControl.Diagram;
			    if (diagram.SecondaryAxesX.Count > 0)
			    {
			        Checked = diagram.SecondaryAxesX[0].Visibility == DevExpress.Utils.DefaultBoolean.True;
			        Enabled = true;
			    }
			    else
			    {
			        Checked = false;
			        Enabled = false;
			    }
			}

			protected override void OnCheckedChanged()
			{
				base.OnCheckedChanged();
			    // With no secondary X axis, the change does nothing.
			    if (diagram.SecondaryAxesX.Count > 0)
			        diagram.SecondaryAxesX[0].Visibility = Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			}
		}

		private class DXCheckItemMainSecondaryAxisY : DXCheckItemBase
		{
		    private XYDiagram diagram;

		    public DXCheckItemMainSecondaryAxisY(DevExpress.XtraCharts.ChartControl chartControl) : base(chartControl, "Secondary AxisY1")
			{
			    diagram = (XYDiagram)chartControl.Diagram;
			    if (diagram.SecondaryAxesY.Count > 0)
			    {
			        Checked = diagram.SecondaryAxesY[0].Visibility == DevExpress.Utils.DefaultBoolean.True;
			        Enabled = true;
			    }
			    else
			    {
			        Checked = false;
			        Enabled = false;
			    }
			}

			protected override void OnCheckedChanged()
			{
				base.OnCheckedChanged();
			    if (diagram.SecondaryAxesY.Count > 0)
			        diagram.SecondaryAxesY[0].Visibility = Checked ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
			}
		}
	}
}
