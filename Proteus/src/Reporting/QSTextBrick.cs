/*
 * Adds a rotation angle, 0 by default, to the text brick and shows it under Layout in property
 * grids; this class only stores it.
 */
using DevExpress.XtraPrinting;
using System.ComponentModel;

namespace Proteus.Reporting
{
    public class QSTextBrick : TextBrick
    {
        [Category("Layout")]
        [Browsable(true)]
        public float RotationAngle
        {
            get
            {
                return gRotationAngle;
            }
            set
            {
                gRotationAngle = value;
            }
        }
        float gRotationAngle = 0;
    }
}
