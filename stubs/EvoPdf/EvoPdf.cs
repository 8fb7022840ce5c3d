// A stand-in for the EvoPdf HTML-to-PDF converter: the text of the HTML (no layout), the text of headers, footers and
// text elements (&p; and &P; as page number and count) are written as a plain one-font A4 PDF; images and lines are
// placed but not drawn; an appended PDF file stands as one page naming its size.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace EvoPdf
{
    public enum HorizontalTextAlign { Left, Center, Right }

    /// <summary>
    /// ShowHeader is never read in this stub, so headers added through pages show regardless; in
    /// EvoPdf it turns the converter's header on or off.
    /// </summary>
    public class PdfDocumentOptions { public bool ShowHeader { get; set; } }

    public delegate void PrepareRenderPdfPageDelegate(PrepareRenderPdfPageParams eventParams);

    public class PrepareRenderPdfPageParams
    {
        internal PrepareRenderPdfPageParams(PdfPage page) { Page = page; }
        public PdfPage Page { get; }
        public int PageNumber => Page.Index + 1;
    }

    public class HtmlElementPdfRectangle
    {
        internal HtmlElementPdfRectangle(int pageIndex, RectangleF rectangle) { PageIndex = pageIndex; Rectangle = rectangle; }
        public int PageIndex { get; }
        public RectangleF Rectangle { get; }
    }

    public class HtmlElementMapping
    {
        internal HtmlElementMapping(string outerHtml, HtmlElementPdfRectangle rectangle) { HtmlElementOuterHtml = outerHtml; PdfRectangles = new[] { rectangle }; }
        public string HtmlElementOuterHtml { get; }
        public HtmlElementPdfRectangle[] PdfRectangles { get; }
    }

    public class HtmlElementsMappingOptions
    {
        public string[] HtmlElementSelectors { get; set; } = new string[0];
        public List<HtmlElementMapping> HtmlElementsMappingResult { get; } = new List<HtmlElementMapping>();
    }

    public class PdfConverter
    {
        public string LicenseKey { get; set; }
        public PdfDocumentOptions PdfDocumentOptions { get; } = new PdfDocumentOptions();
        public HtmlElementsMappingOptions HtmlElementsMappingOptions { get; } = new HtmlElementsMappingOptions();
        public event PrepareRenderPdfPageDelegate PrepareRenderPdfPageEvent;

        /// <summary>The body text flows down the page from the top margin, 60 lines a page; mapped elements get the box of their line.</summary>
        public Document GetPdfDocumentObjectFromHtmlString(string html, string baseUrl)
        {
            var lines = new List<string> { "" };
            HtmlElementsMappingOptions.HtmlElementsMappingResult.Clear();
            foreach (Match m in Regex.Matches(Regex.Replace(html, "(?is)<(head|style|script)\\b.*?</\\1>", ""), "<[^>]*>|[^<]+"))
            {
                var tag = Regex.Match(m.Value, "^</?([A-Za-z0-9]+)");
                if (!tag.Success)
                {
                    lines[lines.Count - 1] += Regex.Replace(HttpUtility.HtmlDecode(m.Value), "\\s+", " ");
                    continue;
                }
                var name = tag.Groups[1].Value.ToUpperInvariant();
                // Selectors match only a bare tag name here, ignoring case; EvoPdf takes CSS
                // selectors such as ids and classes, which match nothing in this stub. The box
                // found is a fixed 100-point-wide line at the element's text line.
                if (HtmlElementsMappingOptions.HtmlElementSelectors.Any(s => s.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    HtmlElementsMappingOptions.HtmlElementsMappingResult.Add(new HtmlElementMapping(m.Value,
                        new HtmlElementPdfRectangle((lines.Count - 1) / PdfPage.LinesPerPage, new RectangleF(PdfPage.Margin, PdfPage.LineTop(lines.Count - 1), 100, PdfPage.LineHeight))));
                if (Regex.IsMatch(name, "^(BR|P|DIV|TR|LI|H[1-6]|TABLE)$"))
                    lines.Add("");
            }
            var document = new Document();
            for (int i = 0; i < lines.Count; i += PdfPage.LinesPerPage)
            {
                var page = document.AddPage();
                for (int j = i; j < Math.Min(lines.Count, i + PdfPage.LinesPerPage); j++)
                    if (lines[j].Trim().Length > 0)
                        page.AddElement(new TextElement(PdfPage.Margin, PdfPage.LineTop(j), lines[j].Trim(), null));
            }
            foreach (var page in document.Pages)
                PrepareRenderPdfPageEvent?.Invoke(new PrepareRenderPdfPageParams(page));
            return document;
        }
    }

    public class Document
    {
        public Document() { }

        public Document(Stream pdf)
        {
            AddPage().AddElement(new TextElement(PdfPage.Margin, PdfPage.Margin, "[PDF document, " + pdf.Length + " bytes]", null));
        }

        public string LicenseKey { get; set; }
        public List<PdfPage> Pages { get; } = new List<PdfPage>();

        public PdfPage AddPage()
        {
            var page = new PdfPage { Index = Pages.Count };
            Pages.Add(page);
            return page;
        }

        public void AppendDocument(Document document)
        {
            foreach (var page in document.Pages.ToList())
            {
                page.Index = Pages.Count;
                Pages.Add(page);
            }
        }

        /// <summary>
        /// Empty here; EvoPdf's Close releases the document's resources.
        /// </summary>
        public void Close() { }

        public byte[] Save()
        {
            var pages = Pages.Count > 0 ? Pages : new List<PdfPage> { new PdfPage() };
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", pages.Select((p, i) => (4 + 2 * i) + " 0 R")) + "] /Count " + pages.Count + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            foreach (var page in pages)
            {
                var text = new StringBuilder();
                foreach (var t in page.Texts(pages.IndexOf(page) + 1, pages.Count))
                    text.Append("BT /F1 10 Tf ").Append(F(t.Item1)).Append(' ').Append(F(page.PageSize.Height - t.Item2 - 10)).Append(" Td (")
                        .Append(t.Item3.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj ET\n");
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objs.Count + 2) + " 0 R >>");
                objs.Add("<< /Length " + Latin1.GetByteCount(text.ToString()) + " >>\nstream\n" + text + "endstream");
            }
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++) { offsets.Add(Latin1.GetByteCount(sb.ToString())); sb.Append(i + 1).Append(" 0 obj\n").Append(objs[i]).Append("\nendobj\n"); }
            int xref = Latin1.GetByteCount(sb.ToString());
            sb.Append("xref\n0 ").Append(objs.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var o in offsets) sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size ").Append(objs.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Latin1.GetBytes(sb.ToString());
        }

        static string F(float f) => f.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
    }

    public class AddElementResult
    {
        internal AddElementResult(RectangleF bounds) { EndPageBounds = bounds; }
        public RectangleF EndPageBounds { get; }
    }

    /// <summary>Elements of a page or of a header/footer template, placed relative to it.</summary>
    public class Template
    {
        internal Template(float width, float height) { Width = width; Height = height; }
        public float Width { get; }
        public float Height { get; }
        internal List<PageElement> Elements { get; } = new List<PageElement>();

        public AddElementResult AddElement(PageElement element)
        {
            Elements.Add(element);
            return new AddElementResult(element.Bounds);
        }
    }

    public class PdfPage : Template
    {
        internal const float Margin = 42, LineHeight = 12;
        internal const int LinesPerPage = 60;
        internal static float LineTop(int line) => Margin + (line % LinesPerPage) * LineHeight;

        internal PdfPage() : base(595, 842) { }
        public int Index { get; internal set; }
        public SizeF PageSize => new SizeF(Width, Height);
        public Template Header { get; private set; }
        public Template Footer { get; private set; }
        public void AddHeaderTemplate(float height) { Header = new Template(Width, height); }
        public void AddFooterTemplate(float height) { Footer = new Template(Width, height); }

        /// <summary>The texts of the page, its header and its footer: left, top, text.</summary>
        internal IEnumerable<Tuple<float, float, string>> Texts(int pageNumber, int pageCount)
        {
            var all = Elements.Select(e => Tuple.Create(e, 0f))
                .Concat((Header?.Elements ?? new List<PageElement>()).Select(e => Tuple.Create(e, 0f)))
                .Concat((Footer?.Elements ?? new List<PageElement>()).Select(e => Tuple.Create(e, Height - Footer.Height)));
            foreach (var e in all)
            {
                var lines = e.Item1.Lines().Select(l => l.Replace("&p;", pageNumber.ToString()).Replace("&P;", pageCount.ToString())).ToList();
                for (int i = 0; i < lines.Count; i++)
                    yield return Tuple.Create(e.Item1.Bounds.X, e.Item2 + e.Item1.Bounds.Y + i * LineHeight, lines[i]);
            }
        }
    }

    public abstract class PageElement
    {
        internal abstract RectangleF Bounds { get; }
        internal virtual IEnumerable<string> Lines() => Enumerable.Empty<string>();
    }

    public class HtmlToPdfElement : PageElement
    {
        readonly string _html;
        public HtmlToPdfElement(string html, string baseUrl) { _html = html; }
        public float Height { get; set; }
        public bool FitHeight { get; set; }
        internal override RectangleF Bounds => new RectangleF(0, 0, 595, Height);

        internal override IEnumerable<string> Lines() =>
            Regex.Split(Regex.Replace(_html, "(?i)<(br|/p|/div)[^>]*>", "\n"), "\n")
                .Select(l => Regex.Replace(HttpUtility.HtmlDecode(Regex.Replace(l, "<[^>]*>", "")), "\\s+", " ").Trim())
                .Where(l => l.Length > 0);
    }

    /// <summary>Rendered per page: &amp;p; and &amp;P; become the page number and count.</summary>
    public class HtmlToPdfVariableElement : HtmlToPdfElement
    {
        public HtmlToPdfVariableElement(string html, string baseUrl) : base(html, baseUrl) { }
    }

    public class ImageElement : PageElement
    {
        readonly RectangleF _bounds;
        public ImageElement(float x, float y, float width, float height, Image image) { _bounds = new RectangleF(x, y, width, height); }
        public ImageElement(float x, float y, float width, Image image) : this(x, y, width, width * image.Height / image.Width, image) { }
        public bool KeepAspectRatio { get; set; }
        public bool EnlargeEnabled { get; set; }
        internal override RectangleF Bounds => _bounds;
    }

    public class LineStyle { public float LineWidth { get; set; } = 1; }

    public class RectangleElement : PageElement
    {
        readonly RectangleF _bounds;
        public RectangleElement(float x, float y, float width, float height) { _bounds = new RectangleF(x, y, width, height); }
        public Color ForeColor { get; set; }
        public LineStyle LineStyle { get; } = new LineStyle();
        internal override RectangleF Bounds => _bounds;
    }

    public class TextElement : PageElement
    {
        readonly string _text;
        readonly float _x, _y;
        /// <summary>
        /// The font is ignored: every text is written in 10-point Helvetica at its left edge, and
        /// TextAlign and ForeColor have no effect, unlike EvoPdf, which uses them.
        /// </summary>
        public TextElement(float x, float y, string text, Font font) { _x = x; _y = y; _text = text; }
        public float Width { get; set; }
        public bool EmbedSysFont { get; set; }
        public HorizontalTextAlign TextAlign { get; set; }
        public Color ForeColor { get; set; }
        internal override RectangleF Bounds => new RectangleF(_x, _y, Width, PdfPage.LineHeight);
        internal override IEnumerable<string> Lines() => new[] { _text };
    }
}
