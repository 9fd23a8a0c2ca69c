/*
 * Wizard-page visibility and event handlers for the grid column editor form. The chosen control
 * type supplies a comma-separated page list in gWizardPages, which SetPageVisibility applies to
 * the wizard's inner pages. Other handlers serialise the column-width grid into a semicolon
 * string, preview check-box styles, toggle browser validation options and add a context-menu item
 * for column pruning.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms.Design;
using BRAVEBEX.Proteus.Controls;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// Summary description for QSGridColumnEditorBuilder.
    /// </summary>
    public partial class QSGridColumnEditorBuilder : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Hides inner wizard pages whose name, minus the "cPage_" prefix, occurs anywhere in
        /// pPageName. The match is by substring, so "LookupGrid" hides cPage_Lookup and also
        /// cPage_Grid.
        /// </summary>
        public void HidePage(string pPageName)
        {
            // The loop bounds leave the first and last wizard pages untouched.
            for (int i = 1; i < cWizardControl.Pages.Count - 1; i++)
            {
                if (cWizardControl.Pages[i] is DevExpress.XtraWizard.WizardPage)
                {
                    DevExpress.XtraWizard.WizardPage page = (DevExpress.XtraWizard.WizardPage)cWizardControl.Pages[i];
                    if (pPageName.Contains(page.Name.Replace("cPage_", "")))
                        page.Visible = false;
                }
            }
        }

        private void SetPageVisibility()
        {
            try
            {
                // Same bounds as HidePage, so the first and last pages keep their visibility.
                for (int i = 1; i < cWizardControl.Pages.Count - 1; i++)
                {
                    if (cWizardControl.Pages[i] is DevExpress.XtraWizard.WizardPage)
                    {
                        DevExpress.XtraWizard.WizardPage page = (DevExpress.XtraWizard.WizardPage)cWizardControl.Pages[i];
                        // Wrapping both sides in commas forces whole-token matches: with
                        // gWizardPages "Lookup,Grid", ",Lookup,Grid," contains ",Grid," but not
                        // ",Look,".
                        page.Visible = ("," + gWizardPages + ",").Contains("," + page.Name.Replace("cPage_", "") + ",");
                    }
                }
            }
            catch (Exception)
            { }
        }

        private void cControlType_EditValueChanged(object sender, System.EventArgs e)
        {
            // gWizardPages must be refreshed through the out parameter before SetPageVisibility
            // reads it.
            gControlTemplate = CreateControls.GetEditorControlParameterDef(cControlType.Text, out gWizardPages);

            SetPageVisibility();
        }

        private void cColumnWidths_Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Builds one entry per grid column in column order, with -1 for hidden columns.
            // Visible widths 100 and 50 around a hidden column give "100;-1;50"; no columns gives
            // an empty string.
            string lValue = "";
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in cGridViewColumnWidths.Columns)
            {
                if (col.Visible)
                    lValue += col.Width.ToString();
                else
                    lValue += "-1";
                lValue += ";";
            }

            // Drops the separator appended after the last entry.
            if (lValue.EndsWith(";"))
                lValue = lValue.Remove(lValue.Length - 1);

            cColumnWidths.Text = lValue;
        }

        private void cCheckBoxStyle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                cCheckEditPreview.Properties.CheckStyle = (DevExpress.XtraEditors.Controls.CheckStyles)Enum.Parse(typeof(DevExpress.XtraEditors.Controls.CheckStyles), cCheckBoxStyle.Text, true);
            }
            catch
            { }
        }

        private void cBrowser_NavigateMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The comparison ignores case, so "url" also enables the validation group.
            cGroupBoxBrowserValidation.Enabled = cBrowser_NavigateMode.Text.ToUpper() == "URL";
        }

        private void labelControl66_DoubleClick(object sender, EventArgs e)
        {
            // Fills the expression box with a fixed sample expression.
            cButtonEditExpression.Text = "INI_ImageFolder;true;\"All Files(*.*)§*.*\";\"My Title\";true";
        }

        private void cGridViewColumnWidths_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            if (sender is DevExpress.XtraGrid.Views.Grid.GridView && e.Menu != null)
            {
                // Only column header menus get the extra item; other grid menus are left as they
                // are.
                if (e.Menu is DevExpress.XtraGrid.Menu.GridViewColumnMenu)
                {
                    DevExpress.XtraGrid.Menu.GridViewColumnMenu lMenu = e.Menu as DevExpress.XtraGrid.Menu.GridViewColumnMenu;
                    DevExpress.Utils.Menu.DXMenuItem lDXMenuItemShowAllColumns = new DevExpress.Utils.Menu.DXMenuItem("Remove all but this column");
                    lDXMenuItemShowAllColumns.Click += new EventHandler(vRemoveAllButThisFieldMenuItem_Click);
                    // The tag carries the clicked column to vRemoveAllButThisFieldMenuItem_Click.
                    lDXMenuItemShowAllColumns.Tag = lMenu.Column;
                    e.Menu.Items.Add(lDXMenuItemShowAllColumns);
                }
            }
        }

        private void vRemoveAllButThisFieldMenuItem_Click(object sender, EventArgs e)
        {
            if (sender is DevExpress.Utils.Menu.DXMenuItem)
            {
                DevExpress.Utils.Menu.DXMenuItem lDXMenuItem = (DevExpress.Utils.Menu.DXMenuItem)sender;
                // Does nothing unless the tag holds a GridColumn set by the popup handler.
                if (lDXMenuItem.Tag != null && lDXMenuItem.Tag is DevExpress.XtraGrid.Columns.GridColumn)
                {
                    DevExpress.XtraGrid.Columns.GridColumn lCol = (DevExpress.XtraGrid.Columns.GridColumn)lDXMenuItem.Tag;
                    BRAVEBEX.Proteus.Util.GridUtil.RemoveAllButThisColumn(cGridViewColumnWidths, lCol);
                }
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on explicit disposal, not during finalisation.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
