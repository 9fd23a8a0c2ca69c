// Stand-in for DevExpress PrintingSystem: only the members this code calls.
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem : PrintingSystemBase
    {
        public PrintingSystem() { }
        public PrintingSystem(IContainer container) { container?.Add(this); }
    }
}
