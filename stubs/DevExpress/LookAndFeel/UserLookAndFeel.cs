// Stand-in for DevExpress UserLookAndFeel: only the members this code calls.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public string SkinName { get; set; } = "";
        public UserLookAndFeel ActiveLookAndFeel => UseDefaultLookAndFeel && this != Default ? Default : this;
        /// <summary>
        /// Only stores the name; DevExpress also sets Style to Skin.
        /// </summary>
        public void SetSkinStyle(string skinName) => SkinName = skinName;
    }
}
