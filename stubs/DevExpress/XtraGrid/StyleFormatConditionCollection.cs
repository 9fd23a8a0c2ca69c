// Stand-in for DevExpress StyleFormatConditionCollection: only the members this code calls.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class StyleFormatConditionCollection : Collection<StyleFormatCondition>
    {
        public StyleFormatConditionCollection() { }
        public StyleFormatConditionCollection(BaseView view) { }
        public void AddRange(StyleFormatCondition[] conditions) { foreach (var c in conditions) Add(c); }
        /// <summary>
        /// BeginUpdate and EndUpdate are empty here; DevExpress batches change notifications.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
