// Stand-in for DevExpress RangeControlRangeEventArgs: only the members this code calls.
using System;
namespace DevExpress.XtraEditors
{
    public class RangeControlRangeEventArgs : EventArgs
    {
        public RangeControlRange Range { get; set; }
    }
}
