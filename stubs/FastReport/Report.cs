// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Export;

namespace FastReport
{
    /// <summary>Any named object of a template: page, band or text object.</summary>
    public abstract class Base
    {
        public string Name { get; internal set; }
    }

    /// <summary>A page of the template. Paper size and margins are in millimetres.</summary>
    public class ReportPage : Base
    {
        public float PaperWidth { get; set; } = 210;
        public float PaperHeight { get; set; } = 297;
        public float LeftMargin { get; set; } = 10;
        public float TopMargin { get; set; } = 10;
        public float RightMargin { get; set; } = 10;
        public float BottomMargin { get; set; } = 10;
        internal string DataSource;
        internal readonly List<BandBase> Bands = new List<BandBase>();
    }

    /// <summary>A horizontal strip of text objects. Height is in pixels at 96 dpi.</summary>
    public abstract class BandBase : Base
    {
        public float Height { get; set; }
        internal readonly List<TextObject> Objects = new List<TextObject>();
    }

    /// <summary>Printed once at the top of each record's first page.</summary>
    public class ReportTitleBand : BandBase { }

    internal class ReportSummaryBand : BandBase { } // printed once, after the bands above it
    internal class DataHeaderBand : BandBase { } // printed before the rows of its data band, if any

    /// <summary>Printed once per element of the list named by DataSource, e.g. "Certificate.Items".</summary>
    internal class DataBand : BandBase
    {
        internal string DataSource;
        internal DataHeaderBand Header;
    }

    internal enum HorzAlign { Left, Center, Right }

    /// <summary>Text with [Source.Member] expressions, placed in pixels inside its band.</summary>
    internal class TextObject : Base
    {
        internal float Left, Top, Width, Height, FontSize;
        internal string Text;
        internal bool Bold, Border, CanGrow, GrowToBottom;
        internal HorzAlign Align;
    }

    /// <summary>A laid-out text object: pixels from the paper's corner; each line by its left and top.</summary>
    internal sealed class PreparedText
    {
        internal float X, Y, Width, Height, FontSize;
        internal bool Bold, Border;
        internal HorzAlign Align;
        internal string Text;
        internal readonly List<(float X, float Y, string Text)> Lines = new List<(float, float, string)>();
    }

    internal sealed class PreparedPage
    {
        internal float Width, Height; // pixels
        internal float LeftMargin, TopMargin, RightMargin, BottomMargin; // millimetres
        internal readonly List<PreparedText> Items = new List<PreparedText>();
    }

    /// <summary>Load a template, RegisterData the objects, Prepare the pages, then show, export or print them.</summary>
    public class Report : IDisposable
    {
        internal const float PxPerMm = 96f / 25.4f;
        private const float Padding = 2f;
        /// <summary>
        /// Only bracketed member paths of registered data are understood; FastReport compiles
        /// bracketed text as a script expression, so calls, operators or totals that work there
        /// either stay as written here (when the first name is no data source) or throw.
        /// </summary>
        private static readonly Regex Expression = new Regex(@"\[([^\[\]]+)\]");

        private readonly List<ReportPage> pages = new List<ReportPage>();
        private readonly List<(string Name, IEnumerable Data, BOConverterFlags Flags, int MaxNesting)> sources =
            new List<(string, IEnumerable, BOConverterFlags, int)>();
        internal readonly List<PreparedPage> PreparedPages = new List<PreparedPage>();
        private bool prepared;

        /// <summary>The path with '\' turned into '/' off Windows.</summary>
        internal static string NormalizePath(string path) =>
            Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;

        /// <summary>
        /// Only ReportPage elements holding ReportTitleBand, ReportSummaryBand and DataBand (with
        /// an optional nested DataHeaderBand), each holding TextObject elements, are read, and
        /// anything else throws; FastReport loads its full template format, and this loader reads
        /// its own FontSize, Bold and Border attributes in place of FastReport's Font and
        /// Border.Lines.
        /// </summary>
        public void Load(string fileName)
        {
            pages.Clear();
            PreparedPages.Clear();
            prepared = false;
            XElement root = XDocument.Load(NormalizePath(fileName)).Root;
            if (root.Name.LocalName != "Report") throw new InvalidDataException("The template's root must be Report: " + fileName);
            foreach (XElement e in root.Elements())
            {
                if (e.Name.LocalName != "ReportPage") throw new InvalidDataException("Unsupported element: " + e.Name.LocalName);
                var page = new ReportPage
                {
                    Name = (string)e.Attribute("Name"), DataSource = (string)e.Attribute("DataSource"),
                    PaperWidth = Num(e, "PaperWidth", 210), PaperHeight = Num(e, "PaperHeight", 297),
                    LeftMargin = Num(e, "LeftMargin", 10), TopMargin = Num(e, "TopMargin", 10),
                    RightMargin = Num(e, "RightMargin", 10), BottomMargin = Num(e, "BottomMargin", 10)
                };
                page.Bands.AddRange(e.Elements().Select(b => LoadBand(b, false)));
                pages.Add(page);
            }
        }

        private static BandBase LoadBand(XElement e, bool header)
        {
            BandBase band;
            switch (e.Name.LocalName)
            {
                case "ReportTitleBand" when !header: band = new ReportTitleBand(); break;
                case "ReportSummaryBand" when !header: band = new ReportSummaryBand(); break;
                case "DataBand" when !header: band = new DataBand { DataSource = (string)e.Attribute("DataSource") }; break;
                case "DataHeaderBand" when header: band = new DataHeaderBand(); break;
                default: throw new InvalidDataException("Unsupported band: " + e.Name.LocalName);
            }
            band.Name = (string)e.Attribute("Name");
            band.Height = Num(e, "Height", 0);
            foreach (XElement o in e.Elements())
            {
                if (o.Name.LocalName == "DataHeaderBand" && band is DataBand data)
                    data.Header = (DataHeaderBand)LoadBand(o, true);
                else if (o.Name.LocalName != "TextObject")
                    throw new InvalidDataException("Unsupported object in " + band.Name + ": " + o.Name.LocalName);
                else
                    band.Objects.Add(new TextObject
                    {
                        Name = (string)o.Attribute("Name"), Text = (string)o.Attribute("Text") ?? "",
                        Left = Num(o, "Left", 0), Top = Num(o, "Top", 0), Width = Num(o, "Width", 0),
                        Height = Num(o, "Height", 0), FontSize = Num(o, "FontSize", 10),
                        Bold = Flag(o, "Bold"), Border = Flag(o, "Border"), CanGrow = Flag(o, "CanGrow"),
                        GrowToBottom = Flag(o, "GrowToBottom"),
                        Align = (HorzAlign)Enum.Parse(typeof(HorzAlign), (string)o.Attribute("HorzAlign") ?? "Left", true)
                    });
            }
            return band;
        }

        private static float Num(XElement e, string name, float fallback) =>
            e.Attribute(name) == null ? fallback : float.Parse((string)e.Attribute(name), NumberStyles.Float, CultureInfo.InvariantCulture);

        private static bool Flag(XElement e, string name) =>
            string.Equals((string)e.Attribute(name), "true", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Keeps the objects under the name. Expressions read their public properties (and public
        /// fields with AllowFields), at most maxNestingLevel members deep.
        /// </summary>
        public void RegisterData(IEnumerable data, string name, BOConverterFlags flags, int maxNestingLevel)
        {
            sources.RemoveAll(s => s.Name == name);
            sources.Add((name, data ?? throw new ArgumentNullException(nameof(data)), flags, maxNestingLevel));
            prepared = false;
        }

        public Base FindObject(string name)
        {
            var bands = pages.SelectMany(p => p.Bands).SelectMany(b => b is DataBand d && d.Header != null ? new BandBase[] { b, d.Header } : new[] { b }).ToList();
            return pages.Cast<Base>().Concat(bands).Concat(bands.SelectMany(b => b.Objects)).FirstOrDefault(o => o.Name == name);
        }

        /// <summary>
        /// Lays out each template page for each record of its data source: the bands in order from
        /// the top margin, a data band once per row; a band that does not fit starts a new page.
        /// </summary>
        public void Prepare()
        {
            // FastReport's Prepare returns a bool telling whether pages were built; this one
            // returns nothing and reports problems only by throwing.
            PreparedPages.Clear();
            foreach (ReportPage page in pages)
            {
                var source = sources.FirstOrDefault(s => page.DataSource == null || s.Name == page.DataSource);
                if (page.DataSource != null && source.Name == null)
                    throw new InvalidOperationException("No data registered as " + page.DataSource);
                foreach (object record in source.Name == null ? new object[] { null } : source.Data)
                {
                    var context = new Dictionary<string, object>();
                    if (source.Name != null) context[source.Name] = record;
                    new PageLayout(this, page, context).Run();
                }
            }
            prepared = true;
        }

        private void EnsurePrepared() { if (!prepared) Prepare(); }

        private sealed class PageLayout(Report report, ReportPage page, Dictionary<string, object> context)
        {
            private PreparedPage current;
            private float y;

            internal void Run()
            {
                NewPage();
                foreach (BandBase band in page.Bands)
                {
                    if (!(band is DataBand data)) { Place(band); continue; }
                    object list = report.Evaluate(data.DataSource, context, out bool found);
                    if (!found || list is string || (list != null && !(list is IEnumerable)))
                        throw new InvalidOperationException(data.Name + ": " + data.DataSource + " is not a list");
                    List<object> rows = (list as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                    if (rows.Count > 0 && data.Header != null) Place(data.Header);
                    foreach (object row in rows) { context[data.DataSource] = row; Place(data); }
                    context.Remove(data.DataSource);
                }
            }

            private void NewPage()
            {
                current = new PreparedPage
                {
                    Width = page.PaperWidth * PxPerMm, Height = page.PaperHeight * PxPerMm,
                    LeftMargin = page.LeftMargin, TopMargin = page.TopMargin,
                    RightMargin = page.RightMargin, BottomMargin = page.BottomMargin
                };
                report.PreparedPages.Add(current);
                y = page.TopMargin * PxPerMm;
            }

            /// <summary>
            /// Fills and wraps the band's texts. A CanGrow text taller than its box grows, moving the
            /// objects below it and the band's bottom down; GrowToBottom boxes reach the band's bottom.
            /// </summary>
            private void Place(BandBase band)
            {
                var items = new List<(TextObject O, PreparedText Item, float Shift, float Grow, List<string> Lines)>();
                foreach (TextObject o in band.Objects.OrderBy(o => o.Top))
                {
                    string text = Expression.Replace(o.Text, m => report.Format(m, context));
                    List<string> lines = FontSet.Wrap(text, o.Width - 2 * Padding, o.FontSize, o.Bold);
                    float needed = lines.Count * FontSet.LineHeight(o.FontSize, o.Bold) + 2 * Padding;
                    float grow = o.CanGrow ? Math.Max(0, needed - o.Height) : 0;
                    float shift = items.Where(p => p.O.Top + p.O.Height <= o.Top).Select(p => p.Shift + p.Grow).DefaultIfEmpty(0).Max();
                    var item = new PreparedText
                    {
                        Width = o.Width, Height = o.Height + grow, FontSize = o.FontSize,
                        Bold = o.Bold, Border = o.Border, Align = o.Align, Text = text
                    };
                    items.Add((o, item, shift, grow, lines));
                }
                float height = band.Height + items.Select(i => i.Shift + i.Grow).DefaultIfEmpty(0).Max();
                if (y + height > (page.PaperHeight - page.BottomMargin) * PxPerMm && y > page.TopMargin * PxPerMm + 0.5f)
                    NewPage();
                foreach (var (o, item, shift, grow, lines) in items)
                {
                    item.X = page.LeftMargin * PxPerMm + o.Left;
                    item.Y = y + o.Top + shift;
                    if (o.GrowToBottom) item.Height = Math.Max(item.Height, height - o.Top - shift);
                    float lineHeight = FontSet.LineHeight(o.FontSize, o.Bold);
                    int fit = Math.Max(1, (int)((item.Height - 2 * Padding + 0.5f) / lineHeight));
                    for (int i = 0; i < lines.Count && i < fit; i++)
                    {
                        float free = o.Width - 2 * Padding - FontSet.Measure(lines[i], o.FontSize, o.Bold);
                        float dx = o.Align == HorzAlign.Center ? free / 2 : o.Align == HorzAlign.Right ? free : 0;
                        item.Lines.Add((item.X + Padding + Math.Max(0, dx), item.Y + Padding + i * lineHeight, lines[i]));
                    }
                    current.Items.Add(item);
                }
                y += height;
            }
        }

        /// <summary>The text of one [expression]; one naming no data source stays as written.</summary>
        private string Format(Match match, Dictionary<string, object> context)
        {
            object value = Evaluate(match.Groups[1].Value.Trim(), context, out bool found);
            if (!found) return match.Value;
            // Dates always come out as dd.MM.yyyy and other values through Convert.ToString, with
            // no per-object format; FastReport applies the text object's Format setting, falling
            // back to the current culture's general formatting.
            return value is DateTime date ? date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : Convert.ToString(value) ?? "";
        }

        /// <summary>
        /// Resolves Source.Member...: the longest prefix naming a current object (the record or a
        /// data band's row), then the rest by reflection.
        /// </summary>
        private object Evaluate(string expression, Dictionary<string, object> context, out bool found)
        {
            string[] parts = expression.Split('.');
            var source = sources.FirstOrDefault(s => s.Name == parts[0]);
            found = source.Name != null;
            if (!found) return null;
            string key = context.Keys.Where(k => expression == k || expression.StartsWith(k + "."))
                .OrderByDescending(k => k.Length).FirstOrDefault()
                ?? throw new InvalidOperationException("[" + expression + "] is used outside a band over its data");
            if (parts.Length - 1 > source.MaxNesting)
                throw new InvalidOperationException("[" + expression + "] is nested deeper than " + source.MaxNesting);
            object value = context[key];
            foreach (string member in parts.Skip(key.Split('.').Length))
            {
                if (value == null) return null;
                Type type = value.GetType();
                PropertyInfo property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => p.GetIndexParameters().Length == 0 && string.Equals(p.Name, member, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(p => p.Name == member ? 0 : 1).FirstOrDefault();
                FieldInfo field = property != null || (source.Flags & BOConverterFlags.AllowFields) == 0 ? null
                    : type.GetFields(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(f => string.Equals(f.Name, member, StringComparison.OrdinalIgnoreCase));
                if (property == null && field == null)
                    throw new InvalidOperationException("[" + expression + "]: " + type.Name + " has no public member " + member);
                value = property != null ? property.GetValue(value, null) : field.GetValue(value);
            }
            return value;
        }

        /// <summary>Shows the prepared pages in a modal preview window.</summary>
        public void ShowPrepared()
        {
            EnsurePrepared();
            using (var form = new PreviewForm(PreparedPages)) form.ShowDialog();
        }

        /// <summary>Writes the prepared pages (preparing them first if needed) to the file.</summary>
        public void Export(ExportBase export, string fileName)
        {
            if (export == null) throw new ArgumentNullException(nameof(export));
            EnsurePrepared();
            using (var stream = new FileStream(NormalizePath(fileName), FileMode.Create, FileAccess.Write))
                export.Write(PreparedPages, stream);
        }

        /// <summary>Prints the prepared pages on the default printer.</summary>
        public void Print()
        {
            // FastReport's Report.Print shows a print dialog first unless PrintSettings.ShowDialog
            // is off; this stub never shows one and sends every prepared page straight to the
            // default printer.
            EnsurePrepared();
            PagePainter.Print(PreparedPages);
        }

        public void Dispose()
        {
            PreparedPages.Clear();
            sources.Clear();
            pages.Clear();
            prepared = false;
        }
    }
}
