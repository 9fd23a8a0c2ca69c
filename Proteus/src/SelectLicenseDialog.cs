/*
 * Shows a modal list of product names and records the one the user confirms. The caller fills
 * AvailableProducts before showing the form. OK, Enter and a double-click all run one handler,
 * which stores the selection in the static SelectedProduct and closes the form with an OK result.
 * Cancel or Escape closes it and leaves SelectedProduct as it was.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Proteus
{
    /// <summary>
    /// Lets the user choose which of several licensed products to run. The choice is kept in the
    /// static SelectedProduct for the rest of the process.
    /// </summary>
    public class SelectLicenseDialog : XtraForm
    {
        private readonly ListBox cProducts = new ListBox();
        private readonly Button cOK = new Button();
        private readonly Button cCancel = new Button();

        public SelectLicenseDialog()
        {
            Text = "Select Product";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(300, 220);
            cProducts.SetBounds(10, 10, 280, 165);
            cProducts.DoubleClick += cOK_Click;
            cOK.Text = "OK";
            cOK.SetBounds(134, 185, 75, 25);
            cOK.Click += cOK_Click;
            cCancel.Text = "Cancel";
            cCancel.DialogResult = DialogResult.Cancel;
            cCancel.SetBounds(215, 185, 75, 25);
            Controls.AddRange(new Control[] { cProducts, cOK, cCancel });
            AcceptButton = cOK;
            CancelButton = cCancel;
        }

        /// <summary>
        /// Shared by every instance and null until a product is confirmed; a later cancelled dialog
        /// keeps the earlier choice.
        /// </summary>
        public static string SelectedProduct { get; private set; }

        public string[] AvailableProducts
        {
            get
            {
                string[] wProducts = new string[cProducts.Items.Count];
                cProducts.Items.CopyTo(wProducts, 0);
                return wProducts;
            }
            set
            {
                cProducts.Items.Clear();
                cProducts.Items.AddRange(value);
                // Preselecting the first entry lets OK succeed without a click; an empty list
                // leaves nothing selected, and then OK does nothing.
                if (value.Length > 0) cProducts.SelectedIndex = 0;
            }
        }

        private void cOK_Click(object sender, EventArgs e)
        {
            if (cProducts.SelectedItem == null) return;
            SelectedProduct = (string)cProducts.SelectedItem;
            // Setting DialogResult is what closes the modal form, since the OK button has no
            // DialogResult of its own.
            DialogResult = DialogResult.OK;
        }
    }
}
