using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using BRAVEBEX.QA;

namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// QSItemSelectorForm is an object for presenting a simple list of choices to a user. This can be used when the
    /// number of items is too many to fit on a context menu.
    /// </summary>
    public class QSItemSelector
    {
        /// <summary>
        /// Shows a chooser form and writes the editor value back only on OK; otherwise value is
        /// left unchanged.
        /// </summary>
        public static DialogResult EditValue(string pEditorType, Object[] pDataSource, string pCaption, Object pDefaultValue, ref Object value)
        {
            QSItemSelectorForm selector = new QSItemSelectorForm(pEditorType, pDataSource, pCaption, pDefaultValue);
            DialogResult res = selector.ShowDialog();
            if (res == DialogResult.OK)
                value = selector.EditorControl.EditValue;
            return res;
        }
    }
}
