using System.Data;
using System.Runtime.Serialization;

namespace BRAVEBEX.Windows.Data
{
    /// <summary>
    /// Base of the application's typed tables: a DataTable that knows the SQL table it comes from.
    /// </summary>
    public class BaseTable : DataTable
    {
        public BaseTable() : base() { }

        public BaseTable(string tableName) : base(tableName) { }

        public BaseTable(string tableName, string tableNamespace) : base(tableName, tableNamespace) { }

        protected BaseTable(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Name of the SQL table the rows are read from; the table's own name unless a subclass knows better.
        /// </summary>
        public virtual string SqlTableName { get { return TableName; } }
    }

    /// <summary>
    /// Base of the application's typed rows.
    /// </summary>
    public class BaseRow : DataRow
    {
        public BaseRow(DataRowBuilder pBuilder) : base(pBuilder) { }
    }
}
