// Stand-in for DevExpress PopupBaseEdit: only the members this code calls.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class PopupBaseEdit : ButtonEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemPopupBase();
        public new RepositoryItemPopupBase Properties => (RepositoryItemPopupBase)base.Properties;
        internal override void OnEditorButtonClick(EditorButton button)
        {
            if (button.Kind == ButtonPredefines.Combo || button.Kind == ButtonPredefines.DropDown) ShowPopup(); else base.OnEditorButtonClick(button);
        }
        // the popup is a plain menu that the editor fills with its choices
        public void ShowPopup()
        {
            var menu = new ContextMenuStrip();
            FillPopup(menu);
            if (menu.Items.Count > 0) menu.Show(this, 0, Height);
        }
        internal virtual void FillPopup(ContextMenuStrip menu) { }
        internal void AddChoice(ContextMenuStrip menu, string text, object value) => menu.Items.Add(text, null, (s, e) => { IsModified = true; EditValue = value; });
    }
}
