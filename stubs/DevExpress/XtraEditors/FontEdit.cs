// Stand-in for DevExpress FontEdit: only the members this code calls.
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class FontEdit : ComboBoxEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemFontEdit();
        public new RepositoryItemFontEdit Properties => (RepositoryItemFontEdit)base.Properties;
    }
}
