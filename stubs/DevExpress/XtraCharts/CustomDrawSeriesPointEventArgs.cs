// Stand-in for DevExpress CustomDrawSeriesPointEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraCharts
{
    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        public CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point, DrawOptions drawOptions) { Series = series; SeriesPoint = point; SeriesDrawOptions = drawOptions; }
        public Series Series { get; }
        public SeriesPoint SeriesPoint { get; }
        public DrawOptions SeriesDrawOptions { get; }
        /// <summary>
        /// Starts empty, while DevExpress gives the point's label text.
        /// </summary>
        public string LabelText { get; set; } = "";
        public string SecondLabelText { get; set; } = "";
    }
}
