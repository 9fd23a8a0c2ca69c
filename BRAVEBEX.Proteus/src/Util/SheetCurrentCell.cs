namespace BRAVEBEX.Proteus.Util
{
    /// <summary>
    /// Cursor for filling a sheet; values start at 1, suggesting one-based sheet indexing.
    /// </summary>
    public class SheetCurrentCell
    {
        public SheetCurrentCell()
        {
            Row = 1;
            Column = 1;
            RowHeight = 1;
           
        }
        public int Row { get; set; }

        public int Column { get; set; }

        /// <summary>
        /// Number of rows the current entry spans.
        /// </summary>
        public int RowHeight { get; set; }
    }
}
