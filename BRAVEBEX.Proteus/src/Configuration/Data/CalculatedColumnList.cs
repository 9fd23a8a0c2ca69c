using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    /// <summary>
    /// The calculated columns of a data set.
    /// </summary>
    public class CalculatedColumnList : List<CalculatedColumn>
    {
        /// <summary>The column with this field name, or null.</summary>
        public CalculatedColumn Find(string pFieldName)
        {
            return Find(c => c.FieldName == pFieldName);
        }

        /// <summary>The columns whose data type matches the pattern, as "Calculated" fields.</summary>
        public DataSetFields GetDataSetFields(string pFieldDataTypeRegExPattern)
        {
            DataSetFields vFields = new DataSetFields();
            foreach (CalculatedColumn vColumn in this)
                if (Regex.Match(vColumn.GetColumnDataAsString(), pFieldDataTypeRegExPattern).Success) vFields.Add(vColumn.FieldName, vColumn.DataType.ToString(), "Calculated");
            return vFields;
        }
    }
}
