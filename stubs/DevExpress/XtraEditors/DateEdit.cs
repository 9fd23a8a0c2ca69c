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
        internal override void ParseText(string text) { if (DateTime.TryParse(text, out var d)) EditValue = d; else if (text == "") EditValue = null; }
        internal override void FillPopup(ContextMenuStrip menu)
        {
            var cal = new MonthCalendar { MaxSelectionCount = 1 };
            if (EditValue is DateTime d) cal.SetDate(d);
            cal.DateSelected += (s, e) => { EditValue = e.Start; menu.Close(); };
            menu.Items.Add(new ToolStripControlHost(cal));
        }
    }
}
