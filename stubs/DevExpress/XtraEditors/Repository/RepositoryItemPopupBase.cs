// Stand-in for DevExpress RepositoryItemPopupBase: only the members this code calls.
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        internal override ButtonPredefines? DefaultButton => ButtonPredefines.Combo;
        public Size PopupFormMinSize { get; set; }
        public Size PopupFormSize { get; set; }
        public ShowDropDown ShowDropDown { get; set; }
        public bool ShowPopupShadow { get; set; } = true;
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
    }
}
