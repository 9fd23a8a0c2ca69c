/*
 * Declares a delegate type for handlers that take an object sender and ShowToolTipEventArgs.
 */
using System;

namespace BRAVEBEX.Diagrams.AreaOverlay
{
    public delegate void ShowToolTipEvent(Object sender,ShowToolTipEventArgs e);
}
