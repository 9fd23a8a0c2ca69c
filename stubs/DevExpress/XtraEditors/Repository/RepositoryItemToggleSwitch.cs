// Stand-in for DevExpress RepositoryItemToggleSwitch: only the members this code calls.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        public string OnText { get; set; } = "On";
        public string OffText { get; set; } = "Off";
        public bool ShowText { get; set; } = true;
        public object ValueOn { get => ValueChecked; set => ValueChecked = value; }
        public object ValueOff { get => ValueUnchecked; set => ValueUnchecked = value; }
    }
}
