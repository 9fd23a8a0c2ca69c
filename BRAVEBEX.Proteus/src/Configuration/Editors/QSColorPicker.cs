/*
 * A DevExpress user control that edits a colour held as a string. Text typed into the button box
 * and strings returned by ColorEditorForm both go through EditValue. EditValue stores the string,
 * copies it into the box, raises PropertyChanged when it changes and tints the first button with
 * the parsed colour. ColorValue parses the stored string with ColorHelper on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Design;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    public class QSColorPicker : DevExpress.XtraEditors.XtraUserControl, System.ComponentModel.INotifyPropertyChanged
    {
        private DevExpress.XtraEditors.ButtonEdit cColorText;
        private string gEditValue = "";
        private System.ComponentModel.IContainer components = null;
        public QSColorPicker()
        {
            InitializeComponent();
        }
        public string EditValue
        {
            get { return gEditValue; }
            set
            {
                // This check ends the round trip: setting cColorText.Text fires EditValueChanged,
                // which calls this setter again with the same string, so PropertyChanged is raised
                // only once.
                if (value != gEditValue)
                {
                    gEditValue = value;
                    cColorText.Text = gEditValue;
                    OnPropertyChanged("EditValue");
                }
                // The swatch is recoloured on every set, even when the value did not change; a
                // null or empty string shows white instead of being parsed.
                if (!String.IsNullOrEmpty(gEditValue))
                    cColorText.Properties.Buttons[0].Appearance.BackColor = ColorValue;
                else
                    cColorText.Properties.Buttons[0].Appearance.BackColor = System.Drawing.Color.White;

            }
        }

        private void OnPropertyChanged(string pPropertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(pPropertyName));
            }
        }
        public System.Drawing.Color ColorValue
        {
            get { return BRAVEBEX.Proteus.Util.ColorHelper.ColorFromString(gEditValue); }
        }
        /// <summary>
        /// This handler does not check which button was pressed, so either button opens the editor.
        /// Cancelling the dialog leaves EditValue unchanged.
        /// </summary>
        private void cColorText_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            ColorEditorForm form = new ColorEditorForm();
            form.ColorString = ((DevExpress.XtraEditors.ButtonEdit)sender).EditValue as String;
            form.ValuesLoaded = true;
            if (form.ShowDialog() == DialogResult.OK)
                EditValue = form.ColorString;

        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void cColorText_EditValueChanged(object sender, EventArgs e)
        {
            EditValue = cColorText.Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            this.cColorText = new DevExpress.XtraEditors.ButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cColorText.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cColorText
            // 
            this.cColorText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cColorText.Location = new System.Drawing.Point(0, 0);
            this.cColorText.Name = "cColorText";
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Beige;
            serializableAppearanceObject2.Options.UseBackColor = true;
            this.cColorText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", 10, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, false),
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "Open Color Editor", null, null, false)});
            this.cColorText.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.cColorText.Size = new System.Drawing.Size(154, 20);
            this.cColorText.TabIndex = 59;
            this.cColorText.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cColorText_ButtonClick);
            this.cColorText.EditValueChanged += new System.EventHandler(this.cColorText_EditValueChanged);
            // 
            // QSColorPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cColorText);
            this.Name = "QSColorPicker";
            this.Size = new System.Drawing.Size(154, 21);
            ((System.ComponentModel.ISupportInitialize)(this.cColorText.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
