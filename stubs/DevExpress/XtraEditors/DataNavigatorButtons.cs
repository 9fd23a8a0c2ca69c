// Stand-in for DevExpress DataNavigatorButtons: only the members this code calls.
using System.Collections.Generic;
using System.Linq;
namespace DevExpress.XtraEditors
{
    public class DataNavigatorButtons
    {
        internal readonly List<NavigatorButton> List = new List<NavigatorButton>();
        public NavigatorButton ButtonByButtonType(NavigatorButtonType type) => List.FirstOrDefault(b => b.ButtonType == type);
    }
}
