// Stand-in for DevExpress PrintingSystemBase: only the members this code calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.Native;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace DevExpress.XtraPrinting
{
    // Holds the created pages and writes them out in a plain own rendering: the text formats list each
    // page's text bricks line by line (bricks of one line from left to right), PDF and images place the
    // bricks on their pages.
    public class PrintingSystemBase : Component, IWaitIndicator
    {
        public PageList Pages { get; } = new PageList();
        public Document Document { get; } = new Document();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public Watermark Watermark { get; } = new Watermark();
        public T GetService<T>() where T : class => this as T;
        object IWaitIndicator.TryShow(string description) => description;
        bool IWaitIndicator.TryHide(object token) => true;
        public void ClearContent() => Pages.Clear();

        // The visual bricks of a page with their page rectangles, each parent before its children.
        public static IEnumerable<KeyValuePair<VisualBrick, RectangleF>> GetBricks(Page page) => Flatten(page.Bricks, page.Origin);
        static IEnumerable<KeyValuePair<VisualBrick, RectangleF>> Flatten(BrickCollection bricks, PointF offset)
        {
            foreach (Brick b in bricks)
            {
                var r = b.Rect; r.Offset(offset);
                if (b is VisualBrick vb) yield return new KeyValuePair<VisualBrick, RectangleF>(vb, r);
                foreach (var c in Flatten(b.Bricks, r.Location)) yield return c;
            }
        }
        // The text bricks of a page grouped into lines by their top edge.
        public static List<List<VisualBrick>> GetLines(Page page) =>
            GetBricks(page).Where(p => p.Key is TextBrick || !string.IsNullOrEmpty(p.Key.Text)).GroupBy(p => (int)Math.Round(p.Value.Y)).OrderBy(g => g.Key)
                .Select(g => g.OrderBy(p => p.Value.X).Select(p => p.Key).ToList()).ToList();
        IEnumerable<List<VisualBrick>> AllLines => Pages.SelectMany(GetLines);
        static bool TryNumber(string s, out double d) => double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d);
        static string Enc(string s) => System.Net.WebUtility.HtmlEncode(s ?? "");
        static string Inv(FormattableString s) => FormattableString.Invariant(s);

        public void ExportToText(string filePath) => File.WriteAllText(filePath, JoinLines("\t", false), Encoding.UTF8);
        public void ExportToCsv(string filePath) => ExportToCsv(filePath, ExportOptions.Csv);
        public void ExportToCsv(string filePath, CsvExportOptions options) => File.WriteAllText(filePath, JoinLines(options.Separator, true), options.Encoding);
        string JoinLines(string separator, bool quote)
        {
            var sb = new StringBuilder();
            foreach (var line in AllLines)
                sb.AppendLine(string.Join(separator, line.Select(b => !quote || !(b.Text.Contains(separator) || b.Text.Contains("\"") || b.Text.Contains("\n")) ? b.Text : "\"" + b.Text.Replace("\"", "\"\"") + "\"")));
            return sb.ToString();
        }

        /// <summary>
        /// Each page becomes a bare table of brick texts with no fonts, colours or positions,
        /// unlike DevExpress, whose HTML export keeps the document's look.
        /// </summary>
        public void ExportToHtml(string filePath) => File.WriteAllText(filePath, GetHtml(), new UTF8Encoding(false));
        public void ExportToMht(string filePath) => File.WriteAllText(filePath, "MIME-Version: 1.0\r\nContent-Type: multipart/related; boundary=\"NextPart\"\r\n\r\n--NextPart\r\nContent-Type: text/html; charset=\"utf-8\"\r\nContent-Transfer-Encoding: 8bit\r\nContent-Location: file:///document.htm\r\n\r\n" + GetHtml() + "\r\n--NextPart--\r\n", new UTF8Encoding(false));
        string GetHtml()
        {
            var sb = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + Enc(Document.Name) + "</title></head><body>\n");
            for (int i = 0; i < Pages.Count; i++)
            {
                sb.Append(i > 0 ? "<table style=\"page-break-before:always\">\n" : "<table>\n");
                foreach (var line in GetLines(Pages[i])) sb.Append("<tr>" + string.Concat(line.Select(b => "<td>" + Enc(b.Text) + "</td>")) + "</tr>\n");
                sb.Append("</table>\n");
            }
            return sb.Append("</body></html>\n").ToString();
        }

        /// <summary>
        /// Every text is set in 9-point Arial (\fs18 counts half-points), with each line written as
        /// tab-separated text ending in \par. DevExpress's RTF export keeps the bricks' own fonts
        /// and layout instead.
        /// </summary>
        public void ExportToRtf(string filePath)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\fs18 ");
            for (int i = 0; i < Pages.Count; i++)
            {
                if (i > 0) sb.Append(@"\page ");
                foreach (var line in GetLines(Pages[i]))
                    sb.Append(string.Join(@"\tab ", line.Select(b => string.Concat(b.Text.Select(c => c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? @"\u" + (short)c + "?" : c == '\n' ? @"\line " : c.ToString()))))).Append(@"\par ");
            }
            File.WriteAllText(filePath, sb.Append("}").ToString(), Encoding.ASCII);
        }

        public void ExportToXls(string filePath) => ExportToXls(filePath, ExportOptions.Xls);
        // Excel's XML spreadsheet format.
        public void ExportToXls(string filePath, XlsExportOptions options)
        {
            // The output is never the binary Excel 97-2003 workbook that DevExpress writes for
            // XLS. A text that parses as a number in the current culture becomes a Number cell.
            var sb = new StringBuilder("<?xml version=\"1.0\"?>\n<?mso-application progid=\"Excel.Sheet\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n<Worksheet ss:Name=\"" + Enc(options.SheetName) + "\"><Table>\n");
            foreach (var line in AllLines)
                sb.Append("<Row>" + string.Concat(line.Select(b => TryNumber(b.Text, out double d) ? "<Cell><Data ss:Type=\"Number\">" + d.ToString(CultureInfo.InvariantCulture) + "</Data></Cell>" : "<Cell><Data ss:Type=\"String\">" + Enc(b.Text) + "</Data></Cell>")) + "</Row>\n");
            File.WriteAllText(filePath, sb.Append("</Table></Worksheet></Workbook>\n").ToString(), new UTF8Encoding(false));
        }

        public void ExportToXlsx(string filePath) => ExportToXlsx(filePath, ExportOptions.Xlsx);
        /// <summary>
        /// A cell's type comes only from whether its text parses as a number in the current
        /// culture, so a text such as 007 is stored as 7. DevExpress instead keeps each brick's own
        /// value and format.
        /// </summary>
        public void ExportToXlsx(string filePath, XlsxExportOptions options)
        {
            using (var doc = SpreadsheetDocument.Create(filePath, SpreadsheetDocumentType.Workbook))
            {
                var wb = doc.AddWorkbookPart();
                wb.Workbook = new X.Workbook();
                var ws = wb.AddNewPart<WorksheetPart>();
                var data = new X.SheetData();
                uint r = 0;
                foreach (var line in AllLines)
                {
                    var row = new X.Row { RowIndex = ++r };
                    int c = 0;
                    foreach (var b in line)
                        row.Append(TryNumber(b.Text, out double d)
                            ? new X.Cell { CellReference = ColumnName(c++) + r, DataType = X.CellValues.Number, CellValue = new X.CellValue(d.ToString(CultureInfo.InvariantCulture)) }
                            : new X.Cell(new X.InlineString(new X.Text(b.Text) { Space = SpaceProcessingModeValues.Preserve })) { CellReference = ColumnName(c++) + r, DataType = X.CellValues.InlineString });
                    data.Append(row);
                }
                ws.Worksheet = new X.Worksheet(data);
                wb.Workbook.AppendChild(new X.Sheets(new X.Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = options.SheetName }));
            }
        }
        public static string ColumnName(int index) => index < 26 ? ((char)('A' + index)).ToString() : ColumnName(index / 26 - 1) + (char)('A' + index % 26);

        public void ExportToPdf(string filePath) { using (var s = File.Create(filePath)) ExportToPdf(s); }
        // A plain PDF: Helvetica texts (clipped to their bricks, as the preview draws them), background fills, borders and JPEG images at the bricks' places.
        public void ExportToPdf(Stream stream)
        {
            // Text goes out as Windows-1252 bytes in the standard Helvetica font. As a result,
            // brick fonts are lost and characters outside that code page do not come out as
            // themselves, unlike DevExpress, which embeds the fonts used.
            var enc = Encoding.GetEncoding(1252);
            Func<string, byte[]> B = enc.GetBytes;
            var objs = new List<byte[]> { null, null, B("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>") };
            var kids = new List<string>();
            foreach (var page in Pages.Count > 0 ? Pages : new List<Page> { new Page() })
            {
                float k = 72f / page.Dpi, h = page.PageSize.Height * k;
                int pageNo = objs.Count + 1;
                objs.Add(null);
                var content = new StringBuilder();
                var xobjs = new StringBuilder();
                foreach (var p in GetBricks(page))
                {
                    VisualBrick b = p.Key;
                    RectangleF r = new RectangleF(p.Value.X * k, h - p.Value.Bottom * k, p.Value.Width * k, p.Value.Height * k);
                    if (b.BackColor.A > 0 && b.BackColor.ToArgb() != Color.White.ToArgb())
                        content.Append(Inv($"{b.BackColor.R / 255f:0.###} {b.BackColor.G / 255f:0.###} {b.BackColor.B / 255f:0.###} rg {r.X:0.##} {r.Y:0.##} {r.Width:0.##} {r.Height:0.##} re f 0 g\n"));
                    if (b is ImageBrick ib && ib.Image != null)
                    {
                        byte[] jpg;
                        using (var ms = new MemoryStream()) { using (var bmp = new Bitmap(ib.Image)) bmp.Save(ms, ImageFormat.Jpeg); jpg = ms.ToArray(); }
                        objs.Add(B($"<< /Type /XObject /Subtype /Image /Width {ib.Image.Width} /Height {ib.Image.Height} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length {jpg.Length} >>\nstream\n").Concat(jpg).Concat(B("\nendstream")).ToArray());
                        xobjs.Append($"/I{objs.Count} {objs.Count} 0 R ");
                        content.Append(Inv($"q {r.Width:0.##} 0 0 {r.Height:0.##} {r.X:0.##} {r.Y:0.##} cm /I{objs.Count} Do Q\n"));
                    }
                    if (b.Sides != BorderSide.None && b.BorderWidth > 0)
                        content.Append(Inv($"0.5 w {r.X:0.##} {r.Y:0.##} {r.Width:0.##} {r.Height:0.##} re S\n"));
                    if (!string.IsNullOrEmpty(b.Text))
                    {
                        float size = b.Style.Font.SizeInPoints, y = h - p.Value.Y * k - size;
                        content.Append(r.Width > 0 && r.Height > 0 ? Inv($"q {r.X:0.##} {r.Y:0.##} {r.Width:0.##} {r.Height:0.##} re W n\n") : "q\n");
                        foreach (string line in b.Text.Replace("\r", "").Split('\n'))
                        {
                            string t = string.Concat(line.Select(c => c == '(' || c == ')' || c == '\\' ? "\\" + c : c.ToString()));
                            content.Append(Inv($"BT /F1 {size:0.##} Tf {r.X + 1:0.##} {y:0.##} Td (")).Append(t).Append(") Tj ET\n");
                            y -= size * 1.2f;
                        }
                        content.Append("Q\n");
                    }
                }
                string mark = PdfWatermark(page.Watermark, page.PageSize.Width * k, h);
                if (page.Watermark?.ShowBehind == true) content.Insert(0, mark); else content.Append(mark);
                byte[] data = B(content.ToString());
                objs.Add(B($"<< /Length {data.Length} >>\nstream\n").Concat(data).Concat(B("\nendstream")).ToArray());
                objs[pageNo - 1] = B(Inv($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {page.PageSize.Width * k:0.##} {h:0.##}] /Resources << /Font << /F1 3 0 R >> /XObject << {xobjs} >> >> /Contents {objs.Count} 0 R >>"));
                kids.Add(pageNo + " 0 R");
            }
            objs[0] = B("<< /Type /Catalog /Pages 2 0 R >>");
            objs[1] = B($"<< /Type /Pages /Kids [{string.Join(" ", kids)}] /Count {kids.Count} >>");
            var w = new MemoryStream();
            Action<string> W = s => { var x = B(s); w.Write(x, 0, x.Length); };
            W("%PDF-1.4\n");
            var offsets = new List<long>();
            for (int i = 0; i < objs.Count; i++)
            {
                offsets.Add(w.Position);
                W($"{i + 1} 0 obj\n");
                w.Write(objs[i], 0, objs[i].Length);
                W("\nendobj\n");
            }
            long xref = w.Position;
            W($"xref\n0 {objs.Count + 1}\n0000000000 65535 f \n");
            foreach (long o in offsets) W($"{o:D10} 00000 n \n");
            W($"trailer\n<< /Size {objs.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            w.WriteTo(stream);
        }

        // The watermark text in its colour lightened by its transparency, each line centred on the page.
        static string PdfWatermark(Watermark w, float width, float height)
        {
            if (string.IsNullOrEmpty(w?.Text)) return "";
            float size = w.Font.SizeInPoints, t = w.TextTransparency / 255f;
            Func<byte, float> c = v => (v + (255 - v) * t) / 255f;
            string[] lines = w.Text.Replace("\r", "").Split('\n');
            var sb = new StringBuilder(Inv($"{c(w.ForeColor.R):0.###} {c(w.ForeColor.G):0.###} {c(w.ForeColor.B):0.###} rg\n"));
            float y = (height + lines.Length * size * 1.2f) / 2 - size;
            foreach (string line in lines)
            {
                sb.Append(Inv($"BT /F1 {size:0.##} Tf {(width - line.Length * size * 0.5f) / 2:0.##} {y:0.##} Td (")).Append(string.Concat(line.Select(ch => ch == '(' || ch == ')' || ch == '\\' ? "\\" + ch : ch.ToString()))).Append(") Tj ET\n");
                y -= size * 1.2f;
            }
            return sb.Append("0 g\n").ToString();
        }

        public void ExportToImage(string filePath) => ExportToImage(filePath, ExportOptions.Image);
        public void ExportToImage(string filePath, ImageFormat format) => ExportToImage(filePath, new ImageExportOptions(format));
        // DifferentFiles writes one file per page with the page number after the file name.
        public void ExportToImage(string filePath, ImageExportOptions options)
        {
            var pages = SelectPages(options.PageRange);
            if (options.ExportMode == ImageExportMode.DifferentFiles)
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
                for (int i = 0; i < pages.Count; i++)
                    using (var bmp = DrawPage(pages[i], options))
                        bmp.Save(Path.Combine(folder, Path.GetFileNameWithoutExtension(filePath) + (i + 1) + Path.GetExtension(filePath)), options.Format);
                return;
            }
            var bitmaps = (pages.Count > 0 ? pages : new List<Page> { new Page() }).Select(p => DrawPage(p, options)).ToList();
            using (var all = new Bitmap(bitmaps.Max(b => b.Width), bitmaps.Sum(b => b.Height)))
            {
                all.SetResolution(options.Resolution, options.Resolution);
                using (var g = Graphics.FromImage(all))
                {
                    int y = 0;
                    foreach (var b in bitmaps) { g.DrawImage(b, 0, y, b.Width, b.Height); y += b.Height; b.Dispose(); }
                }
                // Through a managed stream, so the path is resolved as the other exports resolve theirs.
                using (var s = File.Create(filePath)) all.Save(s, options.Format);
            }
        }
        // Pages from a range such as "1", "2-4" or "1,3"; an empty range selects all pages.
        List<Page> SelectPages(string range)
        {
            if (string.IsNullOrWhiteSpace(range)) return Pages.ToList();
            var result = new List<Page>();
            foreach (string part in range.Split(','))
            {
                string[] ends = part.Split('-');
                int from = int.Parse(ends[0].Trim()), to = ends.Length > 1 ? int.Parse(ends[1].Trim()) : from;
                for (int i = from; i <= to && i <= Pages.Count; i++) if (i >= 1) result.Add(Pages[i - 1]);
            }
            return result;
        }
        public static Bitmap DrawPage(Page page, ImageExportOptions options)
        {
            float k = options.Resolution / page.Dpi;
            var bmp = new Bitmap(Math.Max(1, (int)(page.PageSize.Width * k)), Math.Max(1, (int)(page.PageSize.Height * k)));
            bmp.SetResolution(options.Resolution, options.Resolution);
            using (var g = Graphics.FromImage(bmp))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                g.Clear(Color.White);
                Watermark w = page.Watermark;
                Action mark = () =>
                {
                    if (string.IsNullOrEmpty(w?.Text)) return;
                    using (var font = new Font(w.Font.FontFamily, w.Font.SizeInPoints * options.Resolution / 72f, w.Font.Style, GraphicsUnit.Pixel))
                    using (var br = new SolidBrush(Color.FromArgb(255 - w.TextTransparency, w.ForeColor)))
                    using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                        g.DrawString(w.Text, font, br, new RectangleF(0, 0, bmp.Width, bmp.Height), sf);
                };
                if (w?.ShowBehind == true) mark();
                foreach (var p in GetBricks(page))
                {
                    VisualBrick b = p.Key;
                    var r = new RectangleF(p.Value.X * k, p.Value.Y * k, p.Value.Width * k, p.Value.Height * k);
                    if (b.BackColor.A > 0) using (var br = new SolidBrush(b.BackColor)) g.FillRectangle(br, r);
                    if (b is ImageBrick ib && ib.Image != null) g.DrawImage(ib.Image, r);
                    if (b.Sides != BorderSide.None && b.BorderWidth > 0) using (var pen = new Pen(b.BorderColor, b.BorderWidth * k)) g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                    if (string.IsNullOrEmpty(b.Text)) continue;
                    Font f = b.Style.Font;
                    using (var font = new Font(f.FontFamily, f.SizeInPoints * options.Resolution / 72f, f.Style, GraphicsUnit.Pixel))
                    using (var br = new SolidBrush(b.Style.ForeColor))
                        if (r.Width > 0 && r.Height > 0) g.DrawString(b.Text, font, br, r, b.Style.StringFormat.Value); else g.DrawString(b.Text, font, br, r.Location);
                }
                if (w?.ShowBehind != true) mark();
                if (options.PageBorderWidth > 0) using (var pen = new Pen(options.PageBorderColor, options.PageBorderWidth)) g.DrawRectangle(pen, 0, 0, bmp.Width - 1, bmp.Height - 1);
            }
            return bmp;
        }
    }
}
