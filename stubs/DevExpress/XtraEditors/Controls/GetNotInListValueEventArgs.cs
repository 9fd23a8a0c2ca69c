// Stand-in for DevExpress GetNotInListValueEventArgs: only the members this code calls.
using System;
namespace DevExpress.XtraEditors.Controls
{
    public class GetNotInListValueEventArgs : EventArgs
    {
    }
}
