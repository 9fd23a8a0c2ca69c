/*
 * Holds the editable text, font and alignment settings for a report's page header and footer, and
 * converts them to and from a DevExpress PageHeaderFooter. ToDXHeaderFooter sends each side
 * through SetPageArea, which builds a Font and fills three content slots. FromDXHeaderFooter reads
 * those slots back by position. The title overload runs the plain conversion first and then
 * substitutes a title placeholder. Instances also round-trip through XML strings with every
 * property written as an attribute, and Equals and Clone cover all twenty properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DevExpress.XtraPrinting;

namespace Garlevan.Reporting.Designer
{
    public class ReportHeaderFooter
    {
        /// <summary>
        /// Left, middle and right text become Content entries 0, 1 and 2 of the header PageArea, so
        /// this order must match the positional reads in FromDXHeaderFooter.
        /// </summary>
        [Description("The left section of header")]
        [DisplayName("Header Left")]
        [XmlAttribute]
        [Category("Header")]
        public string HeaderLeft { get; set; }

        /// <summary>
        /// The lock flags are compared, cloned and serialized, but they are not passed to
        /// PageHeaderFooter, and FromDXHeaderFooter leaves them false.
        /// </summary>
        [Description("End user lock for the left section of header")]
        [DisplayName("Lock Header Left")]
        [XmlAttribute]
        [Category("Header")]
        public bool HeaderLeftLock { get; set; }

        [Description("The middle section of header")]
        [DisplayName("Header Middle")]
        [XmlAttribute]
        [Category("Header")]
        public string HeaderMiddle { get; set; }

        [Description("End user lock for the middle section of header")]
        [DisplayName("Lock Header Middle")]
        [XmlAttribute]
        [Category("Header")]
        public bool HeaderMiddleLock { get; set; }

        [Description("The right section of header")]
        [DisplayName("Header Right")]
        [XmlAttribute]
        [Category("Header")]
        public string HeaderRight { get; set; }

        [Description("End user lock for the right section of header")]
        [DisplayName("Lock Header Right")]
        [XmlAttribute]
        [Category("Header")]
        public bool HeaderRightLock { get; set; }

        /// <summary>
        /// A null or empty name keeps the PageArea's existing font name during conversion.
        /// </summary>
        [Description("Fontname for all header items")]
        [DisplayName("Header FontName")]
        [XmlAttribute]
        [Category("Header")]
        public string HeaderFontName { get; set; }

        /// <summary>
        /// Zero or negative values keep the PageArea's existing size; otherwise the value is
        /// narrowed to float for the Font.
        /// </summary>
        [Description("Fontsize for all header items")]
        [DisplayName("Header FontSize")]
        [XmlAttribute]
        [Category("Header")]
        public double HeaderFontSize { get; set; }

        /// <summary>
        /// Must be empty or a FontStyle name that Enum.Parse accepts, such as "Bold" or "Bold,
        /// Italic"; matching is case-sensitive, and an unknown name throws during conversion.
        /// </summary>
        [Description("Fontstyle for all header items")]
        [DisplayName("Header FontStyle")]
        [XmlAttribute]
        [Category("Header")]
        public string HeaderFontStyle { get; set; }

        /// <summary>
        /// Copied to the PageArea's LineAlignment during conversion and read back from it by
        /// FromDXHeaderFooter.
        /// </summary>
        [Description("Vertical alignment for all header items")]
        [DisplayName("Header VerticalAlign")]
        [XmlAttribute]
        [Category("Header")]
        public BrickAlignment HeaderVerticalAlign { get; set; }

        /// <summary>
        /// Footer fields follow the same rules as the header fields and feed the footer PageArea
        /// through the same SetPageArea call.
        /// </summary>
        [Description("The left section of footer")]
        [DisplayName("Footer Left")]
        [XmlAttribute]
        [Category("Footer")]
        public string FooterLeft { get; set; }

        [Description("End user lock for left section of footer")]
        [DisplayName("Lock Footer Left")]
        [XmlAttribute]
        [Category("Footer")]
        public bool FooterLeftLock { get; set; }

        [Description("The middle section of footer")]
        [DisplayName("Footer Middle")]
        [XmlAttribute]
        [Category("Footer")]
        public string FooterMiddle { get; set; }

        [Description("End user lock for middle section of footer")]
        [DisplayName("Lock Footer Middle")]
        [XmlAttribute]
        [Category("Footer")]
        public bool FooterMiddleLock { get; set; }

        [Description("The right section of footer")]
        [DisplayName("Footer Right")]
        [XmlAttribute]
        [Category("Footer")]
        public string FooterRight { get; set; }

        [Description("End user lock for  right section of footer")]
        [DisplayName("LockFooter Right")]
        [XmlAttribute]
        [Category("Footer")]
        public bool FooterRightLock { get; set; }

        [Description("Fontname for all footer items")]
        [DisplayName("Footer FontName")]
        [XmlAttribute]
        [Category("Footer")]
        public string FooterFontName { get; set; }

        [Description("Fontsize for all footer items")]
        [DisplayName("Footer FontSize")]
        [XmlAttribute]
        [Category("Footer")]
        public double FooterFontSize { get; set; }

        [Description("Fontstyle for all footer items")]
        [DisplayName("Footer FontStyle")]
        [XmlAttribute]
        [Category("Footer")]
        public string FooterFontStyle { get; set; }

        [Description("Vertical alignment for all footer items")]
        [DisplayName("Footer VerticalAlign")]
        [XmlAttribute]
        [Category("Footer")]
        public BrickAlignment FooterVerticalAlign { get; set; }


        /// <summary>
        /// Compares every property with ==, which is ordinal value equality for strings and exact
        /// equality for the double font sizes, so 10 and 10.0000001 differ. Any object that is not
        /// a ReportHeaderFooter, including null, is unequal.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var retVal = false;
            var rHeaderFooter = obj as ReportHeaderFooter;

            if (rHeaderFooter == null)
                return false;

            retVal = rHeaderFooter.HeaderLeft == HeaderLeft &&
                     rHeaderFooter.HeaderLeftLock == HeaderLeftLock &&
                     rHeaderFooter.HeaderMiddle == HeaderMiddle &&
                     rHeaderFooter.HeaderMiddleLock == HeaderMiddleLock &&
                     rHeaderFooter.HeaderRight == HeaderRight &&
                     rHeaderFooter.HeaderRightLock == HeaderRightLock &&
                     rHeaderFooter.HeaderFontName == HeaderFontName &&
                     rHeaderFooter.HeaderFontSize == HeaderFontSize &&
                     rHeaderFooter.HeaderFontStyle == HeaderFontStyle &&
                     rHeaderFooter.HeaderVerticalAlign == HeaderVerticalAlign &&
                     rHeaderFooter.FooterLeft == FooterLeft &&
                     rHeaderFooter.FooterLeftLock == FooterLeftLock &&
                     rHeaderFooter.FooterMiddle == FooterMiddle &&
                     rHeaderFooter.FooterMiddleLock == FooterMiddleLock &&
                     rHeaderFooter.FooterRight == FooterRight &&
                     rHeaderFooter.FooterRightLock == FooterRightLock &&
                     rHeaderFooter.FooterFontName == FooterFontName &&
                     rHeaderFooter.FooterFontSize == FooterFontSize &&
                     rHeaderFooter.FooterFontStyle == FooterFontStyle &&
                     rHeaderFooter.FooterVerticalAlign == FooterVerticalAlign;

            return retVal;
        }

        /// <summary>
        /// Strings are immutable and the other properties are value types, so changing the copy's
        /// properties never affects the source.
        /// </summary>
        public Object Clone()
        {
            return new ReportHeaderFooter
            {
                HeaderLeft = HeaderLeft,
                HeaderLeftLock = HeaderLeftLock,
                HeaderMiddle = HeaderMiddle,
                HeaderMiddleLock = HeaderMiddleLock,
                HeaderRight = HeaderRight,
                HeaderRightLock = HeaderRightLock,
                HeaderFontName = HeaderFontName,
                HeaderFontSize = HeaderFontSize,
                HeaderFontStyle = HeaderFontStyle,
                HeaderVerticalAlign = HeaderVerticalAlign,
                FooterLeft = FooterLeft,
                FooterLeftLock = FooterLeftLock,
                FooterMiddle = FooterMiddle,
                FooterMiddleLock = FooterMiddleLock,
                FooterRight = FooterRight,
                FooterRightLock = FooterRightLock,
                FooterFontName = FooterFontName,
                FooterFontSize = FooterFontSize,
                FooterFontStyle = FooterFontStyle,
                FooterVerticalAlign = FooterVerticalAlign
            };
        }

        /// <summary>
        /// Starts from a new PageHeaderFooter, so an empty font name or a non-positive font size
        /// falls back to that object's default font.
        /// </summary>
        public PageHeaderFooter ToDXHeaderFooter()
        {
            var retVal = new PageHeaderFooter();
            var rHeaderFooter = this;

            if (rHeaderFooter != null)
            {
                SetPageArea(retVal.Header, rHeaderFooter.HeaderFontName, rHeaderFooter.HeaderFontSize, rHeaderFooter.HeaderFontStyle,
                    rHeaderFooter.HeaderLeft, rHeaderFooter.HeaderMiddle, rHeaderFooter.HeaderRight, rHeaderFooter.HeaderVerticalAlign);
                SetPageArea(retVal.Footer, rHeaderFooter.FooterFontName, rHeaderFooter.FooterFontSize, rHeaderFooter.FooterFontStyle,
                    rHeaderFooter.FooterLeft, rHeaderFooter.FooterMiddle, rHeaderFooter.FooterRight, rHeaderFooter.FooterVerticalAlign);
            }

            return retVal;
        }

        /// <summary>
        /// Replaces the area's Font with one built from the given settings and appends the three
        /// slots to Content. For example, an empty pFont, pFontSize 10 and pFontStyle "Italic" give
        /// the area's current font family at size 10 in italic.
        /// </summary>
        private static void SetPageArea(PageArea pArea, string pFont, double pFontSize, string pFontStyle,
                                        string pContentLeft, string pContentMiddle, string pContentRight, BrickAlignment pVerticalAlign)
        {

            var fontStyle = FontStyle.Regular;
            // An empty style gives Regular rather than keeping the area's current style, unlike
            // name and size.
            if (!string.IsNullOrEmpty(pFontStyle))
                fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), pFontStyle);

            // These are read before the Font is replaced below, so they hold the area's current
            // font as the fallback.
            var headerfontname = pArea.Font.Name;
            var headerfontsize = pArea.Font.Size;

            if (!string.IsNullOrEmpty(pFont))
                headerfontname = pFont;

            if (pFontSize > 0)
                headerfontsize = (float)pFontSize;

            pArea.Font = new Font(headerfontname, headerfontsize, fontStyle);
            // AddRange appends, so on a new PageHeaderFooter the slots land at indexes 0, 1 and 2,
            // where FromDXHeaderFooter expects them.
            pArea.Content.AddRange(new[] { pContentLeft, pContentMiddle, pContentRight });
            pArea.LineAlignment = pVerticalAlign;
        }

        /// <summary>
        /// Reads both areas by position: Content entries 0 to 2 map to left, middle and right,
        /// missing entries become null, and entries past the third are ignored.
        /// Font.Style.ToString() gives names such as "Bold, Italic" that SetPageArea can parse
        /// back.
        /// </summary>
        public static ReportHeaderFooter FromDXHeaderFooter(PageHeaderFooter pHeaderFooter)
        {
            var retVal = new ReportHeaderFooter();

            // Footer
            retVal.FooterFontName = pHeaderFooter.Footer.Font.Name;
            retVal.FooterFontSize = pHeaderFooter.Footer.Font.Size;
            retVal.FooterFontStyle = pHeaderFooter.Footer.Font.Style.ToString();
            retVal.FooterLeft = pHeaderFooter.Footer.Content.Count > 0 ? pHeaderFooter.Footer.Content[0] : null;
            retVal.FooterMiddle = pHeaderFooter.Footer.Content.Count > 1 ? pHeaderFooter.Footer.Content[1] : null;
            retVal.FooterRight = pHeaderFooter.Footer.Content.Count > 2 ? pHeaderFooter.Footer.Content[2] : null;
            retVal.FooterVerticalAlign = pHeaderFooter.Footer.LineAlignment;

            // Header
            retVal.HeaderFontName = pHeaderFooter.Header.Font.Name;
            retVal.HeaderFontSize = pHeaderFooter.Header.Font.Size;
            retVal.HeaderFontStyle = pHeaderFooter.Header.Font.Style.ToString();
            retVal.HeaderLeft = pHeaderFooter.Header.Content.Count > 0 ? pHeaderFooter.Header.Content[0] : null;
            retVal.HeaderMiddle = pHeaderFooter.Header.Content.Count > 1 ? pHeaderFooter.Header.Content[1] : null;
            retVal.HeaderRight = pHeaderFooter.Header.Content.Count > 2 ? pHeaderFooter.Header.Content[2] : null;
            retVal.HeaderVerticalAlign = pHeaderFooter.Header.LineAlignment;

            return retVal;
        }

        /// <summary>
        /// Converts first, then replaces each case-sensitive "[Title]" in every header and footer
        /// slot with pTitle; for example, "Report: [Title]" with pTitle "Sales" becomes "Report:
        /// Sales".
        /// </summary>
        public PageHeaderFooter ToDXHeaderFooter(string pTitle)
        {
            PageHeaderFooter hdrfooter = ToDXHeaderFooter();

            // Replace Title Text in the Footer
            for (var i = 0; i < hdrfooter.Footer.Content.Count; i++)
            {
                var line = hdrfooter.Footer.Content[i];
                // Null slots become empty strings, so no slot in the returned content is null.
                if (line == null) line = "";
                hdrfooter.Footer.Content[i] = line.Replace("[Title]", pTitle);
            }

            // Replace Title Text in the Header
            for (var i = 0; i < hdrfooter.Header.Content.Count; i++)
            {
                var line = hdrfooter.Header.Content[i];
                if (line == null) line = "";
                hdrfooter.Header.Content[i] = line.Replace("[Title]", pTitle);
            }

            return hdrfooter;
        }

        /// <summary>
        /// Save the report header/footer to a string that can be stored as an object 
        /// in the Internal Repository
        /// </summary>
        /// <returns></returns>
        public string SaveReportHeaderFooterToString()
        {
            var xmlString = "";
            // get an XMl Serializer based on this type
            var serializer = new XmlSerializer(GetType());
            // The MemoryStream holds the serializer output so it can be read back as text.
            var stream = new MemoryStream();
            // Save to the Memory Stream
            serializer.Serialize(stream, this);
            // Serialize leaves the position at the end of the stream, so without this rewind
            // ReadToEnd would return an empty string.
            stream.Seek(0, SeekOrigin.Begin);
            // The reader's default encoding detection consumes any byte order mark the serializer
            // wrote, so it does not appear in the string.
            var outputstram = new StreamReader(stream);
            xmlString = outputstram.ReadToEnd();
            stream.Close();
            return xmlString;
        }

        /// <summary>
        /// Load the Report Header/Footer from a string stored as an object 
        /// in the Repository
        /// </summary>
        /// <returns></returns>
        public static ReportHeaderFooter CreateReportHeaderFooterFromString(string pReportHeaderFooter)
        {
            // Null or empty input returns null rather than a default instance, and malformed XML
            // makes Deserialize throw an InvalidOperationException.
            if (!string.IsNullOrEmpty(pReportHeaderFooter))
            {
                var retVal = new ReportHeaderFooter();

                var serializer = new XmlSerializer(typeof(ReportHeaderFooter));
                var em = new System.Text.UTF8Encoding();
                // The string is encoded back to UTF-8 bytes for the XmlReader. Attributes missing
                // from the XML leave their properties at type defaults: null, false, 0 or the
                // enum's zero value.
                var readstring = new MemoryStream(em.GetBytes(pReportHeaderFooter));
                retVal = (ReportHeaderFooter)serializer.Deserialize(XmlReader.Create(readstring));
                return retVal;
            }
            return null;
        }

    }
}
