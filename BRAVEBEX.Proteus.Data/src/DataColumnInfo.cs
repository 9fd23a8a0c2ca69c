/*
 * Holds a named pair of data columns plus a shadow flag, as settable properties with no logic.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    using System.Data;
    public class DataColumnInfo
    {
        #region Public Properties

        public string Name { get; set; }

        public DataColumn DataColumn { get; set; }

        public DataColumn SQLDataColumn { get; set; }

        public bool IsShadow { get; set; }

        #endregion
    }
}
