// Stand-in for Kendo.Mvc: the tree list widget (columns, column groups, the Ajax data source with its id/parent id
// model, filtering, events), recorded under the option names the Kendo UI client tree list reads, as the grid's are.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public partial class WidgetFactory
    {
        /// <summary>A tree list whose rows the data source reads.</summary>
        public TreeListBuilder<T> TreeList<T>() where T : class => new TreeListBuilder<T>(HtmlHelper);
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class TreeListBuilder<T> : WidgetBuilderBase<TreeListBuilder<T>> where T : class
    {
        public TreeListBuilder(HtmlHelper helper) : base(helper, "kendoTreeList", "div") { }

        private TreeListBuilder<T> Set(string name, object value) { Options[name] = value; return this; }

        public TreeListBuilder<T> Sortable(bool value) => Set("sortable", value);
        public TreeListBuilder<T> Scrollable(bool value) => Set("scrollable", value);
        public TreeListBuilder<T> Selectable(bool value) => Set("selectable", value);
        public TreeListBuilder<T> Height(int pixels) => Set("height", pixels);

        public TreeListBuilder<T> Filterable(Action<TreeListFilterableSettingsBuilder> configure)
        {
            var filterable = new TreeListFilterableSettingsBuilder();
            configure?.Invoke(filterable);
            return Set("filterable", filterable.Options);
        }

        public TreeListBuilder<T> Columns(Action<TreeListColumnFactory<T>> configure)
        {
            var columns = new TreeListColumnFactory<T>();
            configure?.Invoke(columns);
            return Set("columns", columns.ToOptions());
        }

        public TreeListBuilder<T> DataSource(Action<TreeListDataSourceBuilder<T>> configure)
        {
            var dataSource = new TreeListDataSourceBuilder<T>();
            configure?.Invoke(dataSource);
            return Set("dataSource", dataSource.Options);
        }

        public TreeListBuilder<T> Events(Action<TreeListEventBuilder> configure)
        {
            var events = new TreeListEventBuilder();
            configure?.Invoke(events);
            foreach (var handler in events.Handlers) EventHandlers[handler.Key] = handler.Value;
            return this;
        }
    }

    public class TreeListFilterableSettingsBuilder : OptionsBuilder<TreeListFilterableSettingsBuilder>
    {
        /// <summary>Whether the filter menu offers a second condition.</summary>
        public TreeListFilterableSettingsBuilder Extra(bool value) => Set("extra", value);
    }

    /// <summary>Column groups among the columns, each after the columns added before it.</summary>
    public partial class TreeListColumnFactory<T>
    {
        private readonly List<KeyValuePair<int, TreeListColumnGroupBuilder<T>>> _groups = new List<KeyValuePair<int, TreeListColumnGroupBuilder<T>>>();

        public void Group(Action<TreeListColumnGroupBuilder<T>> configure)
        {
            var group = new TreeListColumnGroupBuilder<T>();
            configure?.Invoke(group);
            _groups.Add(new KeyValuePair<int, TreeListColumnGroupBuilder<T>>(Columns.Count, group));
        }

        internal IList<IDictionary<string, object>> ToOptions()
        {
            var options = Columns.Select(c => c.Options).ToList();
            for (var i = _groups.Count - 1; i >= 0; i--) options.Insert(_groups[i].Key, _groups[i].Value.Options);
            return options;
        }
    }

    public partial class TreeListColumnBuilder<T>
    {
        public TreeListColumnBuilder<T> Field<TValue>(Expression<Func<T, TValue>> expression) => Field(ExpressionHelper.GetExpressionText(expression));
        public TreeListColumnBuilder<T> Hidden() => Set("hidden", true);
        public TreeListColumnBuilder<T> Locked() => Set("locked", true);
        public TreeListColumnBuilder<T> Filterable() => Set("filterable", true);
        public TreeListColumnBuilder<T> HtmlAttributes(object attributes) => Set("attributes", HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        public TreeListColumnBuilder<T> HeaderAttributes(object attributes) => Set("headerAttributes", HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
    }

    /// <summary>A multi-column header over its columns.</summary>
    public class TreeListColumnGroupBuilder<T> : OptionsBuilder<TreeListColumnGroupBuilder<T>> where T : class
    {
        public TreeListColumnGroupBuilder<T> Title(string title) => Set("title", title);
        public TreeListColumnGroupBuilder<T> HeaderHtmlAttributes(object attributes) => Set("headerAttributes", HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));

        public TreeListColumnGroupBuilder<T> Columns(Action<TreeListColumnFactory<T>> configure)
        {
            var columns = new TreeListColumnFactory<T>();
            configure?.Invoke(columns);
            return Set("columns", columns.ToOptions());
        }
    }

    public class TreeListDataSourceBuilder<T> where T : class
    {
        public IDictionary<string, object> Options { get; private set; } = new Dictionary<string, object>();

        /// <summary>Rows are read from the server with Ajax requests.</summary>
        public TreeListAjaxDataSourceBuilder<T> Ajax()
        {
            var ajax = new TreeListAjaxDataSourceBuilder<T>();
            Options = ajax.Options;
            Options["type"] = "aspnetmvc-ajax";
            return ajax;
        }
    }

    public class TreeListAjaxDataSourceBuilder<T> : OptionsBuilder<TreeListAjaxDataSourceBuilder<T>> where T : class
    {
        public TreeListAjaxDataSourceBuilder<T> ServerOperation(bool value) => Set("serverOperation", value);

        public TreeListAjaxDataSourceBuilder<T> Read(Action<CrudOperationBuilder> configure)
        {
            var read = new CrudOperationBuilder();
            configure?.Invoke(read);
            return Set("transport", new Dictionary<string, object> { { "read", read.Options } });
        }

        /// <summary>The rows' model: id, parent id, fields and whether the nodes start expanded.</summary>
        public TreeListAjaxDataSourceBuilder<T> Model(Action<TreeListModelDescriptorFactory<T>> configure)
        {
            var model = new TreeListModelDescriptorFactory<T>();
            configure?.Invoke(model);
            return Set("schema", new Dictionary<string, object> { { "model", model.Options } });
        }
    }

    public class TreeListModelDescriptorFactory<T> : OptionsBuilder<TreeListModelDescriptorFactory<T>> where T : class
    {
        private readonly IDictionary<string, object> _fields = new Dictionary<string, object>();

        public TreeListModelDescriptorFactory() { Options["fields"] = _fields; }

        public TreeListModelDescriptorFactory<T> Id<TValue>(Expression<Func<T, TValue>> expression) => Set("id", ExpressionHelper.GetExpressionText(expression));
        public TreeListModelDescriptorFactory<T> ParentId<TValue>(Expression<Func<T, TValue>> expression) => Set("parentId", ExpressionHelper.GetExpressionText(expression));
        public TreeListModelDescriptorFactory<T> Expanded(bool value) => Set("expanded", value);

        public TreeListModelFieldBuilder Field<TValue>(Expression<Func<T, TValue>> expression)
        {
            var field = new TreeListModelFieldBuilder();
            _fields[ExpressionHelper.GetExpressionText(expression)] = field.Options;
            return field;
        }
    }

    public class TreeListModelFieldBuilder : OptionsBuilder<TreeListModelFieldBuilder>
    {
        public TreeListModelFieldBuilder Nullable(bool value) => Set("nullable", value);
    }

    public class TreeListEventBuilder : EventBuilderBase
    {
        private TreeListEventBuilder On(string name, string handler) { Handlers[name] = handler; return this; }
        public TreeListEventBuilder DataBinding(string handler) => On("dataBinding", handler);
        public TreeListEventBuilder DataBound(string handler) => On("dataBound", handler);
    }
}
