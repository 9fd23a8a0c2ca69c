namespace BRAVEBEX.Diagrams
{
    /// <summary>
    /// Base interface for all diagram controls
    /// </summary>
    public interface IDiagramControl
    {
        DiagramObject DiagramObject { get; set; }
        object DataItem { get; set; }
        /// <summary>
        /// Applies the given zoom level to the control.
        /// </summary>
        void Zoom(float pZoomLevel);
    }
}
