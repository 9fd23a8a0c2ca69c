/*
 * Printing text brick that also carries a completion cell's data and the colour and width of a
 * diagonal; all three are set only by the constructor and are read-only afterwards.
 */
using DevExpress.XtraPrinting;
using System.Drawing;
using Proteus.Data;

namespace Proteus.Reporting {
    public class CompletionTextBrick : TextBrick {
        public CompletionCellData CompletionCellData { get; private set; }
        public Color DiagonalColor { get; private set; }
        public int DiagonalWidth { get; private set; }
        public CompletionTextBrick(CompletionCellData pCompletionCellData, Color pDiagonalColor, int pDiagonalWidth) {
            this.CompletionCellData = pCompletionCellData;
            this.DiagonalColor = pDiagonalColor;
            this.DiagonalWidth = pDiagonalWidth;
        }
    }
}
