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
        internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
        internal virtual BaseEdit CreateEditor() => new TextEdit();
        internal virtual string GetDisplayText(object editValue) => editValue == null || editValue == DBNull.Value ? NullText : DisplayFormat.GetDisplayText(editValue);
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
