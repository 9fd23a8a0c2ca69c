// Stand-in for DevExpress SeriesBase: only the members this code calls.
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts
{
    /// <summary>What a series and the chart's series template share: binding members, view and label.</summary>
    public class SeriesBase : ChartElementNamed
    {
        SeriesViewBase view;
        string argumentDataMember = "";
        public SeriesBase() { ValueDataMembers = new ValueDataMemberCollection(this); View = new BarSeriesView(); }
        internal bool dirty;
        public string ArgumentDataMember { get => argumentDataMember; set { argumentDataMember = value; dirty = true; } }
        public ValueDataMemberCollection ValueDataMembers { get; }
        public ScaleType ArgumentScaleType { get; set; } = ScaleType.Auto;
        public ScaleType ValueScaleType { get; set; } = ScaleType.Numerical;
        public SeriesLabelBase Label { get; set; }
        public DefaultBoolean LabelsVisibility { get; set; } = DefaultBoolean.Default;
        public SeriesViewBase View
        {
            get => view;
            set
            {
                view = value;
                SeriesLabelBase label = value?.CreateLabel();
                if (label != null && (Label == null || !label.GetType().IsInstanceOfType(Label))) Label = label;
            }
        }
        /// <summary>A new view of the type; an XY series stays on its value axis.</summary>
        public void ChangeView(ViewType viewType)
        {
            SeriesViewBase old = View;
            View = SeriesViewFactory.CreateInstance(viewType);
            if (old is XYDiagramSeriesViewBase o && View is XYDiagramSeriesViewBase v) { v.AxisY = o.AxisY; v.AxisYName = o.AxisYName; }
        }
        public string CrosshairLabelPattern { get; set; } = "";
        public DefaultBoolean CrosshairLabelVisibility { get; set; } = DefaultBoolean.Default;
        public bool ShowInLegend { get; set; } = true;
        public bool SynchronizePointOptions { get; set; } = true;
        public DefaultBoolean ToolTipEnabled { get; set; } = DefaultBoolean.Default;
        public bool Visible { get; set; } = true;
    }
}
