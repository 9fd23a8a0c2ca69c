// Stand-in for DevExpress MaskProperties: only the members this code calls.
namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
        public bool IgnoreMaskBlank { get; set; } = true;
    }
}
