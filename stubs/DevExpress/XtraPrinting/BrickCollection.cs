// Stand-in for DevExpress BrickCollection: only the members this code calls.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
    public class BrickCollection : List<Brick>
    {
    }
}
