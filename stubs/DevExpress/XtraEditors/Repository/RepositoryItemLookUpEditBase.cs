// Stand-in for DevExpress RepositoryItemLookUpEditBase: only the members this code calls.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; } = "";
        public string ValueMember { get; set; } = "";
        public PopupFilterMode PopupFilterMode { get; set; }
        public BestFitMode BestFitMode { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool ShowFooter { get; set; } = true;
        public DefaultBoolean AllowNullInput { get; set; }
        // the rows of DataSource, each with its value and display text (ValueMember/DisplayMember)
        internal object[] Rows => RowsOf(DataSource);
        internal static object[] RowsOf(object dataSource) => dataSource == null ? new object[0] : ((IEnumerable)(dataSource is IListSource ls ? ls.GetList() : dataSource)).Cast<object>().ToArray();
        internal static object Field(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            var p = TypeDescriptor.GetProperties(row).Find(member, true);
            return p == null ? null : p.GetValue(row);
        }
        internal object GetDataSourceRowByKeyValue(object keyValue) => keyValue == null ? null : Rows.FirstOrDefault(r => Equals(Field(r, ValueMember)?.ToString(), keyValue?.ToString()));
        internal object GetDisplayValueByKeyValue(object keyValue) { var r = GetDataSourceRowByKeyValue(keyValue); return r == null ? null : Field(r, DisplayMember); }
        internal object GetKeyValueByDisplayText(string text) { var r = Rows.FirstOrDefault(x => Field(x, DisplayMember)?.ToString() == text); return r == null ? null : Field(r, ValueMember); }
        internal override string GetDisplayText(object editValue) => GetDisplayValueByKeyValue(editValue)?.ToString() ?? base.GetDisplayText(editValue);
    }
}
