namespace BRAVEBEX.Proteus.Configuration.Editors
{
    /// <summary>
    /// The grid that holds the editors of grid based dialogs and data layouts; the button editors inside it fill their
    /// expressions from its focused row.
    /// </summary>
    public class QSGridControl : DevExpress.XtraGrid.GridControl
    {
    }
}
