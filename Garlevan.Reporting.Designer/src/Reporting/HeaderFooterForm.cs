/*
 * Builds a dialog that edits a PageHeaderFooter. It is laid out as a grid with a header row and a
 * footer row, each holding three text sections, a font and a line alignment. The EditValue setter
 * copies a value into the controls, and the getter builds a new PageHeaderFooter from them, so the
 * object passed in is not modified. Each section box records itself as the last one entered. The
 * Insert button types the chosen field into that box. Setting Images rebuilds the insert list from
 * the fixed fields plus one image field per image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraPrinting;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// Edits a page header/footer (EditValue, a PageHeaderFooter): the left, middle and right text of
    /// each area, the area's font and vertical alignment. Locked sections are read-only. Fields such as
    /// [Page # of Pages #] or [Image N] (one per entry of Images) can be inserted into the section that
    /// last had the focus.
    /// </summary>
    public class HeaderFooterForm : Form
    {
        /// <summary>
        /// These fixed fields always head the insert list, ahead of any image fields.
        /// </summary>
        static readonly string[] gFields = { "[Title]", "[Page # of Pages #]", "[User Name]", "[Date Printed]", "[Time Printed]" };
        /// <summary>
        /// The index is area * 3 + section: 0 to 2 are the header's left, middle and right
        /// sections, and 3 to 5 are the footer's. The lock array, the box Name suffix and EditValue
        /// all rely on this order.
        /// </summary>
        readonly TextBox[] gSections = new TextBox[6];
        /// <summary>
        /// Index 0 is the header and 1 is the footer, here and in gAlignments.
        /// </summary>
        readonly Font[] gFonts = new Font[2];
        readonly ComboBox[] gAlignments = new ComboBox[2];
        readonly ComboBox gInsert = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
        /// <summary>
        /// This is null until a section is entered, and Insert does nothing while it is null. It
        /// keeps its value when focus moves to the Insert button, which is why it is tracked on
        /// Enter.
        /// </summary>
        TextBox gLastSection;
        Image[] gImages;

        public HeaderFooterForm(bool pHeaderLeftLock, bool pHeaderMiddleLock, bool pHeaderRightLock, bool pFooterLeftLock, bool pFooterMiddleLock, bool pFooterRightLock)
        {
            bool[] vLocks = { pHeaderLeftLock, pHeaderMiddleLock, pHeaderRightLock, pFooterLeftLock, pFooterMiddleLock, pFooterRightLock };
            Text = "Header and Footer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 260);
            var vTable = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 5, RowCount = 3, Padding = new Padding(6) };
            vTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60));
            for (int i = 0; i < 3; i++) vTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3f));
            vTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));
            for (int a = 0; a < 2; a++)
            {
                vTable.Controls.Add(new Label { Text = a == 0 ? "Header" : "Footer", AutoSize = true }, 0, a);
                for (int s = 0; s < 3; s++)
                {
                    var vBox = new TextBox { Multiline = true, Dock = DockStyle.Fill, Height = 70, ReadOnly = vLocks[a * 3 + s], Name = "Section" + (a * 3 + s) };
                    vBox.Enter += (sender, e) => gLastSection = (TextBox)sender;
                    gSections[a * 3 + s] = vBox;
                    vTable.Controls.Add(vBox, s + 1, a);
                }
                // A for-loop variable is shared by all iterations. Without this copy, both Font
                // handlers would read a == 2 and index past gFonts.
                int vArea = a;
                var vFontButton = new Button { Text = "Font...", Width = 90 };
                vFontButton.Click += (sender, e) =>
                {
                    // The dialog starts from the area's current font. Cancelling it leaves the
                    // font unchanged.
                    using (var vDialog = new FontDialog { Font = gFonts[vArea] })
                        if (vDialog.ShowDialog(this) == DialogResult.OK) gFonts[vArea] = vDialog.Font;
                };
                gAlignments[a] = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 90 };
                // The items are boxed BrickAlignment values, so the EditValue getter can unbox
                // SelectedItem directly and the setter can select by value.
                gAlignments[a].Items.AddRange(Enum.GetValues(typeof(BrickAlignment)).Cast<object>().ToArray());
                var vPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
                vPanel.Controls.Add(vFontButton);
                vPanel.Controls.Add(gAlignments[a]);
                vTable.Controls.Add(vPanel, 4, a);
            }
            var vButtons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            var vCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var vOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var vInsertButton = new Button { Text = "Insert" };
            vInsertButton.Click += (sender, e) =>
            {
                // SelectedText replaces the current selection or inserts at the caret. Read-only
                // sections and an empty choice are skipped.
                if (gLastSection != null && !gLastSection.ReadOnly && gInsert.SelectedItem != null) gLastSection.SelectedText = (string)gInsert.SelectedItem;
            };
            // RightToLeft flow puts the first control at the right edge, so the order from the
            // right is Cancel, OK, Insert, then the field list.
            vButtons.Controls.AddRange(new Control[] { vCancel, vOK, vInsertButton, gInsert });
            vTable.Controls.Add(vButtons, 0, 2);
            vTable.SetColumnSpan(vButtons, 5);
            Controls.Add(vTable);
            AcceptButton = vOK;
            CancelButton = vCancel;
            // Fills the insert list with only the fixed fields and selects the first one.
            Images = null;
            // Loads a fresh PageHeaderFooter, so the sections, fonts and alignments start from its
            // values.
            EditValue = new PageHeaderFooter();
        }

        /// <summary>
        /// The images that [Image N] fields refer to, numbered from 0.
        /// </summary>
        public Image[] Images
        {
            get { return gImages; }
            set
            {
                gImages = value;
                gInsert.Items.Clear();
                gInsert.Items.AddRange(gFields);
                // For example, two images add [Image 0] and [Image 1]. Null adds no image fields.
                if (value != null) for (int i = 0; i < value.Length; i++) gInsert.Items.Add("[Image " + i + "]");
                // Index 0 always exists because gFields is added first and is never empty.
                gInsert.SelectedIndex = 0;
            }
        }

        public object EditValue
        {
            get
            {
                var vHeaderFooter = new PageHeaderFooter();
                PageArea[] vAreas = { vHeaderFooter.Header, vHeaderFooter.Footer };
                for (int a = 0; a < 2; a++)
                {
                    // Takes the area's three boxes in left, middle, right order; for example,
                    // Skip(3).Take(3) gives the footer. All three are added even when empty.
                    vAreas[a].Content.AddRange(gSections.Skip(a * 3).Take(3).Select(v => v.Text).ToArray());
                    vAreas[a].Font = gFonts[a];
                    // The unboxing cast relies on the items being the BrickAlignment values added
                    // in the constructor.
                    vAreas[a].LineAlignment = (BrickAlignment)gAlignments[a].SelectedItem;
                }
                return vHeaderFooter;
            }
            set
            {
                var vHeaderFooter = (PageHeaderFooter)value;
                PageArea[] vAreas = { vHeaderFooter.Header, vHeaderFooter.Footer };
                for (int a = 0; a < 2; a++)
                {
                    // Missing entries become empty text. For example, Content with one item leaves
                    // the middle and right boxes blank. Entries past the third are ignored.
                    for (int s = 0; s < 3; s++) gSections[a * 3 + s].Text = s < vAreas[a].Content.Count ? vAreas[a].Content[s] : "";
                    gFonts[a] = vAreas[a].Font;
                    gAlignments[a].SelectedItem = vAreas[a].LineAlignment;
                }
            }
        }
    }
}
