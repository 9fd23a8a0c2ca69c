using DevExpress.XtraPrinting;

namespace Proteus.Reporting
{
    /// <summary>
    /// One cell of the completion matrix (CompletionXRControl): holds the bricks of the cell at
    /// row Row, column Column.
    /// </summary>
    public class CellPanel : TextBrick
    {
        public int Row { get; private set; }
        public int Column { get; private set; }
        public string Name { get; private set; }

        public CellPanel(int pRow, int pColumn)
        {
            Row = pRow;
            Column = pColumn;
            Name = string.Format("Cell({0},{1})", pRow, pColumn);
        }
    }
}
