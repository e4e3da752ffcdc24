// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace FastReport.Export.RichText
{
    /// <summary>
    /// Writes the prepared pages as an RTF document: one paragraph per text object in reading
    /// order, a page break between pages; non-ASCII characters as \uN? escapes.
    /// </summary>
    public class RTFExport : ExportBase
    {
        private const float TwipsPerMm = 1440f / 25.4f;

        internal override void Write(IList<PreparedPage> pages, Stream stream)
        {
            var rtf = new StringBuilder();
            PreparedPage first = pages.FirstOrDefault() ?? new PreparedPage { Width = 794, Height = 1123 };
            rtf.Append(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0\fswiss ").Append(FontSet.Family).Append(";}}");
            rtf.AppendFormat(CultureInfo.InvariantCulture, @"\paperw{0}\paperh{1}\margl{2}\margr{3}\margt{4}\margb{5}",
                Twips(first.Width / Report.PxPerMm), Twips(first.Height / Report.PxPerMm), Twips(first.LeftMargin),
                Twips(first.RightMargin), Twips(first.TopMargin), Twips(first.BottomMargin)).AppendLine();
            for (int p = 0; p < pages.Count; p++)
            {
                if (p > 0) rtf.AppendLine(@"\page");
                foreach (PreparedText item in pages[p].Items.OrderBy(i => i.Y).ThenBy(i => i.X))
                {
                    rtf.Append(@"\pard\plain\f0\fs").Append((int)(item.FontSize * 2));
                    if (item.Bold) rtf.Append(@"\b");
                    if (item.Align == HorzAlign.Center) rtf.Append(@"\qc");
                    if (item.Align == HorzAlign.Right) rtf.Append(@"\qr");
                    rtf.Append(' ');
                    foreach (char c in item.Text.Replace("\r\n", "\n"))
                    {
                        if (c == '\\' || c == '{' || c == '}') rtf.Append('\\').Append(c);
                        else if (c == '\n') rtf.Append(@"\line ");
                        else if (c < 128) rtf.Append(c);
                        else rtf.Append(@"{\u").Append((short)c).Append("?}"); // grouped: some readers skip more than the '?'
                    }
                    rtf.AppendLine(@"\par");
                }
            }
            rtf.Append('}');
            byte[] bytes = Encoding.ASCII.GetBytes(rtf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static int Twips(float mm) => (int)(Math.Max(0, mm) * TwipsPerMm);
    }
}
