// Stand-in for DevExpress TextEdit: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        internal readonly TextBox Box = new TextBox { Dock = DockStyle.Fill };
        bool syncing, typing;
        public TextEdit()
        {
            Controls.Add(Box);
            // typed text stays as typed while its parsed value becomes the EditValue; leaving the editor shows the value
            Box.TextChanged += (s, e) => { if (!syncing) { IsModified = true; typing = true; ParseText(Box.Text); typing = false; } OnTextChanged(e); };
            Box.Leave += (s, e) => ShowValue();
            Size = new System.Drawing.Size(100, 20);
        }
        internal override RepositoryItem CreateProperties() => new RepositoryItemTextEdit();
        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
        // typed text becomes the EditValue; editors with lists or numbers override this
        internal virtual void ParseText(string text) => EditValue = text;
        internal void ShowValue()
        {
            syncing = true;
            try { Box.Text = Properties.GetDisplayText(EditValue); } finally { syncing = false; }
        }
        internal override void OnEditValueChanged() { if (!typing) ShowValue(); typing = false; base.OnEditValueChanged(); }
        internal override void OnPropertiesChanged() => Box.ReadOnly = Properties.ReadOnly;
        // text set from code counts as modified, as typed text does
        public override string Text { get => Box.Text; set { IsModified = true; ParseText(value); } }
        public string SelectedText { get => Box.SelectedText; set => Box.SelectedText = value; }
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            ShowValue();
            Box.PasswordChar = Properties.PasswordChar;
            Box.ReadOnly = Properties.ReadOnly || Properties is RepositoryItemButtonEdit b && b.TextEditStyle != TextEditStyles.Standard;
        }
    }
}
