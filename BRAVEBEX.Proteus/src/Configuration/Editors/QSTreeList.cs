/*
 * Swaps the tree list's column customization form for a QSTreeListCustomizationForm built from
 * this control, its Handler and RegistryKeyPostFix, and passes the form's closing on to
 * subscribers.
 */
using DevExpress.XtraTreeList.Columns;
using System.Drawing;
using System.Windows.Forms;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public class QSTreeList : DevExpress.XtraTreeList.TreeList
    {
        /// <summary>
        /// Read only when the customization form is created, so set it before that happens.
        /// </summary>
        public string RegistryKeyPostFix
        {
            get;
            set;
        }

        public QSTreeListCustomizationForm QSTreeListCustomizationForm { get; private set; }

        public event FormClosedEventHandler QSTreeListCustomizationFormClosed;

        public override void ColumnsCustomization(Point location)
        {
            base.ColumnsCustomization(location);
        }

        protected override DevExpress.XtraTreeList.Columns.TreeListCustomizationForm CreateCustomizationForm()
        {
            QSTreeListCustomizationForm = new QSTreeListCustomizationForm(this, Handler , RegistryKeyPostFix);
            // Keeps a reference to the latest form so outside code can see it.
            QSTreeListCustomizationForm.FormClosed += QSTreeListCustomizationForm_FormClosed;
            return QSTreeListCustomizationForm;
        }

        private void QSTreeListCustomizationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Sends this tree list as the sender instead of the form, and does nothing if there
            // are no subscribers.
            QSTreeListCustomizationFormClosed?.Invoke(this, e);
        }

    }
}
