// Stand-in for DevExpress PivotFieldEventArgs: only the members this code calls.
using System;

namespace DevExpress.XtraPivotGrid
{
    public class PivotFieldEventArgs : EventArgs
    {
        public PivotFieldEventArgs(PivotGridField field) { Field = field; }
        public PivotGridField Field { get; }
    }
}
