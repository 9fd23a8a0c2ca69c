// Stand-in for DevExpress PivotDrillDownDataSource: only the members this code calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace DevExpress.XtraPivotGrid
{
    /// <summary>The source rows behind a cell (or all rows); as a list source it gives a table of them.</summary>
    public class PivotDrillDownDataSource : IListSource, ITypedList
    {
        readonly IList<object> rows;
        readonly PropertyDescriptorCollection props;
        internal PivotDrillDownDataSource(IList<object> rows, PropertyDescriptorCollection props) { this.rows = rows; this.props = props; }
        public int RowCount => rows.Count;
        public PivotDrillDownDataRow this[int index] => new PivotDrillDownDataRow(this, index);
        public object GetValue(int rowIndex, string fieldName) => props.Find(fieldName, true)?.GetValue(rows[rowIndex]);
        public object GetValue(int rowIndex, PivotGridField field) => GetValue(rowIndex, field.FieldName);
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) => props;
        public string GetListName(PropertyDescriptor[] listAccessors) => "";
        bool IListSource.ContainsListCollection => false;
        IList IListSource.GetList()
        {
            DataTable table = new DataTable();
            foreach (PropertyDescriptor p in props) table.Columns.Add(p.Name, Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
            foreach (object row in rows) table.Rows.Add(props.Cast<PropertyDescriptor>().Select(p => p.GetValue(row) ?? DBNull.Value).ToArray());
            return table.DefaultView;
        }
    }
}
