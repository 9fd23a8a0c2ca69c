// Stand-in for DevExpress DataNavigator: only the members this code calls.
using System.Windows.Forms;
namespace DevExpress.XtraEditors
{
    // a plain BindingNavigator over the DataSource
    public class DataNavigator : Control
    {
        readonly BindingNavigator navigator = new BindingNavigator(true) { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };
        public DataNavigator()
        {
            Controls.Add(navigator);
            Add(navigator.MoveFirstItem, NavigatorButtonType.First); Add(navigator.MovePreviousItem, NavigatorButtonType.Prev);
            Add(navigator.MoveNextItem, NavigatorButtonType.Next); Add(navigator.MoveLastItem, NavigatorButtonType.Last);
            Add(navigator.AddNewItem, NavigatorButtonType.Append); Add(navigator.DeleteItem, NavigatorButtonType.Remove);
            Height = 24;
        }
        void Add(ToolStripItem item, NavigatorButtonType type)
        {
            var b = new NavigatorButton(navigator, item, type);
            Buttons.List.Add(b);
            item.Click += (s, e) => ButtonClick?.Invoke(this, new NavigatorButtonClickEventArgs(b));
        }
        public DataNavigatorButtons Buttons { get; } = new DataNavigatorButtons();
        /// <summary>
        /// Anything but a BindingSource becomes null here, unlike DevExpress, which navigates any
        /// list or data source.
        /// </summary>
        public object DataSource { get => navigator.BindingSource; set => navigator.BindingSource = value as BindingSource; }
        public event NavigatorButtonClickEventHandler ButtonClick;
        public IStyleController StyleController { get; set; }
        public NavigatorButtonsTextLocation TextLocation { get; set; }
        public string TextStringFormat { get; set; } = "";
    }
}
