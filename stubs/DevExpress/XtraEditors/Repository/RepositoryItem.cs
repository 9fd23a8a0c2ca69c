// Stand-in for DevExpress RepositoryItem: only the members this code calls.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        bool readOnly;
        public string Name { get; set; } = "";
        internal BaseEdit OwnerEdit { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool ReadOnly { get => readOnly; set { readOnly = value; OwnerEdit?.OnPropertiesChanged(); } }
        public bool AutoHeight { get; set; } = true;
        public bool AllowFocused { get; set; } = true;
        public AccessibleRole AccessibleRole { get; set; } = AccessibleRole.Default;
        public BorderStyles BorderStyle { get; set; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public string NullText { get; set; } = "";
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public ExportMode ExportMode { get; set; }
        public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        public event EventHandler EditValueChanged;
        // Mono's Binding writes back the value it has just set into the editor from the row (.NET's ignores the change it
        // makes itself), and a DataRow takes even the value it holds as a change: a binding is told only of a value its row does not hold
        internal void RaiseEditValueChanged(object sender)
        {
            foreach (EventHandler h in EditValueChanged?.GetInvocationList() ?? new Delegate[0])
                if (!(h.Target is Binding b && b.IsBinding && Equals(b.BindingManagerBase.GetItemProperties().Find(b.BindingMemberInfo.BindingField, true)?.GetValue(b.BindingManagerBase.Current), ((BaseEdit)sender).EditValue ?? DBNull.Value)))
                    h(sender, EventArgs.Empty);
        }
        internal virtual BaseEdit CreateEditor() => new TextEdit();
        internal virtual string GetDisplayText(object editValue) => editValue == null || editValue == DBNull.Value ? NullText : DisplayFormat.GetDisplayText(editValue);
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
