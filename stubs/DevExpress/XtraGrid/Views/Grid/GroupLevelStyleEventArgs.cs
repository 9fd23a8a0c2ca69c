// Stand-in for DevExpress GroupLevelStyleEventArgs: only the members this code calls.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GroupLevelStyleEventArgs : System.EventArgs
    {
        public GroupLevelStyleEventArgs(int level, AppearanceObject levelAppearance) { Level = level; LevelAppearance = levelAppearance; }
        public int Level { get; }
        public AppearanceObject LevelAppearance { get; }
    }
    public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);
}
