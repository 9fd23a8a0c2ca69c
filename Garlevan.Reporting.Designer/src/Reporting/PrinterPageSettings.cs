using System;
using System.Xml.Serialization;

namespace Garlevan.Reporting.Designer
{
    /// <summary>
    /// Page setup kept with a workspace or report layout: margins in hundredths of an inch (-1 means
    /// unset, so the report keeps its own), paper size, paper source and orientation. Every property is
    /// an XML attribute, so the object saves as a single element.
    /// </summary>
    public class PrinterPageSettings
    {
        [XmlAttribute] public int MarginTop { get; set; } = -1;
        [XmlAttribute] public int MarginBottom { get; set; } = -1;
        [XmlAttribute] public int MarginLeft { get; set; } = -1;
        [XmlAttribute] public int MarginRight { get; set; } = -1;
        [XmlAttribute] public string PaperSizeName { get; set; }
        [XmlAttribute] public int PaperSizeWidth { get; set; }
        [XmlAttribute] public int PaperSizeHeight { get; set; }
        [XmlAttribute] public string PaperSource { get; set; }
        [XmlAttribute] public bool Landscape { get; set; }

        public override bool Equals(Object obj)
        {
            var p = obj as PrinterPageSettings;
            return p != null && p.MarginTop == MarginTop && p.MarginBottom == MarginBottom && p.MarginLeft == MarginLeft
                && p.MarginRight == MarginRight && p.PaperSizeName == PaperSizeName && p.PaperSizeWidth == PaperSizeWidth
                && p.PaperSizeHeight == PaperSizeHeight && p.PaperSource == PaperSource && p.Landscape == Landscape;
        }

        public Object Clone()
        {
            return MemberwiseClone();
        }
    }
}
