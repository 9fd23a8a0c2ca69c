// Stand-in for DevExpress RepositoryItemTrackBar: only the members this code calls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTrackBar : RepositoryItem
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; } = 10;
        public int SmallChange { get; set; } = 1;
        public int LargeChange { get; set; } = 5;
        public TickStyle TickStyle { get; set; } = TickStyle.BottomRight;
        public bool ShowValueToolTip { get; set; }
        public bool AutoSize { get; set; } = true;
        public bool UseParentBackground { get; set; }
    }
}
