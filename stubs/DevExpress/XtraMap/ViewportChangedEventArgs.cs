// Stand-in for DevExpress ViewportChangedEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraMap
{
    public class ViewportChangedEventArgs : EventArgs
    {
        public ViewportChangedEventArgs(double zoomLevel) { ZoomLevel = zoomLevel; }
        public double ZoomLevel { get; }
    }
}
