// Stand-in for DevExpress OptionsColumn: only the members this code calls.
namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool ReadOnly { get; set; }
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean AllowSort { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public DevExpress.Utils.DefaultBoolean AllowGroup { get; set; } = DevExpress.Utils.DefaultBoolean.Default;
        public bool ShowCaption { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public void Assign(OptionsColumn source)
        {
            ReadOnly = source.ReadOnly; AllowEdit = source.AllowEdit; AllowFocus = source.AllowFocus; AllowMove = source.AllowMove; AllowSize = source.AllowSize;
            AllowSort = source.AllowSort; AllowGroup = source.AllowGroup; ShowCaption = source.ShowCaption; FixedWidth = source.FixedWidth;
            ShowInCustomizationForm = source.ShowInCustomizationForm; AllowMoveToCustomizationForm = source.AllowMoveToCustomizationForm;
        }
    }
}
