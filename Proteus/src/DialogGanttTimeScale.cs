/*
 * Shows three rows, each a lookup of date-format items beside a format box. The rows start from
 * the first three entries of the given TimeUnit list. The constructor fills the shared SampleItems
 * list, adds custom entries for unknown formats, binds all three lookups to that list, and only
 * then sets their values. Picking a listed item copies its format into that row's box through the
 * shared EditValueChanged handler. On OK, each row's lookup value and box text go to AddTimeUnit,
 * which chooses a DateTimeMeasureUnit and rebuilds TimeUnits in row order.
 */
using System;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Util;
using BRAVEBEX.Proteus.Configuration;

namespace Proteus
{
    /// <summary>
    /// Edits up to three Gantt header rows, each a time-unit lookup paired with a format box.
    /// TimeUnits stays empty until OK is clicked, so it is still empty after Cancel.
    /// </summary>
    public class DialogGanttTimeScale : Form
    {
        protected Button gOKButton;
        private Button gCancelButton;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit cFormatString_Row1;
        private DevExpress.XtraEditors.LookUpEdit cTimeUnit_Row1;
        private DevExpress.XtraEditors.LookUpEdit cTimeUnit_Row2;
        private DevExpress.XtraEditors.TextEdit cFormatString_Row2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LookUpEdit cTimeUnit_Row3;
        private DevExpress.XtraEditors.TextEdit cFormatString_Row3;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// The getter returns the displayed item name, e.g. "Year Long". The setter takes the
        /// lookup's value member, which is the format string, e.g. "yyyy".
        /// </summary>
        public string TimeUnitRow1
        {
            get
            {
                return cTimeUnit_Row1.Text;
            }
            private set
            {
                cTimeUnit_Row1.EditValue = value;
            }
        }
        public string TimeUnitRow2
        {
            get
            {
                return cTimeUnit_Row2.Text;
            }
            private set
            {
                cTimeUnit_Row2.EditValue = value;
            }
        }
        public string TimeUnitRow3
        {
            get
            {
                return cTimeUnit_Row3.Text;
            }
            private set
            {
                cTimeUnit_Row3.EditValue = value;
            }
        }
        public System.Collections.Generic.List<TimeUnit> TimeUnits { get; protected set; }
        /// <summary>
        /// One list is bound to all three lookups, so a custom entry added for one row is offered
        /// in every row.
        /// </summary>
        SampleItems gComboItems = new SampleItems();
        /// <summary>
        /// Ids 1 to 11 are taken by InitItems, so "&lt;Custom&gt;" entries start at 12.
        /// </summary>
        int vNextComboId = 12;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Returns "" when the list is null or too short. For example, with two units, index 2
        /// gives "".
        /// </summary>
        string GetFormatString(System.Collections.Generic.List<TimeUnit> pTimeUnits, int pIndex)
        {
            if (pTimeUnits != null && pTimeUnits.Count > pIndex)
            {
                return pTimeUnits[pIndex].DateFormat;
            }

            return "";
        }

        void InitItems()
        {
            gComboItems.AddItem(1, "Year Long", "yyyy", "2012");
            gComboItems.AddItem(2, "Year Short", "yy", "12");
            // AddTimeUnit matches this entry by its leading q, not by the whole string.
            gComboItems.AddItem(3, "Quarter", "Qq", "Q1");

            gComboItems.AddItem(5, "Month Text", "MMM", "Jan");
            // AddTimeUnit matches M1 literally as Month. D1 below has no case of its own and falls
            // through to Day.
            gComboItems.AddItem(6, "Month Letter", "M1", "J");
            gComboItems.AddItem(7, "Month Number", "MM", "01");

            gComboItems.AddItem(8, "Week Number", "ww", "08");

            gComboItems.AddItem(9, "Day Letter", "D1", "M");
            gComboItems.AddItem(10, "Day Number", "dd", "01");

            // An empty format matches this entry, so a missing row shows as "<Hide>". On OK, an
            // empty format adds no time unit.
            gComboItems.AddItem(11, "<Hide>", "", "Hide this row");
        }

        public DialogGanttTimeScale(System.Collections.Generic.List<TimeUnit> pTimeUnits)
        {
            InitializeComponent();

            InitItems();
            TimeUnits = new System.Collections.Generic.List<TimeUnit>();

            // Only the first three units are read. Any units beyond the third are dropped when OK
            // rebuilds the list.
            string xTimeUnit1 = GetFormatString(pTimeUnits, 0);
            string xTimeUnit2 = GetFormatString(pTimeUnits, 1);
            string xTimeUnit3 = GetFormatString(pTimeUnits, 2);

            // A format not in the list gets its own "<Custom>" entry so the lookup can show it.
            // When two rows share the same unknown format, the second check finds the first row's
            // entry, so only one is added.
            if (gComboItems.FindByDescription(xTimeUnit1) == null)
                gComboItems.AddItem(vNextComboId++, "<Custom>", xTimeUnit1, "");

            if (gComboItems.FindByDescription(xTimeUnit2) == null)
                gComboItems.AddItem(vNextComboId++, "<Custom>", xTimeUnit2, "");

            if (gComboItems.FindByDescription(xTimeUnit3) == null)
                gComboItems.AddItem(vNextComboId++, "<Custom>", xTimeUnit3, "");
            

            // Custom entries must be added before this binding and before EditValue is set below,
            // or the value would not be found in the list.
            cTimeUnit_Row1.Properties.DataSource = gComboItems;
            cTimeUnit_Row2.Properties.DataSource = gComboItems;
            cTimeUnit_Row3.Properties.DataSource = gComboItems;

            //Configure the controls
            cFormatString_Row1.Text = xTimeUnit1;
            // Setting EditValue raises cTimeUnit_EditValueChanged. For a listed item it rewrites
            // the format box with the same description.
            TimeUnitRow1 = xTimeUnit1;

            // The box is filled before the value is set. For a custom entry, the handler leaves
            // the box alone, so the box still shows the format.
            cFormatString_Row2.Text = xTimeUnit2;
            TimeUnitRow2 = xTimeUnit2;

            cFormatString_Row3.Text = xTimeUnit3;
            TimeUnitRow3 = xTimeUnit3;

            // The button's DialogResult closes the form after this handler runs, so TimeUnits is
            // complete when ShowDialog returns OK.
            gOKButton.Click += new EventHandler(gOKButton_Click);

        }

        /// <summary>
        /// The unit is chosen from the lookup value, case-insensitively, but the stored format is
        /// always the typed text. pDateFormat must not be null. For example, "Qq" gives Quarter,
        /// "MM" gives Month, "ww" gives Week, and "D1" or "dd" gives Day. An empty format under no matching
        /// unit adds nothing, so the list may hold fewer than three units.
        /// </summary>
        void AddTimeUnit(string pDateFormat, string pDateFormat2)
        {

            // Every unit gets this same header format. Only the date format differs between units.
            string sDefaultHeaderFormat = "N/A";

            // A lookup value of <Custom>, in any letter case, lets the typed text choose the unit.
            string pDateFormatUsed = pDateFormat.ToLower();
            if (pDateFormatUsed == "<custom>")
                pDateFormatUsed = pDateFormat2.ToLower();


            // For example, lookup "MM" with typed "MMMM" adds a Month unit with format "MMMM". The
            // empty-text check exists only in the last branch, so a Year lookup with an emptied
            // box still adds a Year unit with an empty format.
            if (pDateFormatUsed == "yyyy" || pDateFormatUsed == "yy")
            {
                //Year
                TimeUnits.Add(new TimeUnit(sDefaultHeaderFormat, pDateFormat2, DevExpress.XtraCharts.DateTimeMeasureUnit.Year, false));
            }
            else if (pDateFormatUsed == "[quarter]" || pDateFormatUsed.StartsWith("q"))
            {
                //Quarter
                TimeUnits.Add(new TimeUnit(sDefaultHeaderFormat, pDateFormat2, DevExpress.XtraCharts.DateTimeMeasureUnit.Quarter, false));
            }
            else if (pDateFormatUsed == "mmm" || pDateFormatUsed == "mm" || pDateFormatUsed == "m" || pDateFormatUsed == "m1")
            {
                //Month
                TimeUnits.Add(new TimeUnit(sDefaultHeaderFormat, pDateFormat2, DevExpress.XtraCharts.DateTimeMeasureUnit.Month, false));

            }
            else if ((pDateFormatUsed == "[week]") || (pDateFormatUsed == "ww"))
            {
                //Week
                TimeUnits.Add(new TimeUnit(sDefaultHeaderFormat, pDateFormat2, DevExpress.XtraCharts.DateTimeMeasureUnit.Week, false));
            }
            else
            {
                // Any other lookup value, such as a custom "HH", also becomes Day when the box has
                // text.
                if (!string.IsNullOrEmpty(pDateFormat2))
                {
                    TimeUnits.Add(new TimeUnit(sDefaultHeaderFormat, pDateFormat2, DevExpress.XtraCharts.DateTimeMeasureUnit.Day, false));
                }
            }

        }


        void gOKButton_Click(object sender, EventArgs e)
        {
            // The list is cleared first so repeated clicks do not accumulate. Units keep row
            // order, and hidden rows are skipped.
            TimeUnits.Clear();

            // EditValue is the item's format string, because the lookups use Description as their
            // value member.
            AddTimeUnit((string)cTimeUnit_Row1.EditValue, cFormatString_Row1.Text);
            AddTimeUnit((string)cTimeUnit_Row2.EditValue, cFormatString_Row2.Text);
            AddTimeUnit((string)cTimeUnit_Row3.EditValue, cFormatString_Row3.Text);

        }

        private void cTimeUnit_Row1_GetNotInListValue(object sender, DevExpress.XtraEditors.Controls.GetNotInListValueEventArgs e)
        {

        }

        /// <summary>
        /// Shared by all three lookups. It relies on the names ending in the row digit, e.g.
        /// "cTimeUnit_Row2" maps to "cFormatString_Row2", and on the format box sitting directly in
        /// the form's Controls.
        /// </summary>
        private void cTimeUnit_EditValueChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.LookUpEdit xLookup = (DevExpress.XtraEditors.LookUpEdit)sender;
            String xFormatControlName = "cFormatString_Row" + xLookup.Name.Substring(xLookup.Name.Length - 1);
            DevExpress.XtraEditors.TextEdit xFormatTextEdit = (DevExpress.XtraEditors.TextEdit)this.Controls[xFormatControlName];

            // This is null when the value is not among the lookup's items.
            if (xLookup.GetColumnValue("Item") == null) return;

            String xItemName = xLookup.GetColumnValue("Item").ToString();
            // "<Custom>" rows keep whatever the user typed.
            if (xItemName != "<Custom>")
                xFormatTextEdit.EditValue = xLookup.GetColumnValue("Description").ToString();
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it stays null and only the base
            // disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out three rows of label, lookup and format box at y 30, 56 and 82. Each lookup
        /// shows Item, holds Description as its value, and has the Item, Format and Example
        /// columns. All three lookups share one EditValueChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.gOKButton = new System.Windows.Forms.Button();
            this.gCancelButton = new System.Windows.Forms.Button();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cFormatString_Row1 = new DevExpress.XtraEditors.TextEdit();
            this.cTimeUnit_Row1 = new DevExpress.XtraEditors.LookUpEdit();
            this.cTimeUnit_Row2 = new DevExpress.XtraEditors.LookUpEdit();
            this.cFormatString_Row2 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.cTimeUnit_Row3 = new DevExpress.XtraEditors.LookUpEdit();
            this.cFormatString_Row3 = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cFormatString_Row1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeUnit_Row1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeUnit_Row2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFormatString_Row2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeUnit_Row3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFormatString_Row3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // gOKButton
            // 
            this.gOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.gOKButton.Location = new System.Drawing.Point(380, 149);
            this.gOKButton.Name = "gOKButton";
            this.gOKButton.Size = new System.Drawing.Size(75, 23);
            this.gOKButton.TabIndex = 7;
            this.gOKButton.Text = "OK";
            this.gOKButton.UseVisualStyleBackColor = true;
            // 
            // gCancelButton
            // 
            this.gCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.gCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.gCancelButton.Location = new System.Drawing.Point(471, 149);
            this.gCancelButton.Name = "gCancelButton";
            this.gCancelButton.Size = new System.Drawing.Size(75, 23);
            this.gCancelButton.TabIndex = 8;
            this.gCancelButton.Text = "Cancel";
            this.gCancelButton.UseVisualStyleBackColor = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(34, 30);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(77, 17);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Row 1:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.Location = new System.Drawing.Point(117, 10);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(298, 17);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Time Unit";
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.Location = new System.Drawing.Point(449, 10);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(97, 17);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "Formatting";
            // 
            // cFormatString_Row1
            // 
            this.cFormatString_Row1.Location = new System.Drawing.Point(446, 29);
            this.cFormatString_Row1.Name = "cFormatString_Row1";
            this.cFormatString_Row1.Size = new System.Drawing.Size(100, 20);
            this.cFormatString_Row1.TabIndex = 2;
            // 
            // cTimeUnit_Row1
            // 
            this.cTimeUnit_Row1.Location = new System.Drawing.Point(118, 30);
            this.cTimeUnit_Row1.Name = "cTimeUnit_Row1";
            this.cTimeUnit_Row1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cTimeUnit_Row1.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Item", "Item", 45, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Format", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Example", "Example", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.cTimeUnit_Row1.Properties.DisplayMember = "Item";
            this.cTimeUnit_Row1.Properties.DropDownRows = 12;
            this.cTimeUnit_Row1.Properties.NullText = "<Custom>";
            this.cTimeUnit_Row1.Properties.ValueMember = "Description";
            this.cTimeUnit_Row1.Size = new System.Drawing.Size(297, 20);
            this.cTimeUnit_Row1.TabIndex = 1;
            this.cTimeUnit_Row1.EditValueChanged += new System.EventHandler(this.cTimeUnit_EditValueChanged);
            // 
            // cTimeUnit_Row2
            // 
            this.cTimeUnit_Row2.Location = new System.Drawing.Point(118, 56);
            this.cTimeUnit_Row2.Name = "cTimeUnit_Row2";
            this.cTimeUnit_Row2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cTimeUnit_Row2.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Item", "Item", 45, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Format", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Example", "Example", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.cTimeUnit_Row2.Properties.DisplayMember = "Item";
            this.cTimeUnit_Row2.Properties.DropDownRows = 12;
            this.cTimeUnit_Row2.Properties.NullText = "<Custom>";
            this.cTimeUnit_Row2.Properties.ValueMember = "Description";
            this.cTimeUnit_Row2.Size = new System.Drawing.Size(297, 20);
            this.cTimeUnit_Row2.TabIndex = 3;
            this.cTimeUnit_Row2.EditValueChanged += new System.EventHandler(this.cTimeUnit_EditValueChanged);
            // 
            // cFormatString_Row2
            // 
            this.cFormatString_Row2.Location = new System.Drawing.Point(446, 55);
            this.cFormatString_Row2.Name = "cFormatString_Row2";
            this.cFormatString_Row2.Size = new System.Drawing.Size(100, 20);
            this.cFormatString_Row2.TabIndex = 4;
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.Location = new System.Drawing.Point(34, 56);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(77, 17);
            this.labelControl4.TabIndex = 16;
            this.labelControl4.Text = "Row 2:";
            // 
            // cTimeUnit_Row3
            // 
            this.cTimeUnit_Row3.Location = new System.Drawing.Point(118, 82);
            this.cTimeUnit_Row3.Name = "cTimeUnit_Row3";
            this.cTimeUnit_Row3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cTimeUnit_Row3.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Item", "Item", 45, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Format", 63, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Example", "Example", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near)});
            this.cTimeUnit_Row3.Properties.DisplayMember = "Item";
            this.cTimeUnit_Row3.Properties.DropDownRows = 12;
            this.cTimeUnit_Row3.Properties.NullText = "<Custom>";
            this.cTimeUnit_Row3.Properties.ValueMember = "Description";
            this.cTimeUnit_Row3.Size = new System.Drawing.Size(297, 20);
            this.cTimeUnit_Row3.TabIndex = 5;
            this.cTimeUnit_Row3.EditValueChanged += new System.EventHandler(this.cTimeUnit_EditValueChanged);
            // 
            // cFormatString_Row3
            // 
            this.cFormatString_Row3.Location = new System.Drawing.Point(446, 81);
            this.cFormatString_Row3.Name = "cFormatString_Row3";
            this.cFormatString_Row3.Size = new System.Drawing.Size(100, 20);
            this.cFormatString_Row3.TabIndex = 6;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl5.Location = new System.Drawing.Point(34, 82);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(77, 17);
            this.labelControl5.TabIndex = 19;
            this.labelControl5.Text = "Row 3:";
            // 
            // DialogGanttTimeScale
            // 
            this.AcceptButton = this.gOKButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.gCancelButton;
            this.ClientSize = new System.Drawing.Size(571, 184);
            this.ControlBox = false;
            this.Controls.Add(this.cTimeUnit_Row3);
            this.Controls.Add(this.cFormatString_Row3);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.cTimeUnit_Row2);
            this.Controls.Add(this.cFormatString_Row2);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.cTimeUnit_Row1);
            this.Controls.Add(this.cFormatString_Row1);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.gOKButton);
            this.Controls.Add(this.gCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogGanttTimeScale";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Time Scale for Gantt Chart";
            ((System.ComponentModel.ISupportInitialize)(this.cFormatString_Row1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeUnit_Row1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeUnit_Row2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFormatString_Row2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cTimeUnit_Row3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cFormatString_Row3.Properties)).EndInit();
            this.ResumeLayout(false);
        }

    }
}
