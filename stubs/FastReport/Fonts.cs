// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FastReport
{
    /// <summary>
    /// The metrics of a TrueType file: glyph ids of characters (cmap format 4), advance widths,
    /// ascent and descent. The PDF export embeds the same file.
    /// </summary>
    internal sealed class TrueTypeFont
    {
        internal readonly string PostScriptName;
        internal readonly byte[] Data;
        internal readonly int UnitsPerEm, Ascent, Descent, XMin, YMin, XMax, YMax;
        private readonly ushort[] advances;
        private readonly Dictionary<char, ushort> glyphs = new Dictionary<char, ushort>();

        internal TrueTypeFont(string path)
        {
            Data = File.ReadAllBytes(path);
            PostScriptName = Path.GetFileNameWithoutExtension(path).Replace(" ", "");
            var tables = new Dictionary<string, int>();
            int count = U16(4);
            for (int i = 0; i < count; i++)
                tables[Encoding.ASCII.GetString(Data, 12 + 16 * i, 4)] = (int)U32(12 + 16 * i + 8);
            int head = tables["head"], hhea = tables["hhea"], hmtx = tables["hmtx"], cmap = tables["cmap"];
            UnitsPerEm = U16(head + 18);
            XMin = S16(head + 36); YMin = S16(head + 38); XMax = S16(head + 40); YMax = S16(head + 42);
            (Ascent, Descent) = (S16(hhea + 4), S16(hhea + 6));
            int metrics = U16(hhea + 34);
            advances = new ushort[metrics];
            for (int i = 0; i < metrics; i++) advances[i] = (ushort)U16(hmtx + 4 * i);
            int sub = -1;
            for (int i = 0, n = U16(cmap + 2); i < n; i++)
            {
                int platform = U16(cmap + 4 + 8 * i), encoding = U16(cmap + 6 + 8 * i);
                int offset = cmap + (int)U32(cmap + 8 + 8 * i);
                if (platform == 3 && (encoding == 1 || encoding == 0) && U16(offset) == 4) { sub = offset; break; }
                if (platform == 0 && U16(offset) == 4) sub = offset;
            }
            if (sub < 0) throw new InvalidDataException("No Unicode cmap (format 4) in " + path);
            int segments = U16(sub + 6) / 2;
            int ends = sub + 14, starts = ends + 2 * segments + 2, deltas = starts + 2 * segments, ranges = deltas + 2 * segments;
            for (int s = 0; s < segments; s++)
            {
                int end = U16(ends + 2 * s), start = U16(starts + 2 * s), delta = U16(deltas + 2 * s), range = U16(ranges + 2 * s);
                for (int c = start; c <= end && c < 0xFFFF; c++)
                {
                    int gid = range == 0 ? c : U16(ranges + 2 * s + range + 2 * (c - start));
                    if (range != 0 && gid == 0) continue;
                    gid = (gid + delta) & 0xFFFF;
                    if (gid != 0) glyphs[(char)c] = (ushort)gid;
                }
            }
        }

        internal ushort Glyph(char c) => glyphs.TryGetValue(c, out ushort gid) ? gid : (ushort)0;

        /// <summary>Advance width of a glyph in font units.</summary>
        internal int Advance(ushort gid) => advances[Math.Min(gid, advances.Length - 1)];

        private int U16(int at) => (Data[at] << 8) | Data[at + 1];
        private int S16(int at) => (short)U16(at);
        private uint U32(int at) => (uint)((Data[at] << 24) | (Data[at + 1] << 16) | (Data[at + 2] << 8) | Data[at + 3]);
    }

    /// <summary>
    /// The regular and bold fonts of all output (layout, preview, print, PDF): DejaVu Sans or
    /// Arial from the machine, or, when neither is found, approximate Helvetica widths.
    /// </summary>
    internal static class FontSet
    {
        internal const float PxPerPt = 96f / 72f;
        private static readonly string WinFonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
        private static readonly string[][] Candidates =
        {
            new[] { "DejaVu Sans", "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf" },
            new[] { "Arial", Path.Combine(WinFonts, "arial.ttf"), Path.Combine(WinFonts, "arialbd.ttf") }
        };

        internal static readonly TrueTypeFont Regular, Bold;
        internal static readonly string Family = "Arial";

        static FontSet()
        {
            foreach (string[] c in Candidates)
            {
                if (!File.Exists(c[1])) continue;
                try { (Regular, Bold, Family) = (new TrueTypeFont(c[1]), new TrueTypeFont(File.Exists(c[2]) ? c[2] : c[1]), c[0]); return; }
                catch (Exception) { Regular = Bold = null; }
            }
        }

        internal static TrueTypeFont Get(bool bold) => bold ? Bold : Regular;

        /// <summary>Width of the text in pixels at the size in points.</summary>
        internal static float Measure(string text, float sizePt, bool bold)
        {
            TrueTypeFont f = Get(bold);
            return text.Sum(c => f == null ? (bold ? 0.58f : 0.54f) : (float)f.Advance(f.Glyph(c)) / f.UnitsPerEm) * sizePt * PxPerPt;
        }

        internal static float LineHeight(float sizePt, bool bold) =>
            (Get(bold) == null ? 1.15f : (float)(Get(bold).Ascent - Get(bold).Descent) / Get(bold).UnitsPerEm) * sizePt * PxPerPt;

        /// <summary>Distance from a line's top to its baseline, in pixels.</summary>
        internal static float AscentPx(float sizePt, bool bold) =>
            (Get(bold) == null ? 0.92f : (float)Get(bold).Ascent / Get(bold).UnitsPerEm) * sizePt * PxPerPt;

        /// <summary>Breaks the text into lines no wider than width pixels: at newlines, spaces, or inside a long word.</summary>
        internal static List<string> Wrap(string text, float width, float sizePt, bool bold)
        {
            var lines = new List<string>();
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (Measure(candidate, sizePt, bold) <= width || candidate.Length == 0)
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0) lines.Add(line);
                    line = word;
                    while (line.Length > 1 && Measure(line, sizePt, bold) > width)
                    {
                        int n = line.Length - 1;
                        while (n > 1 && Measure(line.Substring(0, n), sizePt, bold) > width) n--;
                        lines.Add(line.Substring(0, n));
                        line = line.Substring(n);
                    }
                }
                lines.Add(line);
            }
            return lines;
        }
    }
}
