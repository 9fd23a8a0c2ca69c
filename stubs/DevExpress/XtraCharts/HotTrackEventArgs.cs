// Stand-in for DevExpress HotTrackEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraCharts
{
    public class HotTrackEventArgs : EventArgs
    {
        public HotTrackEventArgs(object obj, object additionalObject, ChartHitInfo hitInfo) { Object = obj; AdditionalObject = additionalObject; HitInfo = hitInfo; }
        public object Object { get; }
        public object AdditionalObject { get; }
        public ChartHitInfo HitInfo { get; }
        public bool Cancel { get; set; }
    }
}
