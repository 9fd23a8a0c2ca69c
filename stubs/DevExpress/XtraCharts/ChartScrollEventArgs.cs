// Stand-in for DevExpress ChartScrollEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraCharts
{
    public class ChartScrollEventArgs : EventArgs
    {
        public ChartScrollEventArgs(RangeInfo oldXRange, RangeInfo newXRange) { OldXRange = oldXRange; NewXRange = newXRange; }
        public RangeInfo OldXRange { get; }
        public RangeInfo NewXRange { get; }
    }
}
