// Stand-in for DevExpress CustomizationForm: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Customization;

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    // The column chooser: a list of the view's hidden columns.
    public class CustomizationForm : XtraForm
    {
        public CustomizationForm(GridView view) { View = view; Text = "Customization"; FormBorderStyle = FormBorderStyle.SizableToolWindow; ShowInTaskbar = false; }
        public GridView View { get; }
        public CustomizationListBoxBase ActiveListBox { get; private set; }
        protected virtual CustomizationListBoxBase CreateCustomizationListBox() => new ColumnCustomizationListBox(this);
        protected virtual void CreateListBox() => ActiveListBox = CreateCustomizationListBox();
        protected override void OnLoad(EventArgs e)
        {
            if (ActiveListBox == null)
            {
                CreateListBox();
                if (ActiveListBox.Parent == null) { ActiveListBox.Dock = DockStyle.Fill; Controls.Add(ActiveListBox); }
                ActiveListBox.Populate();
            }
            base.OnLoad(e);
        }
    }
}
