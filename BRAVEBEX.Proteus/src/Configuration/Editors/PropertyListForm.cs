using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The base of the grid and pivot property windows: a list of objects on the left and a property grid that changes
    /// the picked one at once.
    /// </summary>
    public class PropertyListForm : XtraForm
    {
        protected readonly ListBox cItems = new ListBox { Dock = DockStyle.Left, Width = 200, IntegralHeight = false, FormattingEnabled = true };
        protected readonly PropertyGrid cProperties = new PropertyGrid { Dock = DockStyle.Fill };
        protected readonly FlowLayoutPanel cButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };

        public PropertyListForm(string pCaption, IEnumerable pItems, object pSelected)
        {
            SimpleButton vClose = new SimpleButton { Text = "Close", DialogResult = DialogResult.OK };
            cButtons.Controls.Add(vClose);
            Controls.Add(cProperties);
            Controls.Add(cItems);
            Controls.Add(cButtons);
            AcceptButton = vClose;
            Text = pCaption;
            Size = new System.Drawing.Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            cItems.SelectedIndexChanged += (s, e) => cProperties.SelectedObject = cItems.SelectedItem;
            foreach (object vItem in pItems) cItems.Items.Add(vItem);
            cItems.SelectedItem = pSelected;
        }
    }
}
