/*
 * Shows a fixed-size dialog whose single editor is either a plain sorted combo box or a checked
 * combo box, filled with the supplied items. The caller reads the chosen value or values through
 * EditorControl after the dialog closes with OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BRAVEBEX.Proteus.Util {
    /// <summary>
    /// Dialog box to select one item, or multiple items, from a fixed list
    /// </summary>
    public partial class QSItemSelectorForm : DevExpress.XtraEditors.XtraForm {

        //---------------------------------------------------------------------
        private string gEditorType = "Combo";
        private BaseEdit gEditor = null;
        //---------------------------------------------------------------------
        public QSItemSelectorForm(string pEditorType, object[] pDataSource,
            string pCaption, object pDefaultValue) {
            InitializeComponent();
            // A null or empty editor type keeps the default "Combo".
            if (!string.IsNullOrEmpty(pEditorType)) gEditorType = pEditorType;
            // The comparison ignores case through ToUpper, so "combo" also selects the
            // single-choice editor. Any other text, such as "Checked", selects the checked combo
            // box.
            if (gEditorType.ToUpper() == "COMBO") {
                cComboBoxEdit.Properties.Items.AddRange(pDataSource);
                cComboBoxEdit.Visible = true;
                gEditor = cComboBoxEdit;
            }else {
                cCheckedComboEdit.Visible = true;
                cCheckedComboEdit.Properties.Items.AddRange(pDataSource);
                gEditor = cCheckedComboEdit;
            }
            this.Text = pCaption;
            // A null default leaves the editor with whatever value InitializeComponent gave it.
            if(pDefaultValue!=null) gEditor.EditValue = pDefaultValue;
        }

        //---------------------------------------------------------------------
        public BaseEdit EditorControl { get { return gEditor; } }

    }
}
//eof
