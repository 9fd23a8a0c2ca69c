using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus
{
    /// <summary>
    /// Checked list of the column kinds (QSColumnDataType) a column chooser shows; all are checked
    /// at first. Columns that are no QSDataColumn count as SQL, as in PDSTable.GetColumns.
    /// </summary>
    public class ColumnDataTypeCheckedComboBoxEdit : CheckedComboBoxEdit
    {
        public static ColumnDataTypeCheckedComboBoxEdit CreateCheckedComboBoxEdit()
        {
            ColumnDataTypeCheckedComboBoxEdit lEdit = new ColumnDataTypeCheckedComboBoxEdit();
            foreach (QSColumnDataType lType in Enum.GetValues(typeof(QSColumnDataType)))
                if (lType != QSColumnDataType.Undefined) lEdit.Properties.Items.Add(new CheckedListBoxItem(lType.ToString()));
            lEdit.SetColumnDataTypeCheckedList("");
            return lEdit;
        }

        public string GetColumnDataTypeCheckedList() => string.Join(", ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value));

        /// <summary>An empty list checks every kind.</summary>
        public void SetColumnDataTypeCheckedList(string pCheckedList)
        {
            EditValue = string.IsNullOrEmpty(pCheckedList) ? string.Join(", ", Properties.Items.Select(i => i.Value)) : pCheckedList;
        }

        /// <summary>A column the table does not hold (e.g. an unbound one) is always shown.</summary>
        public bool IsChecked(DataColumn pDataColumn)
        {
            if (pDataColumn == null) return true;
            string lType = (pDataColumn is QSDataColumn ? ((QSDataColumn)pDataColumn).ColumnDataType : QSColumnDataType.SQL).ToString();
            return Properties.Items.Any(i => i.CheckState == CheckState.Checked && lType.Equals(i.Value));
        }
    }
}
