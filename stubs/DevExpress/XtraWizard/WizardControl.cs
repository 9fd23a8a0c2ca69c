// Stand-in for DevExpress WizardControl: only the members this code calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    // Shows the selected page under a title and steps through the visible pages with Back, Next,
    // Finish and Cancel; Finish and Cancel close the form unless their handler cancels.
    public class WizardControl : Control, ISupportInitialize
    {
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 56, BackColor = SystemColors.Window };
        readonly Label title = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        readonly Label description = new Label { Dock = DockStyle.Fill };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(4) };
        readonly Button back = new Button { Text = "< Back" }, next = new Button { Text = "Next >" }, finish = new Button { Text = "Finish" }, cancel = new Button { Text = "Cancel" };
        BaseWizardPage selected;

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            header.Controls.Add(description);
            header.Controls.Add(title);
            buttons.Controls.AddRange(new Control[] { cancel, finish, next, back });
            Controls.Add(header);
            Controls.Add(buttons);
            back.Click += (s, e) => Step(-1);
            next.Click += (s, e) => Step(1);
            finish.Click += (s, e) => Close(FinishClick, DialogResult.OK);
            cancel.Click += (s, e) => Close(CancelClick, DialogResult.Cancel);
        }
        public WizardPageCollection Pages { get; }
        /// <summary>
        /// AllowPagePadding, Image, ImageLayout and ImageWidth are only stored here: nothing pads
        /// the pages or draws the image, unlike DevExpress, where they set page padding and the
        /// image shown on the wizard's welcome and completion pages.
        /// </summary>
        public bool AllowPagePadding { get; set; } = true;
        public Image Image { get; set; }
        public ImageLayout ImageLayout { get; set; }
        public int ImageWidth { get; set; }
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event CancelEventHandler CancelClick;
        public event CancelEventHandler FinishClick;
        public BaseWizardPage SelectedPage
        {
            get => selected;
            set
            {
                if (value == selected) return;
                var e = new WizardPageChangingEventArgs(selected, value, selected == null || Pages.IndexOf(value) > Pages.IndexOf(selected) ? Direction.Forward : Direction.Backward);
                SelectedPageChanging?.Invoke(this, e);
                if (e.Cancel) return;
                selected = e.Page;
                UpdateView();
            }
        }

        void Step(int delta)
        {
            var visible = Pages.Where(p => p.Visible).ToList();
            int i = visible.IndexOf(selected) + delta;
            if (i >= 0 && i < visible.Count) SelectedPage = visible[i];
        }

        void Close(CancelEventHandler handler, DialogResult result)
        {
            var e = new CancelEventArgs();
            handler?.Invoke(this, e);
            var f = FindForm();
            if (e.Cancel || f == null) return;
            f.DialogResult = result;
            f.Close();
        }

        internal void OnPageAdded(BaseWizardPage page)
        {
            if (page.Parent != this) Controls.Add(page);
            page.BringToFront();
            if (selected == null) selected = page;
            UpdateView();
        }

        internal void UpdateView()
        {
            foreach (var p in Pages) ((Control)p).Visible = p == selected;
            var visible = Pages.Where(p => p.Visible).ToList();
            int i = visible.IndexOf(selected);
            title.Text = selected?.Text ?? "";
            description.Text = selected?.Description ?? "";
            back.Enabled = i > 0;
            next.Enabled = i >= 0 && i < visible.Count - 1;
            finish.Enabled = i == visible.Count - 1 || selected is CompletionWizardPage;
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
