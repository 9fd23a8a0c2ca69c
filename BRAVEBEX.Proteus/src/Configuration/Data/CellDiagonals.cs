/*
 * Diagonal lines drawn in a cell: None, Up, Down, or both as Cross.
 */
using PString = DevExpress.XtraPrinting.PropertyString;

namespace BRAVEBEX.Proteus.Configuration.Data
{
    public enum CellDiagonals
    {
        None,
        Up,
        Down,
        Cross
    }
}
