// Stand-in for Kendo.Mvc UI helpers: Html.Kendo() widget builders (TabStrip, NumericTextBox, TreeView, Grid)
// rendering the element plus the jQuery initialisation script that the Kendo UI client library reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Script.Serialization;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public static class HtmlHelperExtension
    {
        public static WidgetFactory Kendo(this HtmlHelper helper) => new WidgetFactory(helper);
    }

    public partial class WidgetFactory
    {
        public WidgetFactory(HtmlHelper helper) { HtmlHelper = helper; }
        public HtmlHelper HtmlHelper { get; }
        public TabStripBuilder TabStrip() => new TabStripBuilder(HtmlHelper);
        public NumericTextBoxBuilder<T> NumericTextBox<T>() where T : struct => new NumericTextBoxBuilder<T>(HtmlHelper);
        public NumericTextBoxBuilder<double> NumericTextBox() => NumericTextBox<double>();
        /// <summary>A numeric text box of whole numbers.</summary>
        public NumericTextBoxBuilder<int> IntegerTextBox() => NumericTextBox<int>().Format("n0").Decimals(0);
        public TreeViewBuilder TreeView() => new TreeViewBuilder(HtmlHelper);
        public GridBuilder<T> Grid<T>(IEnumerable<T> data) where T : class => new GridBuilder<T>(HtmlHelper, data);
        /// <summary>A grid whose rows the data source reads.</summary>
        public GridBuilder<T> Grid<T>() where T : class => new GridBuilder<T>(HtmlHelper, null);
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public abstract class WidgetBuilderBase<TBuilder> : IHtmlString where TBuilder : WidgetBuilderBase<TBuilder>
    {
        protected WidgetBuilderBase(HtmlHelper helper, string plugin, string tag) { Helper = helper; Plugin = plugin; Tag = tag; }
        protected HtmlHelper Helper { get; }
        protected string Plugin { get; }
        protected string Tag { get; }
        protected string WidgetName { get; private set; }
        protected IDictionary<string, object> Attributes { get; } = new Dictionary<string, object>();
        protected IDictionary<string, object> Options { get; } = new Dictionary<string, object>();

        public TBuilder Name(string name) { WidgetName = name; return (TBuilder)this; }

        public TBuilder HtmlAttributes(object attributes)
        {
            var dict = attributes as IDictionary;
            if (dict != null) foreach (DictionaryEntry e in dict) Attributes[e.Key.ToString()] = e.Value;
            else foreach (var kv in HtmlHelper.AnonymousObjectToHtmlAttributes(attributes)) Attributes[kv.Key] = kv.Value;
            return (TBuilder)this;
        }

        protected virtual string InnerHtml() => "";

        public string ToHtmlString()
        {
            // A widget with no Name is rendered here with an id made from an empty string, where
            // the library refuses to render a widget that has no name.
            var id = HtmlHelper.GenerateIdFromName(WidgetName ?? "");
            var tag = new TagBuilder(Tag);
            foreach (var kv in Attributes) tag.MergeAttribute(kv.Key, Convert.ToString(kv.Value));
            tag.MergeAttribute("id", id, true);
            if (Tag == "input") tag.MergeAttribute("name", WidgetName ?? "", true);
            tag.InnerHtml = InnerHtml();
            var json = new JavaScriptSerializer().Serialize(Options);
            foreach (var ev in EventHandlers) json = json.TrimEnd('}') + (json.Length > 2 ? "," : "") + "\"" + ev.Key + "\":" + ev.Value + "}";
            var html = tag.ToString(Tag == "input" ? TagRenderMode.SelfClosing : TagRenderMode.Normal)
                + "<script>jQuery(function(){jQuery(\"#" + id + "\")." + Plugin + "(" + json + ");});</script>";
            // Inside a client (kendo) template '#' and the closing script tag must be escaped.
            return _isClientTemplate ? html.Replace("#", "\\#").Replace("</script>", "<\\/script>") : html;
        }

        private bool _isClientTemplate;
        /// <summary>The widget is rendered inside a client template.</summary>
        public TBuilder ToClientTemplate() { _isClientTemplate = true; return (TBuilder)this; }

        /// <summary>Writes the widget to the view being rendered.</summary>
        public void Render() => Helper.ViewContext.Writer.Write(ToHtmlString());

        protected IDictionary<string, string> EventHandlers { get; } = new Dictionary<string, string>();
        public override string ToString() => ToHtmlString();
    }

    public partial class TabStripBuilder : WidgetBuilderBase<TabStripBuilder>
    {
        private readonly TabStripItemFactory _items = new TabStripItemFactory();
        public TabStripBuilder(HtmlHelper helper) : base(helper, "kendoTabStrip", "div") { }
        public TabStripBuilder Items(Action<TabStripItemFactory> add) { add?.Invoke(_items); return this; }
        public TabStripBuilder SelectedIndex(int index) { for (var i = 0; i < _items.Items.Count; i++) _items.Items[i].IsSelected = i == index; return this; }

        protected override string InnerHtml()
        {
            var visible = _items.Items.Where(i => i.IsVisible).ToList();
            var sb = new StringBuilder("<ul>");
            foreach (var i in visible) sb.Append(i.IsSelected ? "<li class=\"k-state-active\">" : "<li>").Append(HttpUtility.HtmlEncode(i.ItemText)).Append("</li>");
            sb.Append("</ul>");
            foreach (var i in visible) sb.Append("<div>").Append(i.ItemContent?.Invoke(null)).Append("</div>");
            if (visible.Any(i => i.ContentUrl != null)) Options["contentUrls"] = visible.Select(i => i.ContentUrl).ToArray();
            return sb.ToString();
        }
    }

    public class TabStripItemFactory
    {
        internal List<TabStripItemBuilder> Items { get; } = new List<TabStripItemBuilder>();
        public TabStripItemBuilder Add() { var b = new TabStripItemBuilder(); Items.Add(b); return b; }
    }

    public class TabStripItemBuilder
    {
        internal string ItemText; internal Func<object, object> ItemContent; internal bool IsSelected; internal bool IsVisible = true;
        public TabStripItemBuilder Text(string text) { ItemText = text; return this; }
        public TabStripItemBuilder Content(Func<object, object> content) { ItemContent = content; return this; }
        public TabStripItemBuilder Selected(bool value) { IsSelected = value; return this; }
        public TabStripItemBuilder Visible(bool value) { IsVisible = value; return this; }
        internal string ContentUrl;
        /// <summary>The tab's content is loaded from the address when the tab is opened.</summary>
        public TabStripItemBuilder LoadContentFrom(string url) { ContentUrl = url; return this; }
    }

    public partial class NumericTextBoxBuilder<T> : WidgetBuilderBase<NumericTextBoxBuilder<T>> where T : struct
    {
        public NumericTextBoxBuilder(HtmlHelper helper) : base(helper, "kendoNumericTextBox", "input") { Attributes["type"] = "number"; }
        public NumericTextBoxBuilder<T> Min(T? v) { Options["min"] = v; return this; }
        public NumericTextBoxBuilder<T> Max(T? v) { Options["max"] = v; return this; }
        public NumericTextBoxBuilder<T> Decimals(int v) { Options["decimals"] = v; return this; }
        public NumericTextBoxBuilder<T> RestrictDecimals(bool v) { Options["restrictDecimals"] = v; return this; }
        public NumericTextBoxBuilder<T> Format(string v) { Options["format"] = v; return this; }
        public NumericTextBoxBuilder<T> Value(T? v) { Attributes["value"] = v.HasValue ? Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture) : ""; return this; }
        public NumericTextBoxBuilder<T> Enable(bool v) { if (!v) Attributes["disabled"] = "disabled"; else Attributes.Remove("disabled"); return this; }
        public NumericTextBoxBuilder<T> Events(Action<NumericTextBoxEventBuilder> add) { add?.Invoke(new NumericTextBoxEventBuilder(EventHandlers)); return this; }
    }

    public class NumericTextBoxEventBuilder
    {
        private readonly IDictionary<string, string> _events;
        public NumericTextBoxEventBuilder(IDictionary<string, string> events) { _events = events; }
        public NumericTextBoxEventBuilder Change(string handler) { _events["change"] = handler; return this; }
        public NumericTextBoxEventBuilder Spin(string handler) { _events["spin"] = handler; return this; }
    }

    public class TreeViewBuilder : WidgetBuilderBase<TreeViewBuilder>
    {
        private readonly TreeViewItemFactory _items = new TreeViewItemFactory();
        public TreeViewBuilder(HtmlHelper helper) : base(helper, "kendoTreeView", "div") { }
        public TreeViewBuilder Items(Action<TreeViewItemFactory> add) { add?.Invoke(_items); return this; }
        public TreeViewBuilder AutoBind(bool v) { Options["autoBind"] = v; return this; }
        public TreeViewBuilder DragAndDrop(bool v) { Options["dragAndDrop"] = v; return this; }
        public TreeViewBuilder ExpandAll(bool v) { if (v) _items.ExpandAll(); return this; }
        public TreeViewBuilder Checkboxes(Action<TreeViewCheckboxesBuilder> configure)
        {
            var checkboxes = new TreeViewCheckboxesBuilder();
            configure?.Invoke(checkboxes);
            Options["checkboxes"] = checkboxes.Options;
            return this;
        }
        public TreeViewBuilder Events(Action<TreeViewEventBuilder> configure)
        {
            var events = new TreeViewEventBuilder();
            configure?.Invoke(events);
            foreach (var handler in events.Handlers) EventHandlers[handler.Key] = handler.Value;
            return this;
        }
        protected override string InnerHtml() => _items.ToHtml();
    }

    public class TreeViewItemFactory
    {
        internal List<TreeViewItemBuilder> Items { get; } = new List<TreeViewItemBuilder>();
        public TreeViewItemBuilder Add() { var b = new TreeViewItemBuilder(); Items.Add(b); return b; }
        internal void ExpandAll() { foreach (var i in Items) { i.IsExpanded = true; i.Children.ExpandAll(); } }
        internal string ToHtml() => Items.Count == 0 ? "" : "<ul>" + string.Concat(Items.Select(i => i.ToHtml())) + "</ul>";
    }

    public class TreeViewItemBuilder
    {
        internal string ItemText, ItemId; internal bool IsExpanded, IsChecked, IsEncoded = true, HasChildItems, IsVisible = true; internal bool? IsEnabled;
        internal readonly TreeViewItemFactory Children = new TreeViewItemFactory();
        internal readonly IDictionary<string, object> Attributes = new Dictionary<string, object>();
        public TreeViewItemBuilder Text(string v) { ItemText = v; return this; }
        public TreeViewItemBuilder Id(string v) { ItemId = v; return this; }
        public TreeViewItemBuilder Expanded(bool v) { IsExpanded = v; return this; }
        public TreeViewItemBuilder Checked(bool v) { IsChecked = v; return this; }
        public TreeViewItemBuilder Enabled(bool v) { IsEnabled = v; return this; }
        public TreeViewItemBuilder HasChildren(bool v) { HasChildItems = v; return this; }
        public TreeViewItemBuilder Visible(bool v) { IsVisible = v; return this; }
        public TreeViewItemBuilder Encoded(bool v) { IsEncoded = v; return this; }
        public TreeViewItemBuilder HtmlAttributes(object attrs) { foreach (var kv in HtmlHelper.AnonymousObjectToHtmlAttributes(attrs)) Attributes[kv.Key] = kv.Value; return this; }
        public TreeViewItemBuilder HtmlAttributes(IDictionary<string, object> attrs) { foreach (var kv in attrs) Attributes[kv.Key] = kv.Value; return this; }
        public TreeViewItemBuilder Items(Action<TreeViewItemFactory> add) { add?.Invoke(Children); return this; }

        internal string ToHtml()
        {
            var li = new TagBuilder("li");
            foreach (var kv in Attributes) li.MergeAttribute(kv.Key, Convert.ToString(kv.Value));
            if (ItemId != null) li.MergeAttribute("data-id", ItemId);
            li.MergeAttribute("data-expanded", IsExpanded ? "true" : "false");
            if (IsChecked) li.MergeAttribute("data-checked", "true");
            if (IsEnabled == false) li.MergeAttribute("data-enabled", "false");
            if (HasChildItems) li.MergeAttribute("data-has-children", "true");
            if (!IsVisible) li.MergeAttribute("hidden", "hidden");
            li.InnerHtml = (IsEncoded ? HttpUtility.HtmlEncode(ItemText) : ItemText) + Children.ToHtml();
            return li.ToString();
        }
    }

    public partial class GridBuilder<T> : WidgetBuilderBase<GridBuilder<T>> where T : class
    {
        private readonly IEnumerable<T> _data;
        private readonly GridColumnFactory<T> _columns = new GridColumnFactory<T>();
        public GridBuilder(HtmlHelper helper, IEnumerable<T> data) : base(helper, "kendoGrid", "div") { _data = data ?? Enumerable.Empty<T>(); _columns.Container = Component; }
        public GridBuilder<T> Columns(Action<GridColumnFactory<T>> add) { add?.Invoke(_columns); return this; }

        protected override string InnerHtml()
        {
            var sb = new StringBuilder("<table><thead><tr>");
            foreach (var c in _columns.Columns) sb.Append("<th data-field=\"").Append(HttpUtility.HtmlAttributeEncode(c.Member)).Append("\">").Append(c.ColumnTitle ?? HttpUtility.HtmlEncode(c.Member)).Append("</th>");
            sb.Append("</tr></thead><tbody>");
            foreach (var row in _data)
            {
                sb.Append("<tr>");
                foreach (var c in _columns.Columns) sb.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(CellValue(row, c.Member)))).Append("</td>");
                sb.Append("</tr>");
            }
            return sb.Append("</tbody></table>").ToString();
        }

        /// <summary>A cell's value: the row's field or property of the column's name (the rows are of the grid's own row types).</summary>
        private static object CellValue(T row, string member)
        {
            var type = row.GetType();
            // For a nested member, GetExpressionText gives a dotted path such as Customer.Name. No
            // field or property has that name, so the cell stays empty here, while the library
            // evaluates the bound expression itself.
            return type.GetField(member)?.GetValue(row) ?? type.GetProperty(member)?.GetValue(row);
        }
    }

    public partial class GridColumnFactory<T> where T : class
    {
        internal List<GridBoundColumnBuilder<T>> Columns { get; } = new List<GridBoundColumnBuilder<T>>();
        public GridBoundColumnBuilder<T> Bound(string memberName) { var c = new GridBoundColumnBuilder<T>(memberName); Columns.Add(c); return c; }
        /// <summary>A column of a field of dynamic rows; the rendered table needs only the field's name.</summary>
        public GridBoundColumnBuilder<T> Bound(Type memberType, string memberName) => Bound(memberName);
        public GridBoundColumnBuilder<T> Bound<TValue>(System.Linq.Expressions.Expression<Func<T, TValue>> expression) =>
            Bound(typeof(TValue), ExpressionHelper.GetExpressionText(expression));
    }

    public partial class GridBoundColumnBuilder<T> : GridColumnBuilderBase<GridBoundColumnBuilder<T>> where T : class
    {
        internal GridBoundColumnBuilder(string member) { Member = member; }
        internal string Member, ColumnTitle;
        /// <summary>
        /// The format is only recorded as an option here. InnerHtml writes each cell through
        /// Convert.ToString without it, while the library applies a bound column's format to the
        /// cells it renders on the server.
        /// </summary>
        public GridBoundColumnBuilder<T> Format(string format) => Set("format", format);
        public GridBoundColumnBuilder<T> Title(string title) { ColumnTitle = title; return this; }
    }
}
