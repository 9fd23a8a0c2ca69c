// Stand-in for DevExpress PrintingSystem: only the members this code calls.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem : PrintingSystemBase, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public PrintingSystem() { }
        public PrintingSystem(IContainer container) { container?.Add(this); }
    }
}
