// Stand-in for DevExpress RepositoryItemButtonEdit: only the members this code calls.
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public RepositoryItemButtonEdit() { if (DefaultButton != null) Buttons.Add(new EditorButton(DefaultButton.Value)); }
        internal virtual ButtonPredefines? DefaultButton => ButtonPredefines.Ellipsis;
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public BorderStyles ButtonsStyle { get; set; }
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;
        internal void RaiseButton(object sender, EditorButton button)
        {
            ButtonPressed?.Invoke(sender, new ButtonPressedEventArgs(button));
            ButtonClick?.Invoke(sender, new ButtonPressedEventArgs(button));
        }
        // designer code adds its buttons between BeginInit and EndInit, so the default button goes
        public override void BeginInit() => Buttons.Clear();
    }
}
