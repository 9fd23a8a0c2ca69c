// Stand-in for DevExpress CustomizationForm: only the members this code calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraPivotGrid.ViewInfo;

namespace DevExpress.XtraPivotGrid.Customization
{
    /// <summary>The field list: the pivot's fields with their areas; a field's context menu moves it to an area.</summary>
    public class CustomizationForm : XtraForm
    {
        /// <summary>
        /// The style argument is ignored in this stub; DevExpress lays the field list out by it.
        /// </summary>
        public CustomizationForm(PivotGridViewInfoData data, CustomizationFormStyle style)
        {
            Data = data;
            Text = "PivotGrid Field List";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }
        public PivotGridViewInfoData Data { get; }
        public CustomizationListBoxBase ActiveListBox { get; private set; }
        protected virtual Rectangle CustomizationFormBounds => new Rectangle(Location, new Size(250, 400));
        protected virtual Point CalcLocation(Point location) => location;
        protected virtual CustomizationListBoxBase CreateCustomizationListBox() => new PivotCustomizationTreeBox(this);
        protected override void OnLoad(EventArgs e)
        {
            Bounds = CustomizationFormBounds;
            Location = CalcLocation(Location);
            ActiveListBox = CreateCustomizationListBox();
            ActiveListBox.Dock = DockStyle.Fill;
            Controls.Add(ActiveListBox);
            ActiveListBox.Populate();
            base.OnLoad(e);
        }
    }
}
