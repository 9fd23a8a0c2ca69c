using System;
using System.Globalization;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using BRAVEBEX.Proteus.Util;

namespace Proteus.Util
{
    /// <summary>Grid helpers of the application; ExportToExcel and the others come from GridUtil.</summary>
    public class GridHelper : GridUtil
    {
        /// <summary>
        /// The value a pasted text stands for in a column: the item whose description it is in an image
        /// combo box, otherwise the text converted to the column's type. Empty text gives DBNull for
        /// non-text columns, and text that does not convert is returned as it is.
        /// </summary>
        public static object GetEditorValueFromText(GridColumn pGridColumn, string pText)
        {
            if (pGridColumn.ColumnEdit is RepositoryItemImageComboBox)
            {
                ImageComboBoxItem lItem = ((RepositoryItemImageComboBox)pGridColumn.ColumnEdit).Items.OfType<ImageComboBoxItem>().FirstOrDefault(i => i.Description == pText);
                if (lItem != null) return lItem.Value;
            }
            Type lType = Nullable.GetUnderlyingType(pGridColumn.ColumnType) ?? pGridColumn.ColumnType;
            if (lType == typeof(string) || lType == typeof(object)) return pText;
            if (string.IsNullOrEmpty(pText)) return DBNull.Value;
            try { return Convert.ChangeType(pText, lType, CultureInfo.CurrentCulture); }
            catch (Exception) { return pText; }
        }
    }
}
