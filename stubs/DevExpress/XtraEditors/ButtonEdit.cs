// Stand-in for DevExpress ButtonEdit: only the members this code calls.
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class ButtonEdit : TextEdit
    {
        internal override RepositoryItem CreateProperties() => new RepositoryItemButtonEdit();
        public new RepositoryItemButtonEdit Properties => (RepositoryItemButtonEdit)base.Properties;
        public event ButtonPressedEventHandler ButtonClick { add => Properties.ButtonClick += value; remove => Properties.ButtonClick -= value; }
        public event ButtonPressedEventHandler ButtonPressed { add => Properties.ButtonPressed += value; remove => Properties.ButtonPressed -= value; }
        internal virtual void OnEditorButtonClick(EditorButton button) => Properties.RaiseButton(this, button);
        // the editor's buttons as small plain buttons at its right edge
        protected override void OnCreateControl()
        {
            // DevExpress paints its editor buttons and glyphs itself and follows later changes to
            // Buttons; this stub adds plain Button controls once, at creation.
            base.OnCreateControl();
            foreach (var b in Properties.Buttons.Where(b => b.Visible).Reverse())
            {
                var btn = new Button { Dock = DockStyle.Right, Width = 20, Enabled = b.Enabled, Image = b.Image, TabStop = false,
                    Text = b.Image != null ? "" : b.Kind == ButtonPredefines.Combo || b.Kind == ButtonPredefines.DropDown ? "v" : b.Kind == ButtonPredefines.Ellipsis ? "..." : b.Kind == ButtonPredefines.Plus ? "+" : b.Kind == ButtonPredefines.Close ? "x" : b.Caption };
                btn.Click += (s, e) => OnEditorButtonClick(b);
                Controls.Add(btn);
            }
        }
    }
}
