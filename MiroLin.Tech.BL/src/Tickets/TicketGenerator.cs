/*
 * Turns ticket templates into HTML and into a simple PDF for a list of entity ids. A
 * TicketGenerator is built either from a stored template, taking its class and mode, or from an
 * entity type and mode with an optional template; GetAllTemplates lists the templates that fit
 * that type and mode. GenerateTicketHtml loads the entities, checks the template condition and
 * lays out the header, body, grouping and footer parts by template mode. Every part goes through
 * Fill, which replaces each data tag by way of Eval, Values and Walk. GeneratePdfForEntities then
 * passes the HTML and the filled page header and footer to TicketPdfWriter, which writes PDF 1.4
 * bytes directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.PDF;
using MiroLin.Tech.BL.ProductLogo;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Tickets
{
    /// <summary>A value a template can name without an entity: [[#%NAME%]] or [[#%NAME%#Property.Path]].</summary>
    public class GlobalTag
    {
        private readonly Func<object> _value;
        public GlobalTag(string value, string display, Func<object> getValue) { Value = value; Display = display; _value = getValue; }
        public string Value { get; }
        public string Display { get; }
        /// <summary>
        /// The delegate runs on every call, so tags such as the dates are read at fill time, not
        /// when the tag is created.
        /// </summary>
        public object GetValue() => _value();
    }

    public class CurrentUserTag : GlobalTag
    {
        /// <summary>
        /// Yields null when there is no current user, which makes Values return no value for this
        /// tag.
        /// </summary>
        public CurrentUserTag() : base("%CURRENT_USER%", "User", () => IocContainer.Get<IUserSession>().CurrentUser?.Entity) { }
    }

    /// <summary>
    /// Fills ticket templates: each &lt;data value="[[#expr]]"&gt;label&lt;/data&gt; becomes the value of expr for the printed
    /// entities. expr is CLASSID#Path, %TAG%[#Path], Func(CLASSID#Path) with Func a supported command, or a sub-ticket
    /// {'id':templateId,'propertyPath':'CLASSID#PathToOwner'}. The filled HTML is rendered to a plain PDF.
    /// </summary>
    public class TicketGenerator
    {
        private const string FilterKey = "TicketGenerator.FilterDescription";
        /// <summary>
        /// Used only outside a web request and kept per thread; inside a request the text lives in
        /// HttpContext.Items under FilterKey and lasts for that request.
        /// </summary>
        [ThreadStatic] private static string _filterDescription;
        /// <summary>
        /// Matches a whole &lt;data ...&gt;...&lt;/data&gt; element whose value attribute is
        /// [[#...]]. Group e is the expression, ended lazily at the first ]]". The entire element,
        /// label included, is replaced. Example: &lt;data
        /// value="[[#%CURRENT_DATE%]]"&gt;Date&lt;/data&gt; gives e = %CURRENT_DATE%.
        /// </summary>
        private static readonly Regex DataTag = new Regex(@"<data\b[^>]*?\bvalue=""\[\[#(?<e>.*?)\]\]""[^>]*>.*?</data>", RegexOptions.Singleline | RegexOptions.Compiled);
        /// <summary>
        /// One &lt;tr&gt; element up to its first &lt;/tr&gt;, matched without regard to case.
        /// </summary>
        private static readonly Regex Row = new Regex(@"<tr\b[^>]*>.*?</tr>", RegexOptions.Singleline | RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Anchored Name(arg) form. The greedy p runs to the last ')', so Count(X#Lines.Qty) gives
        /// f = Count and p = X#Lines.Qty; an expression without parentheses fails and is treated as
        /// a plain path.
        /// </summary>
        private static readonly Regex Func = new Regex(@"^(?<f>\w+)\((?<p>.*)\)$", RegexOptions.Singleline | RegexOptions.Compiled);

        private readonly Type _entityType;
        private readonly TicketMode _mode;
        private readonly TicketTemplate _template;

        public TicketGenerator(long templateId)
        {
            _template = IocContainer.Get<IRepository<TicketTemplate, long>>().Get(templateId);
            _entityType = ClassesByIdRegistry.GetTypeById(_template.ClassId);
            _mode = _template.Mode;
        }

        /// <summary>
        /// With no templateId, _template stays null; GetValuedHeader and GetValuedFooter then
        /// return an empty string because Fill returns empty for null content.
        /// </summary>
        public TicketGenerator(Type entityType, TicketMode mode, long? templateId = null)
        {
            _entityType = entityType;
            _mode = mode;
            if (templateId != null)
                _template = IocContainer.Get<IRepository<TicketTemplate, long>>().Get(templateId.Value);
        }

        /// <summary>
        /// Names that Eval handles, grouped by use; Eval turns any other Name(...) into empty text.
        /// </summary>
        public static IEnumerable<string> GetSupportedOne2ManyCommands() => new[] { "Col", "Count" };
        public static IEnumerable<string> GetSupportedGroupingCommands() => new[] { "GroupBy" };
        public static IEnumerable<string> GetSupportedGroupingOne2ManyCommands() => new[] { "RowAll", "RowDistinct" };

        /// <summary>
        /// A new list is built on every call, including every tag lookup in Values.
        /// </summary>
        public static IList<GlobalTag> GetAllGlobalTags() => new List<GlobalTag>
        {
            new CurrentUserTag(),
            new GlobalTag("%CURRENT_DATE%", "Current Date", () => DateTime.Now.ToString("d", CultureInfo.CurrentCulture)),
            new GlobalTag("%CURRENT_DATE_TIME%", "Current Date with Time", () => DateTime.Now.ToString("g", CultureInfo.CurrentCulture)),
            new GlobalTag("%FILTER%", "Filter", () => HttpContext.Current != null ? HttpContext.Current.Items[FilterKey] : _filterDescription),
            new GlobalTag("%PRODUCT_LOGO%", "Product Logo", () =>
            {
                var logo = ProductLogoHelper.GetProductLogo();
                // Inlines the logo as a data URI, with the part after the last dot of the file
                // name as the image subtype (logo.png gives data:image/png;base64,...). The
                // HtmlString wrapper makes Format output it without encoding.
                return logo == null ? null : new HtmlString("<img src=\"data:image/" + logo.Name.Split('.').Last() + ";base64," + Convert.ToBase64String(logo.GetContentPrepared()) + "\" />");
            }),
        };

        /// <summary>Keeps the grid filter text for the tickets made in this request (tag %FILTER%).</summary>
        public static void SaveFilterDescriptionPerRequest(string description)
        {
            // Must run in the same request, or on the same thread outside one, before the ticket
            // is filled for %FILTER% to see the text.
            if (HttpContext.Current != null)
                HttpContext.Current.Items[FilterKey] = description;
            else
                _filterDescription = description;
        }

        /// <summary>Templates of the entity type or of any type whose mode fits the generator's mode (Empty: all modes).</summary>
        public IEnumerable<TicketTemplate> GetAllTemplates()
        {
            // Guid.Empty is the class id of templates that apply to any class.
            Guid classId = ClassesByIdRegistry.GetIdByTypeAsGuid(_entityType), any = EntityClassId.Any.Id;
            // The class filter runs in the query; Fits runs in memory after ToList, as a plain
            // method call on the loaded templates.
            return IocContainer.Get<IRepository<TicketTemplate, long>>().Queryable.Where(t => t.ClassId == classId || t.ClassId == any).ToList().Where(t => Fits(_mode, t.Mode));
        }

        /// <summary>
        /// Example: a Normal query accepts Normal, SingleEntity and FullEntity templates, and a
        /// Lite query accepts Lite and FullEntity, so a FullEntity template appears under both. Any
        /// other query mode, such as Utilization, accepts only its own mode.
        /// </summary>
        private static bool Fits(TicketMode query, TicketMode mode)
        {
            switch (query)
            {
                case TicketMode.Empty: return true;
                case TicketMode.Normal: return mode == TicketMode.Normal || mode == TicketMode.SingleEntity || mode == TicketMode.FullEntity;
                case TicketMode.Grouping: return mode == TicketMode.Grouping || mode == TicketMode.GroupingInherit;
                case TicketMode.Lite: return mode == TicketMode.Lite || mode == TicketMode.FullEntity;
                default: return mode == query;
            }
        }

        /// <summary>
        /// Filled with no entity and an empty group, so only global %TAG% expressions yield values;
        /// entity paths give empty text and Count gives "0".
        /// </summary>
        public string GetValuedHeader() => Fill(_template?.HeaderContent, null, Array.Empty<object>());
        public string GetValuedFooter() => Fill(_template?.FooterContent, null, Array.Empty<object>());

        public string GenerateTicketHtml(IEnumerable<string> entitiesIds)
        {
            var entities = Load(entitiesIds);
            var sb = new StringBuilder();
            // The layout follows the template's own mode, not the generator's _mode.
            switch (_template.Mode)
            {
                case TicketMode.Grouping:
                case TicketMode.GroupingInherit:
                    // In grouping modes, header and footer see the first entity (null if none were
                    // found) with all entities as the group.
                    sb.Append(Fill(_template.HeaderContent, entities.FirstOrDefault(), entities));
                    AppendGroups(sb, _template.Groupings.OrderBy(g => g.Order).ToList(), 0, entities);
                    sb.Append(Fill(_template.FooterContent, entities.FirstOrDefault(), entities));
                    break;
                case TicketMode.SingleEntity:
                case TicketMode.Normal:
                    // One ticket per entity, each on its own page.
                    sb.Append(string.Join("<div style=\"page-break-after:always\"></div>", entities.Select(e =>
                        Fill(_template.HeaderContent, e, new[] { e }) + Fill(_template.GeneralInfoContent, e, new[] { e }) + Fill(_template.FooterContent, e, new[] { e }))));
                    break;
                // Lite, FullEntity and every other mode: one shared header and footer around one
                // body per entity, in a single flow.
                default:
                    sb.Append(Fill(_template.HeaderContent, entities.FirstOrDefault(), entities));
                    foreach (var e in entities)
                        sb.Append(Fill(_template.GeneralInfoContent, e, new[] { e }));
                    sb.Append(Fill(_template.FooterContent, entities.FirstOrDefault(), entities));
                    break;
            }
            return sb.ToString();
        }

        public byte[] GeneratePdfForEntities(IEnumerable<string> entitiesIds, string caption, PdfPageSettings pageSettings, out string fileName)
        {
            // The caption, or else the template code, names the file; e.g. caption null and code
            // INV gives INV.pdf.
            fileName = (caption ?? _template.Code) + ".pdf";
            string html = GenerateTicketHtml(entitiesIds);
            // The page header and footer are filled without an entity, so only global tags resolve
            // in them.
            return TicketPdfWriter.Write(html, Fill(_template.PageHeaderContent, null, Array.Empty<object>()), _template.PageHeaderStartPage,
                Fill(_template.PageFooterContent, null, Array.Empty<object>()), _template.PageFooterStartPage, pageSettings ?? new PdfPageSettings());
        }

        private IList<object> Load(IEnumerable<string> ids)
        {
            // Each id string is converted to the type's id type with the invariant culture (e.g.
            // "42" becomes 42 for a long id); an id that cannot be converted throws, and ids whose
            // entity is not found are dropped.
            Type idType = MappingConvention.GetIdType(_entityType);
            var entities = ids.Select(id => RepositoryHelper.Get(_entityType, Convert.ChangeType(id, idType, CultureInfo.InvariantCulture), EagerLoadingMode.CascadeDetails)).Where(e => e != null).ToList();
            // Every loaded entity must satisfy the template condition; one mismatch aborts the
            // whole ticket.
            if (_template.Condition != null && entities.Any(e => !_template.Condition.IsTrueFor((IEntity)e)))
                throw new InvalidOperationException(SR.TicketEntityDoesntMatchCondition);
            return entities;
        }

        /// <summary>
        /// Each level groups the entities by the formatted values of its GroupedBy path joined with
        /// ", ". For example, two entities whose City is Paris form one group keyed "Paris", and
        /// entities with no value share the empty key. Groups keep first-appearance order, and
        /// recursion ends after the last level.
        /// </summary>
        private void AppendGroups(StringBuilder sb, IList<TicketGroupingTemplate> levels, int level, IList<object> entities)
        {
            if (level >= levels.Count)
                return;
            var lvl = levels[level];
            var path = new PropertyPathInfo(lvl.GroupedBy).PropertyPathFromRoot;
            foreach (var group in entities.GroupBy(e => string.Join(", ", Walk(e, path).Select(Format))))
            {
                var items = group.ToList();
                // items[0] supplies plain tags, while GroupBy, RowAll and RowDistinct see every
                // item of the group.
                sb.Append(Fill(lvl.Header, items[0], items));
                AppendGroups(sb, levels, level + 1, items);
                // Content and footer come after the nested levels, so a group's inner groups print
                // between its header and its content.
                sb.Append(Fill(lvl.Content, items[0], items)).Append(Fill(lvl.Footer, items[0], items));
            }
        }

        /// <summary>Fills the tags of one template part for an entity and the entities of its group.</summary>
        private string Fill(string content, object entity, IList<object> group)
        {
            if (string.IsNullOrEmpty(content))
                return string.Empty;
            // A table row with Col(...) cells repeats once per value of the longest column.
            content = Row.Replace(content, row =>
            {
                // Only Col(...) cells count. n is the longest column, so with one Col giving 3
                // values and another giving 2, the row repeats 3 times and the shorter column's
                // third cell is empty. Other tags in the row stay in place for the final replace,
                // so each copy repeats the same value.
                var cols = DataTag.Matches(row.Value).Cast<Match>().Select(m => Func.Match(m.Groups["e"].Value))
                    .Where(m => m.Success && m.Groups["f"].Value == "Col").Select(m => Values(m.Groups["p"].Value, entity).ToList()).ToList();
                // A row with no Col cells is left unchanged. If every Col is empty, n is 0 and the
                // row is removed.
                if (cols.Count == 0)
                    return row.Value;
                int n = cols.Max(c => c.Count);
                return string.Concat(Enumerable.Range(0, n).Select(i => DataTag.Replace(row.Value, m =>
                {
                    var f = Func.Match(m.Groups["e"].Value);
                    if (!f.Success || f.Groups["f"].Value != "Col")
                        return m.Value;
                    var vals = Values(f.Groups["p"].Value, entity).ToList();
                    return i < vals.Count ? Format(vals[i]) : string.Empty;
                })));
            });
            // Runs after the row expansion, so Col tags inside rows are already values; Col tags
            // outside a row reach Eval and are joined with <br/>.
            return DataTag.Replace(content, m => Eval(m.Groups["e"].Value, entity, group));
        }

        private string Eval(string expr, object entity, IList<object> group)
        {
            // A leading { marks a JSON sub-ticket spec; JObject.Parse accepts the single-quoted
            // form {'id':5,'propertyPath':'CLASSID#Owner'}.
            if (expr.StartsWith("{"))
                return SubTicket(JObject.Parse(expr), entity);
            var f = Func.Match(expr);
            // A plain path gives all its values joined with ", ".
            if (!f.Success)
                return string.Join(", ", Values(expr, entity).Select(Format));
            string p = f.Groups["p"].Value;
            switch (f.Groups["f"].Value)
            {
                // Counts the flattened values, so a path through a list of 3 lines gives "3".
                case "Count": return Values(p, entity).Count().ToStringInvariant();
                case "Col": return string.Join("<br/>", Values(p, entity).Select(Format));
                // Reads the path from the group's first entity only.
                case "GroupBy": return string.Join(", ", Values(p, group.FirstOrDefault()).Select(Format));
                case "RowAll": return string.Join(", ", group.SelectMany(e => Values(p, e)).Select(Format));
                // Like RowAll, but repeated formatted strings are dropped, keeping the first
                // occurrence's order.
                case "RowDistinct": return string.Join(", ", group.SelectMany(e => Values(p, e)).Select(Format).Distinct());
                default: return string.Empty;
            }
        }

        /// <summary>Renders the sub-template for the entities whose path (CLASSID#Path) leads to the entity.</summary>
        private string SubTicket(JObject spec, object entity)
        {
            if (entity == null)
                return string.Empty;
            // The id arrives as text in the JSON; propertyPath names the sub entity class before #
            // and the property path from it back to this entity after #.
            var sub = IocContainer.Get<IRepository<TicketTemplate, long>>().Get(long.Parse((string)spec["id"], CultureInfo.InvariantCulture));
            var parts = ((string)spec["propertyPath"]).Split('#');
            Type subType = ClassesByIdRegistry.GetTypeById(parts[0]);
            var queryable = RepositoryHelper.GetRepositoryByType(subType).Queryable;
            var prm = Expression.Parameter(subType);
            // Builds x => x.A.B == entity; e.g. 'CLASSID#Order' gives Where(x => x.Order ==
            // entity) on the sub type's queryable.
            Expression body = parts[1].Split('.').Aggregate((Expression)prm, Expression.Property);
            var where = Expression.Call(typeof(Queryable), nameof(Queryable.Where), new[] { subType }, queryable.Expression,
                Expression.Quote(Expression.Lambda(Expression.Equal(body, Expression.Constant(entity, body.Type)), prm)));
            // Each matching row is filled with the sub template's body, with all matches as its
            // group.
            var items = queryable.Provider.CreateQuery(where).Cast<object>().ToList();
            return string.Concat(items.Select(e => Fill(sub.GeneralInfoContent, e, items)));
        }

        /// <summary>Values of CLASSID#Path for the entity, or of %TAG%[#Path]; collections on the way are flattened.</summary>
        private static IEnumerable<object> Values(string path, object entity)
        {
            var parts = path.Split('#');
            object root = entity;
            // An unknown tag leaves root null, which gives no values.
            if (parts[0].StartsWith("%"))
                root = GetAllGlobalTags().FirstOrDefault(t => t.Value == parts[0])?.GetValue();
            // Without #, the root itself is the single value: the tag's value for a tag, or the
            // entity for a bare class id.
            return parts.Length > 1 ? Walk(root, parts[1]) : root == null ? Enumerable.Empty<object>() : new[] { root };
        }

        private static IEnumerable<object> Walk(object root, string path)
        {
            // Each step reads the named public property by reflection. A missing property or a
            // null value drops that branch, and a non-string collection is flattened, so
            // Lines.Product over an order with 2 lines yields 2 products. ToList evaluates each
            // step once.
            IEnumerable<object> cur = root == null ? Enumerable.Empty<object>() : new[] { root };
            foreach (var name in path.Split('.'))
                cur = cur.SelectMany(o =>
                {
                    var v = o.GetType().GetProperty(name)?.GetValue(o);
                    return v is IEnumerable en && !(v is string) ? en.Cast<object>() : v == null ? Enumerable.Empty<object>() : new[] { v };
                }).ToList();
            return cur;
        }

        /// <summary>
        /// HtmlString values pass through as they are; all others are converted with the current
        /// culture and HTML-encoded, so &lt;b&gt; in the data shows as text.
        /// </summary>
        private static string Format(object v) => v is IHtmlString h ? h.ToHtmlString() : WebUtility.HtmlEncode(Convert.ToString(v, CultureInfo.CurrentCulture));
    }

    /// <summary>Plain HTML-to-PDF rendering: the text of the HTML in Helvetica, wrapped and paged, with page header/footer text.</summary>
    internal static class TicketPdfWriter
    {
        /// <summary>
        /// Values in points. CharWidth is a fixed per-character width, used only to count how many
        /// characters fit on a line.
        /// </summary>
        private const float FontSize = 10, Leading = 12, CharWidth = 5.2f;

        internal static byte[] Write(string html, string pageHeader, int headerStart, string pageFooter, int footerStart, PdfPageSettings s)
        {
            s.NormalizeSettings();
            bool land = s.PageOrientation == PageOrientation.Landscape;
            // A4 in points (595 x 842), swapped for landscape.
            float w = land ? 842 : 595, h = land ? 595 : 842;
            // Example: portrait with 36 pt left and right margins gives (595 - 72) / 5.2 = 100
            // characters per line; never fewer than 10.
            int perLine = Math.Max(10, (int)((w - s.LeftMargin - s.RightMargin) / CharWidth));
            // Two lines are reserved for the header line and the gap below it; e.g. 36 pt top and
            // bottom margins give 770 / 12 = 64, minus 2 = 62 lines, and never fewer than 1.
            int perPage = Math.Max(1, (int)((h - s.TopMargin - s.BottomMargin) / Leading) - 2);
            // Wrapped lines are cut into pages of perPage lines. DefaultIfEmpty keeps one blank
            // page when the HTML has no text, so the PDF always has at least one page.
            var pages = Wrap(ToText(html), perLine).Select((l, i) => (l, i)).GroupBy(x => x.i / perPage, x => x.l).Select(g => g.ToList()).DefaultIfEmpty(new List<string>()).ToList();
            // Only the first text line of the page header and of the page footer is printed.
            string head = ToText(pageHeader).FirstOrDefault(), foot = ToText(pageFooter).FirstOrDefault();

            // Objects 1 to 3 are the catalog, the page tree (filled in after the loop, once the
            // page references are known) and the font. Each page then adds a content stream and a
            // page object, numbered by their 1-based position in objs.
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var kids = new List<string>();
            for (int p = 0; p < pages.Count; p++)
            {
                var c = new StringBuilder();
                void Line(string text, float y) => c.Append(FormattableString.Invariant($"BT /F1 {FontSize} Tf {s.LeftMargin} {y} Td ({Esc(text)}) Tj ET\n"));
                float top = h - s.TopMargin - FontSize;
                // headerStart and footerStart are 1-based page numbers; headerStart 2 skips the
                // header on the first page, and 1 or less prints it on every page.
                if (head != null && p + 1 >= headerStart) Line(head, top);
                // Body lines start two line pitches below the header line.
                for (int i = 0; i < pages[p].Count; i++) Line(pages[p][i], top - (i + 2) * Leading);
                if (foot != null && p + 1 >= footerStart) Line(foot, s.BottomMargin);
                // c.Length counts characters; Esc leaves only characters of code 255 or less, each
                // written as one byte in code page 1252, so the count matches the byte length.
                objs.Add(FormattableString.Invariant($"<< /Length {c.Length} >>\nstream\n{c}endstream"));
                // The stream was just added, so objs.Count is its object number; on the first page
                // the stream is object 4 and this page object becomes 5.
                objs.Add(FormattableString.Invariant($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {w} {h}] /Resources << /Font << /F1 3 0 R >> >> /Contents {objs.Count} 0 R >>"));
                kids.Add(objs.Count + " 0 R");
            }
            objs[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids) + "] /Count " + kids.Count + " >>";

            var enc = Encoding.GetEncoding(1252);
            using (var ms = new MemoryStream())
            {
                var offsets = new List<long>();
                void Put(string t) { var b = enc.GetBytes(t); ms.Write(b, 0, b.Length); }
                Put("%PDF-1.4\n");
                // Each object's byte offset is recorded before it is written, for the xref table.
                for (int i = 0; i < objs.Count; i++) { offsets.Add(ms.Position); Put((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n"); }
                long xref = ms.Position;
                // Entry 0 of the xref is the free-list head, followed by one 10-digit offset per
                // object; /Size counts that free entry as well.
                Put("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n" + string.Concat(offsets.Select(o => o.ToString("D10") + " 00000 n \n")));
                Put("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                return ms.ToArray();
            }
        }

        private static IEnumerable<string> ToText(string html)
        {
            if (string.IsNullOrEmpty(html)) return Enumerable.Empty<string>();
            // a script's or a style's text is not what the page shows
            string t = Regex.Replace(html, @"<(script|style)\b[^>]*>.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            // Tags that end a line become newlines, and closing cells become two spaces so columns
            // stay apart.
            t = Regex.Replace(t, @"<(br|/p|/tr|/div|/h\d|/li)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            t = Regex.Replace(t, @"</t[dh]>", "  ", RegexOptions.IgnoreCase);
            // All remaining tags are then stripped, entities decoded and non-breaking spaces
            // turned into plain spaces; lines that are empty after trimming are dropped.
            t = WebUtility.HtmlDecode(Regex.Replace(t, "<[^>]+>", string.Empty)).Replace('\u00A0', ' ');
            return t.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0);
        }

        /// <summary>
        /// Hard cuts every max characters with no word breaking; e.g. 250 characters with max 100
        /// give lines of 100, 100 and 50.
        /// </summary>
        private static IEnumerable<string> Wrap(IEnumerable<string> lines, int max) =>
            lines.SelectMany(l => Enumerable.Range(0, (l.Length + max - 1) / max).Select(i => l.Substring(i * max, Math.Min(max, l.Length - i * max))));

        /// <summary>
        /// Characters above 255 become ?, and backslash and parentheses are escaped for a PDF
        /// literal string.
        /// </summary>
        private static string Esc(string s) => new string(s.Select(ch => ch > 255 ? '?' : ch).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
    }
}
