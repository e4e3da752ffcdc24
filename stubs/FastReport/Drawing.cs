// Stand-in for the FastReport report renderer, which no registry serves; written for this project
// (not rebuilt: a plain renderer of text objects).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace FastReport
{
    /// <summary>Draws prepared pages with System.Drawing, for the preview and the printer.</summary>
    internal static class PagePainter
    {
        /// <summary>Draws the page's texts and borders; one world unit is one pixel at 96 dpi.</summary>
        internal static void Draw(Graphics g, PreparedPage page)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            using (var format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                format.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.MeasureTrailingSpaces;
                foreach (PreparedText item in page.Items)
                {
                    if (item.Border) g.DrawRectangle(Pens.Black, item.X, item.Y, item.Width, item.Height);
                    using (var font = new Font(FontSet.Family, item.FontSize * FontSet.PxPerPt, item.Bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.World))
                        foreach (var line in item.Lines) g.DrawString(line.Text, font, Brushes.Black, line.X, line.Y, format);
                }
            }
        }

        /// <summary>
        /// Prints the pages on the default printer, each on paper of its own size, as 300 dpi
        /// images (Mono's printing misplaces text drawn under a page transform).
        /// </summary>
        internal static void Print(IList<PreparedPage> pages)
        {
            const float Dpi = 300;
            if (pages.Count == 0) return;
            int index = 0;
            using (var document = new PrintDocument())
            {
                document.DocumentName = "Report";
                document.DefaultPageSettings.PaperSize = new PaperSize("Custom", (int)Math.Round(pages[0].Width / 0.96f), (int)Math.Round(pages[0].Height / 0.96f));
                document.QueryPageSettings += (s, e) =>
                    e.PageSettings.PaperSize = new PaperSize("Custom",
                        (int)Math.Round(pages[index].Width / 0.96f), (int)Math.Round(pages[index].Height / 0.96f));
                document.PrintPage += (s, e) =>
                {
                    PreparedPage page = pages[index];
                    using (var image = new Bitmap((int)(page.Width * Dpi / 96), (int)(page.Height * Dpi / 96)))
                    {
                        image.SetResolution(Dpi, Dpi);
                        using (Graphics g = Graphics.FromImage(image))
                        {
                            g.Clear(Color.White);
                            g.ScaleTransform(Dpi / 96, Dpi / 96);
                            Draw(g, page);
                        }
                        e.Graphics.PageUnit = GraphicsUnit.Display; // 1/100 inch
                        e.Graphics.DrawImage(image, new RectangleF(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY,
                            page.Width / 0.96f, page.Height / 0.96f));
                    }
                    e.HasMorePages = ++index < pages.Count;
                };
                document.Print();
            }
        }
    }

    /// <summary>A plain preview: the pages one under another on a grey, scrollable background.</summary>
    internal sealed class PreviewForm : Form
    {
        private const int Gap = 20;

        /// <summary>
        /// FastReport's preview window has a toolbar for zooming, page navigation, printing and
        /// export; this stub shows the pages only at their actual size in a scrolling panel and
        /// closes on Escape.
        /// </summary>
        internal PreviewForm(IList<PreparedPage> pages)
        {
            Text = "Предварительный просмотр";
            StartPosition = FormStartPosition.CenterScreen;
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            var size = new Size((int)pages.Select(p => p.Width).DefaultIfEmpty(0).Max() + 2 * Gap, (int)pages.Sum(p => p.Height + Gap) + Gap);
            ClientSize = new Size(size.Width + SystemInformation.VerticalScrollBarWidth, Math.Min(size.Height, Screen.PrimaryScreen.WorkingArea.Height - 80));
            var panel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
            panel.Controls.Add(new PagesView(pages) { Size = size, BackColor = Color.Gray });
            Controls.Add(panel);
        }

        private sealed class PagesView : Control
        {
            private readonly IList<PreparedPage> pages;

            internal PagesView(IList<PreparedPage> pages)
            {
                this.pages = pages;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                float top = Gap;
                foreach (PreparedPage page in pages)
                {
                    var bounds = new RectangleF(Gap, top, page.Width, page.Height);
                    top += page.Height + Gap;
                    if (!bounds.IntersectsWith(e.ClipRectangle)) continue;
                    e.Graphics.FillRectangle(Brushes.White, bounds);
                    e.Graphics.DrawRectangle(Pens.DimGray, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                    var state = e.Graphics.Save();
                    e.Graphics.TranslateTransform(bounds.X, bounds.Y);
                    e.Graphics.SetClip(new RectangleF(0, 0, page.Width, page.Height));
                    PagePainter.Draw(e.Graphics, page);
                    e.Graphics.Restore(state);
                }
            }
        }
    }
}
