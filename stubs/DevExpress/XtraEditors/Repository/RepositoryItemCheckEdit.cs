// Stand-in for DevExpress RepositoryItemCheckEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        internal override BaseEdit CreateEditor() => new CheckEdit();
        public bool AllowGrayed { get; set; }
        public CheckStyles CheckStyle { get; set; }
        public string Caption { get; set; } = "";
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
    }
}
