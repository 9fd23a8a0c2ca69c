/*
 * Builds the chart's context submenus from DevExpress menu items. DXMenuBase holds the target
 * chart and supplies two builders. DXCheckItemChart is a check item that reports each state change
 * to a callback. AddChoices turns an enum-typed chart property into a group of check items where
 * only one is checked. Each menu reads the current chart, legend or axis settings in its
 * constructor to set the starting check states. The callbacks then write the user's choice
 * straight back to the object captured at construction.
 */
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraCharts;

namespace Proteus.Util
{
    /// <summary>
    /// A chart context submenu (no DevExpress class): keeps the chart its items act on.
    /// </summary>
    internal abstract class DXMenuBase : DXSubMenuItem
    {
        /// <summary>
        /// Chart the items act on. DXMenuAxis passes null here, so derived code cannot count on it
        /// being set.
        /// </summary>
        protected DevExpress.XtraCharts.ChartControl chartControl;

        protected DXMenuBase(DevExpress.XtraCharts.ChartControl chartControl, string caption, Image image) : base(caption)
        {
            this.chartControl = chartControl;
            Image = image;
        }

        /// <summary>A check item that hands its new state to pSet.</summary>
        protected class DXCheckItemChart : DXCheckItemBase
        {
            private Action<bool> gSet;

            /// <summary>
            /// Checked is set before gSet. If that assignment calls OnCheckedChanged, the null
            /// check in OnCheckedChanged skips the callback, so building the menu never writes the
            /// current value back to the chart.
            /// </summary>
            public DXCheckItemChart(DevExpress.XtraCharts.ChartControl chartControl, string caption, bool pChecked, Action<bool> pSet) : base(chartControl, caption)
            {
                Checked = pChecked;
                gSet = pSet;
            }

            protected override void OnCheckedChanged()
            {
                base.OnCheckedChanged();
                if (gSet != null) gSet(Checked);
            }
        }

        /// <summary>One check item per value of T, the current one checked; checking one applies it and unchecks the others.</summary>
        protected void AddChoices<T>(T pCurrent, Action<T> pSet)
        {
            // T must be an enum type, or Enum.GetValues throws ArgumentException. Items are added
            // in the order Enum.GetValues returns the values.
            foreach (T lValue in Enum.GetValues(typeof(T)))
            {
                // Each lambda captures its own lChoice, so every item applies its own value.
                T lChoice = lValue;
                Items.Add(new DXCheckItemChart(chartControl, lChoice.ToString(), Equals(lChoice, pCurrent), c =>
                {
                    // Unchecking an item applies nothing; only checking applies a value.
                    if (!c) return;
                    pSet(lChoice);
                    // Other items are told apart only by caption, that is, by enum name. Setting
                    // them to false runs their callbacks with c false, which return at the check
                    // above, so clearing does not recurse.
                    foreach (DXMenuItem lItem in Items)
                        if (lItem is DXMenuCheckItem && lItem.Caption != lChoice.ToString()) ((DXMenuCheckItem)lItem).Checked = false;
                }));
            }
        }

        protected static DefaultBoolean ToDefaultBoolean(bool pValue)
        {
            // Never returns DefaultBoolean.Default. The menus read Default as on, so the first
            // write turns it into an explicit True or False.
            return pValue ? DefaultBoolean.True : DefaultBoolean.False;
        }
    }

    /// <summary>
    /// The chart's main menu: rotation (XY diagrams), legend and crosshair; DXMenuGantt drops the
    /// rotation for XY diagrams and DXMenuSecondaryAxes inserts its switches after these three.
    /// </summary>
    internal class DXMenuMain : DXMenuBase
    {
        public DXMenuMain(DevExpress.XtraCharts.ChartControl chartControl) : base(chartControl, "Chart   ", null)
        {
            XYDiagram lDiagram = chartControl.Diagram as XYDiagram;
            // The item is disabled when the diagram is not an XYDiagram. That is the only case
            // where lDiagram is null and the callback would fail.
            Items.Add(new DXCheckItemChart(chartControl, "Rotated", lDiagram != null && lDiagram.Rotated, c => lDiagram.Rotated = c) { Enabled = lDiagram != null });
            // Visibility Default counts as shown, so the box starts checked unless the legend is
            // explicitly hidden.
            Items.Add(new DXCheckItemChart(chartControl, "Show Legend", chartControl.Legend.Visibility != DefaultBoolean.False, c => chartControl.Legend.Visibility = ToDefaultBoolean(c)));
            Items.Add(new DXCheckItemChart(chartControl, "Show Crosshair", chartControl.CrosshairEnabled != DefaultBoolean.False, c => chartControl.CrosshairEnabled = ToDefaultBoolean(c)));
        }
    }

    /// <summary>Switches of one axis: visibility, interlacing and grid lines.</summary>
    internal class DXMenuAxis : DXMenuBase
    {
        /// <summary>
        /// No chart is kept; every callback writes to the captured axis. The axis must be non-null,
        /// since its properties are read here.
        /// </summary>
        public DXMenuAxis(string caption, Axis2D axis, Image image) : base(null, caption, image)
        {
            Items.Add(new DXCheckItemChart(null, "Visible", axis.Visibility != DefaultBoolean.False, c => axis.Visibility = ToDefaultBoolean(c)));
            Items.Add(new DXCheckItemChart(null, "Interlaced", axis.Interlaced, c => axis.Interlaced = c));
            Items.Add(new DXCheckItemChart(null, "Grid Lines", axis.GridLines.Visible, c => axis.GridLines.Visible = c));
        }
    }

    internal class DXMenuLegendAlignmentHorizontal : DXMenuBase
    {
        public DXMenuLegendAlignmentHorizontal(DevExpress.XtraCharts.ChartControl chartControl, Image image) : base(chartControl, "Horizontal Alignment", image)
        {
            // T is inferred from the property's type, so each legend alignment value becomes one
            // item, with the current one checked.
            AddChoices(chartControl.Legend.AlignmentHorizontal, v => chartControl.Legend.AlignmentHorizontal = v);
        }
    }

    internal class DXMenuLegendAlignmentVertical : DXMenuBase
    {
        public DXMenuLegendAlignmentVertical(DevExpress.XtraCharts.ChartControl chartControl, Image image) : base(chartControl, "Vertical Alignment", image)
        {
            AddChoices(chartControl.Legend.AlignmentVertical, v => chartControl.Legend.AlignmentVertical = v);
        }
    }

    internal class DXMenuLegendDirection : DXMenuBase
    {
        public DXMenuLegendDirection(DevExpress.XtraCharts.ChartControl chartControl, Image image) : base(chartControl, "Direction", image)
        {
            AddChoices(chartControl.Legend.Direction, v => chartControl.Legend.Direction = v);
        }
    }
}
