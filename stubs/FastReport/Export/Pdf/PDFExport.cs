// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace FastReport.Export.Pdf
{
    /// <summary>
    /// Writes the prepared pages as a PDF 1.4 file: one page object per page, the machine's
    /// TrueType font embedded as a Type0 (Identity-H) font with a ToUnicode map, so Cyrillic shows
    /// and can be extracted. Without such a font, Helvetica with WinAnsi (non-Latin text as '?').
    /// </summary>
    public class PDFExport : ExportBase
    {
        private const float PtPerPx = 0.75f;

        private sealed class PdfFont
        {
            internal readonly TrueTypeFont Font; // null: standard Helvetica
            internal readonly string Resource, BaseFont;
            internal readonly SortedDictionary<ushort, char> Used = new SortedDictionary<ushort, char>();
            internal int Id;
            internal bool Referenced;

            internal PdfFont(TrueTypeFont font, string resource, string standardName) =>
                (Font, Resource, BaseFont) = (font, resource, font == null ? standardName : font.PostScriptName);

            /// <summary>The text as a PDF string operand: glyph ids in hex, or a literal string.</summary>
            internal string Encode(string text)
            {
                Referenced = true;
                // With no TrueType font on the machine the stub falls back to standard Helvetica
                // with WinAnsi, so characters above 255 come out as '?'; FastReport's PDFExport
                // embeds the text object's own font by default.
                if (Font == null)
                    return "(" + string.Concat(text.Select(c => c == '(' || c == ')' || c == '\\' ? "\\" + c : c < 256 ? c.ToString() : "?")) + ")";
                foreach (char c in text)
                    if (Font.Glyph(c) != 0) Used[Font.Glyph(c)] = c;
                return "<" + string.Concat(text.Select(c => Font.Glyph(c).ToString("X4"))) + ">";
            }
        }

        internal override void Write(IList<PreparedPage> pages, Stream stream)
        {
            // All text uses just two fonts, FontSet's regular and bold, whatever font a text
            // object would have; FastReport's export writes each font that the report's objects
            // actually use, italics and other families included.
            var regular = new PdfFont(FontSet.Regular, "F1", "Helvetica");
            var bold = new PdfFont(FontSet.Bold, "F2", "Helvetica-Bold");
            var contents = pages.Select(page => Content(page, regular, bold)).ToList();
            var fonts = new[] { regular, bold }.Where(f => f.Referenced).ToList();

            var pdf = new PdfWriter(stream);
            pdf.Header();
            int catalog = pdf.Reserve(), pagesId = pdf.Reserve();
            foreach (PdfFont font in fonts) font.Id = pdf.Reserve();
            string resources = "<< /Font << " + string.Concat(fonts.Select(f => "/" + f.Resource + " " + f.Id + " 0 R ")) + ">> >>";
            var kids = new List<int>();
            for (int i = 0; i < pages.Count; i++)
            {
                int contentId = pdf.Reserve(), pageId = pdf.Reserve();
                pdf.Stream(contentId, "", Latin1(contents[i]));
                pdf.Object(pageId, "<< /Type /Page /Parent " + pagesId + " 0 R /MediaBox [0 0 " + N(pages[i].Width * PtPerPx) + " "
                    + N(pages[i].Height * PtPerPx) + "] /Resources " + resources + " /Contents " + contentId + " 0 R >>");
                kids.Add(pageId);
            }
            foreach (PdfFont font in fonts) WriteFont(pdf, font);
            pdf.Object(pagesId, "<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>");
            pdf.Object(catalog, "<< /Type /Catalog /Pages " + pagesId + " 0 R >>");
            pdf.Finish(catalog);
        }

        private static string Content(PreparedPage page, PdfFont regular, PdfFont bold)
        {
            // Page content streams are written with no filter, whereas FastReport's PDFExport
            // compresses them unless its Compressed option is turned off.
            var s = new StringBuilder("0.75 w\n");
            float height = page.Height * PtPerPx;
            foreach (PreparedText item in page.Items)
            {
                if (item.Border)
                    s.Append(N(item.X * PtPerPx)).Append(' ').Append(N(height - (item.Y + item.Height) * PtPerPx)).Append(' ')
                        .Append(N(item.Width * PtPerPx)).Append(' ').Append(N(item.Height * PtPerPx)).Append(" re S\n");
                PdfFont font = item.Bold ? bold : regular;
                float ascent = FontSet.AscentPx(item.FontSize, item.Bold);
                foreach (var line in item.Lines.Where(l => l.Text.Length > 0))
                    s.Append("BT /").Append(font.Resource).Append(' ').Append(N(item.FontSize)).Append(" Tf 1 0 0 1 ")
                        .Append(N(line.X * PtPerPx)).Append(' ').Append(N(height - (line.Y + ascent) * PtPerPx)).Append(" Tm ")
                        .Append(font.Encode(line.Text)).Append(" Tj ET\n");
            }
            return s.ToString();
        }

        private static void WriteFont(PdfWriter pdf, PdfFont font)
        {
            if (font.Font == null)
            {
                pdf.Object(font.Id, "<< /Type /Font /Subtype /Type1 /BaseFont /" + font.BaseFont + " /Encoding /WinAnsiEncoding >>");
                return;
            }
            TrueTypeFont ttf = font.Font;
            int cid = pdf.Reserve(), descriptor = pdf.Reserve(), file = pdf.Reserve(), toUnicode = pdf.Reserve();
            Func<int, string> scale = v => N(v * 1000f / ttf.UnitsPerEm);
            pdf.Object(font.Id, "<< /Type /Font /Subtype /Type0 /BaseFont /" + font.BaseFont + " /Encoding /Identity-H /DescendantFonts ["
                + cid + " 0 R] /ToUnicode " + toUnicode + " 0 R >>");
            pdf.Object(cid, "<< /Type /Font /Subtype /CIDFontType2 /BaseFont /" + font.BaseFont
                + " /CIDSystemInfo << /Registry (Adobe) /Ordering (Identity) /Supplement 0 >> /FontDescriptor " + descriptor
                + " 0 R /CIDToGIDMap /Identity /W [" + string.Concat(font.Used.Keys.Select(g => g + " [" + scale(ttf.Advance(g)) + "] ")) + "] >>");
            pdf.Object(descriptor, "<< /Type /FontDescriptor /FontName /" + font.BaseFont + " /Flags 32 /FontBBox [" + scale(ttf.XMin) + " "
                + scale(ttf.YMin) + " " + scale(ttf.XMax) + " " + scale(ttf.YMax) + "] /ItalicAngle 0 /Ascent " + scale(ttf.Ascent)
                + " /Descent " + scale(ttf.Descent) + " /CapHeight " + scale(ttf.Ascent) + " /StemV 80 /FontFile2 " + file + " 0 R >>");
            pdf.Stream(file, "/Filter /FlateDecode /Length1 " + ttf.Data.Length, Zlib(ttf.Data));
            var cmap = new StringBuilder("/CIDInit /ProcSet findresource begin\n12 dict begin\nbegincmap\n"
                + "/CIDSystemInfo << /Registry (Adobe) /Ordering (UCS) /Supplement 0 >> def\n/CMapName /Adobe-Identity-UCS def\n"
                + "/CMapType 2 def\n1 begincodespacerange\n<0000> <FFFF>\nendcodespacerange\n");
            foreach (var chunk in font.Used.Select((pair, i) => (pair, i)).GroupBy(x => x.i / 100, x => x.pair))
                cmap.Append(chunk.Count()).Append(" beginbfchar\n")
                    .Append(string.Concat(chunk.Select(p => "<" + p.Key.ToString("X4") + "> <" + ((int)p.Value).ToString("X4") + ">\n"))).Append("endbfchar\n");
            cmap.Append("endcmap\nCMapName currentdict /CMap defineresource pop\nend\nend\n");
            pdf.Stream(toUnicode, "", Latin1(cmap.ToString()));
        }

        /// <summary>zlib (RFC 1950) data, as FlateDecode expects: header, deflate, Adler-32.</summary>
        private static byte[] Zlib(byte[] data)
        {
            var output = new MemoryStream();
            output.WriteByte(0x78);
            output.WriteByte(0x9C);
            using (var deflate = new DeflateStream(output, CompressionMode.Compress, true))
                deflate.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte x in data) b = (b + (a = (a + x) % 65521)) % 65521;
            uint adler = (b << 16) | a;
            output.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
            return output.ToArray();
        }

        private static string N(float value) => value.ToString("0.###", CultureInfo.InvariantCulture);

        private static byte[] Latin1(string text) => text.Select(c => (byte)c).ToArray();

        /// <summary>Numbered objects written in any order, with the cross-reference table at the end.</summary>
        private sealed class PdfWriter(Stream stream)
        {
            private readonly List<long> offsets = new List<long> { 0 };
            private long position;

            internal void Header() => Raw(new byte[] { 0x25, 0x50, 0x44, 0x46, 0x2D, 0x31, 0x2E, 0x34, 10, 0x25, 0xE2, 0xE3, 0xCF, 0xD3, 10 }); // %PDF-1.4, binary marker

            internal int Reserve()
            {
                offsets.Add(0);
                return offsets.Count - 1;
            }

            internal void Object(int id, string body)
            {
                offsets[id] = position;
                Raw(Latin1(id + " 0 obj\n" + body + "\nendobj\n"));
            }

            internal void Stream(int id, string dictionary, byte[] data)
            {
                offsets[id] = position;
                Raw(Latin1(id + " 0 obj\n<< " + dictionary + " /Length " + data.Length + " >>\nstream\n"));
                Raw(data);
                Raw(Latin1("\nendstream\nendobj\n"));
            }

            internal void Finish(int root)
            {
                long xref = position;
                var s = new StringBuilder("xref\n0 " + offsets.Count + "\n0000000000 65535 f \n");
                foreach (long offset in offsets.Skip(1)) s.Append(offset.ToString("D10")).Append(" 00000 n \n");
                s.Append("trailer\n<< /Size " + offsets.Count + " /Root " + root + " 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                Raw(Latin1(s.ToString()));
            }

            private void Raw(byte[] bytes)
            {
                stream.Write(bytes, 0, bytes.Length);
                position += bytes.Length;
            }
        }
    }
}
