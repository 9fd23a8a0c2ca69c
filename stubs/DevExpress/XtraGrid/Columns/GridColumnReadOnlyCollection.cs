// Stand-in for DevExpress GridColumnReadOnlyCollection: only the members this code calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnReadOnlyCollection : ReadOnlyCollection<GridColumn>
    {
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) : base(columns.ToList()) { }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}
