/*
 * Edits a spreadsheet control's settings, each held as an expression string in an editor.
 * GetControlValues turns the editors tagged "x" into XML, and SetControlValuesFromXML loads such
 * XML back into them. Double-clicking a label in the boolean group flips its paired editor between
 * "true" and "false".
 */
using System;
using System.Windows.Forms;
using System.Xml;
using BRAVEBEX.Proteus.Util;

namespace BRAVEBEX.Proteus.Configuration.Editors {
    public partial class SpreadsheetEditorForm : DevExpress.XtraEditors.XtraForm {
        public Workspace Workspace { get; set; }
        public SpreadsheetEditorForm() {
            InitializeComponent();
        }

        public string GetControlValues() {
            return XMLSerialization.SerializeFormToXML(this, "x").InnerXml;
        }
        /// <summary>
        /// Null or empty XML leaves every editor at its designer default, such as "true" for Show
        /// Grid.
        /// </summary>
        public void SetControlValuesFromXML(string pLayoutXML) {
            if (!string.IsNullOrEmpty(pLayoutXML)) {
                var xml = new System.Xml.XmlDocument();
                xml.LoadXml(pLayoutXML);

                //example: x/checkbox/value
                XMLSerialization.SetFormControlsFromXML(this, xml);
                XMLSerialization.SetFormControlsFromXML(this, xml);
            }
        }

        #region support routines

        private void EditLabel_DblClick(object sender, EventArgs e) {
            var l = sender as DevExpress.XtraEditors.LabelControl;
            // Maps the label name to its editor name, so "cShowGridLabel" becomes
            // "cShowGridExpression".
            ToggleBooleanText(l.Name.Replace("Label","Expression"));
        }

        /// <summary>
        /// A name missing at any step gives null, so the next lookup throws and the empty catch
        /// ignores it. Text other than exactly "true" or "false" is left as it is.
        /// </summary>
        private void ToggleBooleanText(string pControlName) {
            // Find Control
            try {
                var control = Controls["cTabPane"];
                control = control.Controls["tabNavigationPage1"];
                control = control.Controls["groupControl1"];
                control = control.Controls[pControlName];

                // Flip Boolean
                if (control.Text == "false")
                    control.Text = "true";
                else if (control.Text == "true")
                    control.Text = "false";
            } catch { }
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
