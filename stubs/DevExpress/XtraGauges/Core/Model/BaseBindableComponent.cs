// Stand-in for DevExpress BaseBindableComponent: only the members this code calls.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGauges.Core.Model
{
    /// <summary>A gauge part whose values can be bound to data (stand-in base of the scales and indicators).</summary>
    public class BaseBindableComponent : Component, IBindableComponent
    {
        ControlBindingsCollection dataBindings;
        public string Name { get; set; } = "";
        public ControlBindingsCollection DataBindings => dataBindings ?? (dataBindings = new ControlBindingsCollection(this));
        public BindingContext BindingContext { get; set; } = new BindingContext();
    }
}
