// Stand-in for DevExpress EditorButtonCollection: only the members this code calls.
using System.Collections.ObjectModel;
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
    }
}
