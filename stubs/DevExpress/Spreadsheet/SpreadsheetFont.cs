// Stand-in for DevExpress SpreadsheetFont: only the members this code calls.
using System;
using System.Drawing;
using ClosedXML.Excel;

namespace DevExpress.Spreadsheet
{
    // Reads one font and writes another (a range reads its top-left cell's and writes all its cells').
    public class SpreadsheetFont
    {
        readonly Func<IXLFont> read, write;
        internal SpreadsheetFont(Func<IXLFont> read, Func<IXLFont> write) { this.read = read; this.write = write; }
        public string Name { get => read().FontName; set => write().FontName = value; }
        public double Size { get => read().FontSize; set => write().FontSize = value; }
        public bool Bold { get => read().Bold; set => write().Bold = value; }
        public bool Italic { get => read().Italic; set => write().Italic = value; }
        public bool Strikethrough { get => read().Strikethrough; set => write().Strikethrough = value; }
        public Color Color { get => Range.ToColor(read().FontColor); set => write().FontColor = XLColor.FromColor(value); }
        public UnderlineType UnderlineType
        {
            get => (UnderlineType)Enum.Parse(typeof(UnderlineType), read().Underline.ToString());
            set => write().Underline = (XLFontUnderlineValues)Enum.Parse(typeof(XLFontUnderlineValues), value.ToString());
        }
        public SpreadsheetFontStyle FontStyle
        {
            get => (SpreadsheetFontStyle)((Bold ? 1 : 0) + (Italic ? 2 : 0));
            set { Bold = value == SpreadsheetFontStyle.Bold || value == SpreadsheetFontStyle.BoldItalic; Italic = value == SpreadsheetFontStyle.Italic || value == SpreadsheetFontStyle.BoldItalic; }
        }
    }
}
