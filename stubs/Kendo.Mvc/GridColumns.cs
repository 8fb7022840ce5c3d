// Stand-in for Kendo.Mvc: grid column, filter-row, event, toolbar and pivot settings a grid model sets.
// Each builder records its settings under the option names of the Kendo UI client widget.
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Kendo.Mvc.UI
{
    public enum GridFilterMode { Row, Menu }
}

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>Settings recorded by a fluent builder.</summary>
    public abstract class OptionsBuilder<TBuilder> where TBuilder : OptionsBuilder<TBuilder>
    {
        public IDictionary<string, object> Options { get; } = new Dictionary<string, object>();

        protected TBuilder Set(string name, object value)
        {
            Options[name] = value;
            return (TBuilder)this;
        }

        protected TBuilder Nested<TChild>(string name, Action<TChild> configure) where TChild : OptionsBuilder<TChild>, new()
        {
            var child = new TChild();
            configure?.Invoke(child);
            Options[name] = child.Options;
            return (TBuilder)this;
        }
    }

    public abstract class GridColumnBuilderBase<TBuilder> : OptionsBuilder<TBuilder> where TBuilder : GridColumnBuilderBase<TBuilder>
    {
        public TBuilder HtmlAttributes(object attributes) => Set("attributes", HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        public TBuilder HeaderHtmlAttributes(object attributes) => Set("headerAttributes", HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        public TBuilder HeaderTemplate(string template) => Set("headerTemplate", template);
        /// <summary>
        /// The Razor template is run once here, with a null item, and only its text is kept;
        /// Kendo.Mvc instead keeps the template and renders it when the grid is rendered.
        /// </summary>
        public TBuilder HeaderTemplate(Func<object, object> template) => Set("headerTemplate", Convert.ToString(template(null)));
        public TBuilder ClientTemplate(string template) => Set("template", template);
        public TBuilder ClientFooterTemplate(string template) => Set("footerTemplate", template);
        public TBuilder ClientGroupHeaderTemplate(string template) => Set("groupHeaderTemplate", template);
        public TBuilder ClientGroupHeaderColumnTemplate(string template) => Set("groupHeaderColumnTemplate", template);
        public TBuilder ClientGroupFooterTemplate(string template) => Set("groupFooterTemplate", template);
        public TBuilder Width(int pixels) => Set("width", pixels);
        public TBuilder Width(string width) => Set("width", width);
        public TBuilder Locked(bool value = true) => Set("locked", value);
        public TBuilder Lockable(bool value) => Set("lockable", value);
        public TBuilder Sortable(bool value) => Set("sortable", value);
        public TBuilder Hidden(bool value = true) => Set("hidden", value);
        public TBuilder Filterable(bool value) => Set("filterable", value);
        public TBuilder Filterable(Action<GridBoundColumnFilterableBuilder> configure) => Nested("filterable", configure);
    }

    public partial class GridBoundColumnBuilder<T>
    {
        /// <summary>The server template of the cells.</summary>
        public Func<T, object> ServerTemplate { get; private set; }
        public GridBoundColumnBuilder<T> Template(Func<T, object> template) { ServerTemplate = template; return this; }
        public GridBoundColumnBuilder<T> Template(Action<T> template) { ServerTemplate = o => { template(o); return null; }; return this; }
    }

    /// <summary>A column without a bound field: a server template per row.</summary>
    public class GridTemplateColumnBuilder<T> : GridColumnBuilderBase<GridTemplateColumnBuilder<T>> where T : class
    {
        public GridTemplateColumnBuilder(Func<T, object> template) { ServerTemplate = template; }
        public Func<T, object> ServerTemplate { get; }
        public GridTemplateColumnBuilder<T> Title(string title) => Set("title", title);
    }

    public partial class GridColumnFactory<T>
    {
        internal List<GridTemplateColumnBuilder<T>> TemplateColumns { get; } = new List<GridTemplateColumnBuilder<T>>();

        /// <summary>The grid the columns belong to.</summary>
        public Kendo.Mvc.UI.Grid<T> Container { get; internal set; }

        public GridTemplateColumnBuilder<T> Template(Func<T, object> template)
        {
            var column = new GridTemplateColumnBuilder<T>(template);
            TemplateColumns.Add(column);
            return column;
        }

        public GridTemplateColumnBuilder<T> Template(Action<T> template) => Template(o => { template(o); return null; });
    }

    public class GridBoundColumnFilterableBuilder : OptionsBuilder<GridBoundColumnFilterableBuilder>
    {
        public GridBoundColumnFilterableBuilder Enabled(bool value) => Set("enabled", value);
        public GridBoundColumnFilterableBuilder Mode(GridFilterMode mode) => Set("mode", mode == GridFilterMode.Row ? "row" : "menu");
        public GridBoundColumnFilterableBuilder Messages(Action<FilterableMessagesBuilder> configure) => Nested("messages", configure);
        public GridBoundColumnFilterableBuilder Operators(Action<FilterableOperatorsBuilder> configure) => Nested("operators", configure);
        public GridBoundColumnFilterableBuilder Cell(Action<GridColumnFilterableCellSettingsBuilder> configure) => Nested("cell", configure);
        public GridBoundColumnFilterableBuilder UI(string handler) => Set("ui", handler);
    }

    public class FilterableMessagesBuilder : OptionsBuilder<FilterableMessagesBuilder>
    {
        public FilterableMessagesBuilder IsTrue(string text) => Set("isTrue", text);
        public FilterableMessagesBuilder IsFalse(string text) => Set("isFalse", text);
    }

    public class GridColumnFilterableCellSettingsBuilder : OptionsBuilder<GridColumnFilterableCellSettingsBuilder>
    {
        public GridColumnFilterableCellSettingsBuilder Template(string handler) => Set("template", handler);
        public GridColumnFilterableCellSettingsBuilder Operator(string op) => Set("operator", op);
        public GridColumnFilterableCellSettingsBuilder Delay(double milliseconds) => Set("delay", milliseconds);
    }

    public class FilterableOperatorsBuilder : OptionsBuilder<FilterableOperatorsBuilder>
    {
        public FilterableOperatorsBuilder ForString(Action<FilterOperatorLabelsBuilder> configure) => Nested("string", configure);
        public FilterableOperatorsBuilder ForNumber(Action<FilterOperatorLabelsBuilder> configure) => Nested("number", configure);
        public FilterableOperatorsBuilder ForDate(Action<FilterOperatorLabelsBuilder> configure) => Nested("date", configure);
        public FilterableOperatorsBuilder ForEnums(Action<FilterOperatorLabelsBuilder> configure) => Nested("enums", configure);
    }

    /// <summary>The operators a column filter offers, each under its label.</summary>
    public class FilterOperatorLabelsBuilder : OptionsBuilder<FilterOperatorLabelsBuilder>
    {
        public FilterOperatorLabelsBuilder Clear() { Options.Clear(); return this; }
        public FilterOperatorLabelsBuilder IsEqualTo(string label) => Set("eq", label);
        public FilterOperatorLabelsBuilder IsNotEqualTo(string label) => Set("neq", label);
        public FilterOperatorLabelsBuilder IsLessThan(string label) => Set("lt", label);
        public FilterOperatorLabelsBuilder IsLessThanOrEqualTo(string label) => Set("lte", label);
        public FilterOperatorLabelsBuilder IsGreaterThan(string label) => Set("gt", label);
        public FilterOperatorLabelsBuilder IsGreaterThanOrEqualTo(string label) => Set("gte", label);
        public FilterOperatorLabelsBuilder StartsWith(string label) => Set("startswith", label);
        public FilterOperatorLabelsBuilder EndsWith(string label) => Set("endswith", label);
        public FilterOperatorLabelsBuilder Contains(string label) => Set("contains", label);
        public FilterOperatorLabelsBuilder DoesNotContain(string label) => Set("doesnotcontain", label);
        public FilterOperatorLabelsBuilder IsNull(string label) => Set("isnull", label);
        public FilterOperatorLabelsBuilder IsNotNull(string label) => Set("isnotnull", label);
        public FilterOperatorLabelsBuilder IsEmpty(string label) => Set("isempty", label);
        public FilterOperatorLabelsBuilder IsNotEmpty(string label) => Set("isnotempty", label);
    }

    public class GridEventBuilder : EventBuilderBase
    {
        private GridEventBuilder On(string name, string handler) { Handlers[name] = handler; return this; }
        public GridEventBuilder DataBound(string handler) => On("dataBound", handler);
        public GridEventBuilder DataBinding(string handler) => On("dataBinding", handler);
        public GridEventBuilder Change(string handler) => On("change", handler);
        public GridEventBuilder ColumnResize(string handler) => On("columnResize", handler);
        public GridEventBuilder Sort(string handler) => On("sort", handler);
        public GridEventBuilder Filter(string handler) => On("filter", handler);
        public GridEventBuilder DetailExpand(string handler) => On("detailExpand", handler);
        public GridEventBuilder DetailInit(string handler) => On("detailInit", handler);
        public GridEventBuilder Edit(string handler) => On("edit", handler);
        public GridEventBuilder Cancel(string handler) => On("cancel", handler);
        public GridEventBuilder Save(string handler) => On("save", handler);
    }

    public class TreeViewEventBuilder : EventBuilderBase
    {
        private TreeViewEventBuilder On(string name, string handler) { Handlers[name] = handler; return this; }
        public TreeViewEventBuilder Check(string handler) => On("check", handler);
        public TreeViewEventBuilder Drop(string handler) => On("drop", handler);
        public TreeViewEventBuilder DragEnd(string handler) => On("dragend", handler);
    }

    public class TreeViewCheckboxesBuilder : OptionsBuilder<TreeViewCheckboxesBuilder>
    {
        public TreeViewCheckboxesBuilder Enabled(bool value) => Set("enabled", value);
    }

    public class DataSourceEventBuilder : EventBuilderBase
    {
        private DataSourceEventBuilder On(string name, string handler) { Handlers[name] = handler; return this; }
        public DataSourceEventBuilder Error(string handler) => On("error", handler);
        public DataSourceEventBuilder RequestStart(string handler) => On("requestStart", handler);
        public DataSourceEventBuilder RequestEnd(string handler) => On("requestEnd", handler);
        /// <summary>After the changes were saved (the batch update answered).</summary>
        public DataSourceEventBuilder Sync(string handler) => On("sync", handler);
    }
}

namespace Kendo.Mvc.UI
{
    /// <summary>A client function by name.</summary>
    public class ClientHandlerDescriptor
    {
        public string HandlerName { get; set; }
    }

    /// <summary>A field of the data source's model.</summary>
    public class ModelFieldDescriptor
    {
        public string Member { get; set; }
        public Type MemberType { get; set; }
        public object DefaultValue { get; set; }
        public bool IsEditable { get; set; }
        public ClientHandlerDescriptor Parse { get; set; }
    }

    public class ModelDescriptor
    {
        public IList<ModelFieldDescriptor> Fields { get; } = new List<ModelFieldDescriptor>();
    }

    public class DataSourceSchema
    {
        public ModelDescriptor Model { get; } = new ModelDescriptor();
    }

    /// <summary>The grid's data source settings.</summary>
    public class DataSource
    {
        public DataSourceSchema Schema { get; } = new DataSourceSchema();
    }
}

namespace Kendo.Mvc.UI
{
    /// <summary>The grid being built: what its columns may reach (the data source schema).</summary>
    public class Grid<T> where T : class
    {
        public DataSource DataSource { get; } = new DataSource();
    }
}
