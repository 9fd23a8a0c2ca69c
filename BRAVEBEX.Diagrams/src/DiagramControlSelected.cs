using System;
using System.Windows.Forms;

namespace BRAVEBEX.Diagrams
{
    /// <summary>
    /// An object has been selected
    /// </summary>
    /// <param name="e">the control containing the object</param>
    public delegate void DiagramControlSelected(Object sender, DiagramControlSelectedEventArgs e);
}
