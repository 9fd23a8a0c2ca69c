/*
 * Adds nothing to QSDataRow and passes the row builder and log source straight through.
 */
using System.Data;
using BRAVEBEX.Proteus.Data;

namespace BRAVEBEX.Proteus.Data.Data
{
    public class QSIDDataRow : QSDataRow
    {
        public QSIDDataRow(DataRowBuilder pBuilder, string pLogSource)
            : base(pBuilder, pLogSource)
        {
        }
    }
}
