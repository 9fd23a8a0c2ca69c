// Stand-in for DevExpress Palette: only the members this code calls.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.XtraCharts
{
    public class Palette : ChartElementNamed
    {
        readonly List<PaletteEntry> entries;
        public Palette(string name, params Color[] colors) : base(name) { entries = colors.Select(c => new PaletteEntry(c)).ToList(); }
        public int Count => entries.Count;
        public PaletteEntry this[int index] => entries[index];
    }
}
