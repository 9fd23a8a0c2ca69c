/*
 * Declares a delegate type for handlers that take an object sender and ShapeMouseEventArgs.
 */
using System;

namespace BRAVEBEX.Diagrams.AreaOverlay
{
    public delegate void ShapeMouseHoverEvent(Object sender, ShapeMouseEventArgs e);
}
