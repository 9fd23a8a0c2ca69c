/*
 * Row type that RefreshPDSTable creates; it passes the builder and log source to CanUpdateDataRow.
 */
namespace BRAVEBEX.Proteus.Data.Data
{
    public class RefreshPDSTableRow : CanUpdateDataRow
    {
        public RefreshPDSTableRow(System.Data.DataRowBuilder pBuilder, string pLogSource) : base(pBuilder, pLogSource)
        {
        }
    }
}
