// Stand-in for DevExpress EditValueChangedEventArgs: only the members this code calls.
using DevExpress.XtraEditors;

namespace DevExpress.XtraPivotGrid
{
    public class EditValueChangedEventArgs : PivotCellEventArgs
    {
        public EditValueChangedEventArgs(PivotGridControl pivot, int columnIndex, int rowIndex, BaseEdit editor) : base(pivot, columnIndex, rowIndex) { Editor = editor; }
        public BaseEdit Editor { get; }
    }
}
