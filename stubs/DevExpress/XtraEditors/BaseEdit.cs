// Stand-in for DevExpress BaseEdit: only the members this code calls.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraEditors
{
    public class BaseEdit : Control
    {
        object editValue;
        RepositoryItem properties;
        public BaseEdit() { properties = CreateProperties(); properties.OwnerEdit = this; }
        internal virtual RepositoryItem CreateProperties() => new RepositoryItem();
        public RepositoryItem Properties => properties;
        // works on the given properties (a bar's edit item shows its repository item's editor)
        internal void UseProperties(RepositoryItem p) { properties = p; p.OwnerEdit = this; OnPropertiesChanged(); }
        public virtual string EditorTypeName => GetType().Name;
        public object EditValue
        {
            get => editValue;
            set { if (Equals(editValue, value)) return; editValue = value; OnEditValueChanged(); }
        }
        // shows the new value in the inner control, then tells the listeners
        internal virtual void OnEditValueChanged() => properties.RaiseEditValueChanged(this);
        internal virtual void OnPropertiesChanged() { }
        internal void SetEditValueSilently(object value) => editValue = value;
        public event EventHandler EditValueChanged { add => properties.EditValueChanged += value; remove => properties.EditValueChanged -= value; }
        public bool IsModified { get; set; }
        public bool ReadOnly { get => properties.ReadOnly; set => properties.ReadOnly = value; }
        public BorderStyles BorderStyle { get => properties.BorderStyle; set => properties.BorderStyle = value; }
        // raises the validation (a cancelled one keeps the value modified), then posts the value to the bound data
        public bool DoValidate()
        {
            var e = new System.ComponentModel.CancelEventArgs();
            OnValidating(e);
            if (e.Cancel) return false;
            foreach (Binding b in DataBindings) if (b.PropertyName == "EditValue") b.WriteValue();
            OnValidated(EventArgs.Empty);
            return true;
        }
        // validated (by DoValidate or by focus leaving it), the value counts as posted: the editor is no longer modified
        protected override void OnValidated(EventArgs e) { IsModified = false; base.OnValidated(e); }
        // an editor holding an inner box (a tab stop) is no tab stop of its own: a Tab goes into the box (and a Shift+Tab
        // out of it); given the focus (a click, Focus()), the editor passes it to the box
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control.TabStop) SetStyle(ControlStyles.Selectable, false); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); foreach (Control c in Controls) if (c.CanSelect) { c.Focus(); break; } }
        public void Reset() => EditValue = null;
        public BindingManagerBase BindingManager => DataBindings.Count > 0 ? DataBindings[0].BindingManagerBase : null;
        public IStyleController StyleController { get; set; }
        public IDXMenuManager MenuManager { get; set; }
        public string ToolTip { get; set; } = "";
        public string ToolTipTitle { get; set; } = "";
        public ToolTipIconType ToolTipIconType { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
    }
}
