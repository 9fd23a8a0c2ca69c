// Stand-in for DevExpress DateEdit: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class DateEdit : PopupBaseEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemDateEdit();
        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;
        public DateTime DateTime { get => EditValue is DateTime d ? d : DateTime.MinValue; set => EditValue = value; }
        // Enter shows the value again, so text that is no date goes as it does on leaving the editor
        public DateEdit() { Box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ShowValue(); }; }
        // typed text becomes the value only as a whole date (its year written in full), so a half-typed date never does
        internal override void ParseText(string text) { if (DateTime.TryParse(text, out var d) && text.Contains(d.Year.ToString("D4"))) EditValue = d; else if (text == "") EditValue = null; }
        internal override void FillPopup(ContextMenuStrip menu)
        {
            var cal = new MonthCalendar { MaxSelectionCount = 1 };
            if (EditValue is DateTime d) cal.SetDate(d);
            cal.DateSelected += (s, e) => { EditValue = e.Start; menu.Close(); };
            menu.Items.Add(new ToolStripControlHost(cal));
        }
    }
}
