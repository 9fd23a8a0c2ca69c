// Stand-in for DevExpress RepositoryItemDateEdit: only the members this code calls.
using System;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        internal override BaseEdit CreateEditor() => new DateEdit();
        public RepositoryItemDateEdit() { DisplayFormat.FormatType = Utils.FormatType.DateTime; DisplayFormat.FormatString = "d"; }
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }
        public bool ShowWeekNumbers { get; set; }
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
    }
}
