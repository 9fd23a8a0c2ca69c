// Stand-in for DevExpress RepositoryItemSpinEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        internal override BaseEdit CreateEditor() => new SpinEdit();
        internal override ButtonPredefines? DefaultButton => ButtonPredefines.SpinUp;
        public decimal Increment { get; set; } = 1;
        public bool IsFloatValue { get; set; } = true;
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
    }
}
