// Stand-in for DevExpress PaletteRepository: only the members this code calls.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>Named palettes; holds one "Default" palette of plain colours.</summary>
    public class PaletteRepository
    {
        readonly Dictionary<string, Palette> palettes = new Dictionary<string, Palette>
        {
            ["Default"] = new Palette("Default", Color.SteelBlue, Color.IndianRed, Color.OliveDrab, Color.SlateBlue, Color.DarkCyan, Color.Orange, Color.SaddleBrown, Color.Gray)
        };
        public Palette this[string name] => palettes.TryGetValue(name ?? "", out Palette p) ? p : palettes["Default"];
    }
}
