// Stand-in for DevExpress WorksheetDataBindingCollection: only the members this code calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Spreadsheet
{
    public class WorksheetDataBindingCollection : List<WorksheetDataBinding>
    {
        // Writes the data source's rows (its columns side by side) into the range from its top-left cell.
        public WorksheetDataBinding BindToDataSource(object dataSource, Range range, ExternalDataSourceOptions options)
        {
            var list = ListBindingHelper.GetList(dataSource) as IEnumerable;
            var props = ListBindingHelper.GetListItemProperties(dataSource).Cast<PropertyDescriptor>().ToList();
            int row = 0;
            foreach (object item in list ?? new object[0])
            {
                for (int c = 0; c < props.Count; c++) range[row, c].SetValue(props[c].GetValue(item));
                row++;
            }
            var binding = new WorksheetDataBinding(dataSource, range, row);
            Add(binding);
            return binding;
        }
        public WorksheetDataBinding BindToDataSource(object dataSource, Range range) => BindToDataSource(dataSource, range, new ExternalDataSourceOptions());
    }
}
