using System.Collections.Generic;
using System.Windows.Forms;
using BRAVEBEX.Proteus.Data.Data;

namespace Proteus
{
    /// <summary>
    /// Binding source of one PDS table in a data layout; the controls bound to it follow its current row.
    /// </summary>
    public class QSBindingSource : BindingSource
    {
        public PDSTable PDSTable { get; private set; }

        public QSBindingSource(PDSTable pPDSTable)
        {
            PDSTable = pPDSTable;
        }
    }

    /// <summary>
    /// One binding source per table (by table index), so every control of a table shares one current row.
    /// </summary>
    public class QSBindingSourceList : List<QSBindingSource>
    {
        /// <summary>Returns the table's source, created on first use.</summary>
        public QSBindingSource Add(PDSTable pPDSTable)
        {
            QSBindingSource lSource = Find(pPDSTable.Index);
            if (lSource == null)
            {
                lSource = new QSBindingSource(pPDSTable);
                Add(lSource);
            }
            return lSource;
        }

        /// <summary>Null when no source exists for the table index (e.g. -1 for no parent).</summary>
        public QSBindingSource Find(int pPDSTableIndex)
        {
            return Find(s => s.PDSTable.Index == pPDSTableIndex);
        }

        public void EndEdit()
        {
            foreach (QSBindingSource lSource in this)
                lSource.EndEdit();
        }
    }
}
