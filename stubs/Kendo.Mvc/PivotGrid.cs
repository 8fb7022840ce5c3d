// Stand-in for Kendo.Mvc: the pivot grid (Html.Kendo().PivotGrid()) with its Ajax pivot data source (transport, cube
// schema, columns, rows, measures), rendered as the element plus the kendoPivotGrid initialisation the client reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using Kendo.Mvc.UI.Fluent;

namespace Kendo.Mvc.UI
{
    public partial class WidgetFactory
    {
        public PivotGridBuilder<object> PivotGrid() => new PivotGridBuilder<object>(HtmlHelper);
    }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class PivotGridBuilder<T> : WidgetBuilderBase<PivotGridBuilder<T>> where T : class
    {
        public PivotGridBuilder(HtmlHelper helper) : base(helper, "kendoPivotGrid", "div") { }

        private PivotGridBuilder<T> Set(string name, object value) { Options[name] = value; return this; }

        public PivotGridBuilder<T> ColumnWidth(int pixels) => Set("columnWidth", pixels);
        public PivotGridBuilder<T> ColumnHeaderTemplate(string template) => Set("columnHeaderTemplate", template);
        public PivotGridBuilder<T> RowHeaderTemplate(string template) => Set("rowHeaderTemplate", template);
        public PivotGridBuilder<T> DataCellTemplate(string template) => Set("dataCellTemplate", template);
        public PivotGridBuilder<T> Reorderable(bool value) => Set("reorderable", value);
        public PivotGridBuilder<T> Sortable() => Set("sortable", true);

        public PivotGridBuilder<T> DataSource(Action<PivotDataSourceBuilder<T>> configure)
        {
            var dataSource = new PivotDataSourceBuilder<T>(Helper);
            configure?.Invoke(dataSource);
            return Set("dataSource", dataSource.Options);
        }

        public PivotGridBuilder<T> Events(Action<PivotGridEventBuilder> configure)
        {
            var events = new PivotGridEventBuilder();
            configure?.Invoke(events);
            foreach (var handler in events.Handlers) EventHandlers[handler.Key] = handler.Value;
            return this;
        }
    }

    public class PivotGridEventBuilder : EventBuilderBase
    {
        private PivotGridEventBuilder On(string name, string handler) { Handlers[name] = handler; return this; }
        public PivotGridEventBuilder DataBinding(string handler) => On("dataBinding", handler);
        public PivotGridEventBuilder DataBound(string handler) => On("dataBound", handler);
    }

    public class PivotDataSourceBuilder<T> where T : class
    {
        private readonly HtmlHelper _helper;
        public PivotDataSourceBuilder(HtmlHelper helper) { _helper = helper; }
        public IDictionary<string, object> Options { get; private set; } = new Dictionary<string, object>();

        /// <summary>The cells are read from the server with Ajax requests.</summary>
        public PivotAjaxDataSourceBuilder<T> Ajax()
        {
            var ajax = new PivotAjaxDataSourceBuilder<T>(_helper);
            Options = ajax.Options;
            return ajax;
        }
    }

    public class PivotAjaxDataSourceBuilder<T> where T : class
    {
        private readonly HtmlHelper _helper;
        public PivotAjaxDataSourceBuilder(HtmlHelper helper) { _helper = helper; }
        public IDictionary<string, object> Options { get; } = new Dictionary<string, object>();

        private PivotAjaxDataSourceBuilder<T> Set(string name, object value) { Options[name] = value; return this; }

        public PivotAjaxDataSourceBuilder<T> Events(Action<DataSourceEventBuilder> configure)
        {
            var events = new DataSourceEventBuilder();
            configure?.Invoke(events);
            foreach (var handler in events.Handlers) Options[handler.Key] = handler.Value;
            return this;
        }

        public PivotAjaxDataSourceBuilder<T> Transport(Action<PivotAjaxDataSourceTransportBuilder> configure)
        {
            var transport = new PivotAjaxDataSourceTransportBuilder(_helper);
            configure?.Invoke(transport);
            return Set("transport", transport.Options);
        }

        public PivotAjaxDataSourceBuilder<T> Schema(Action<PivotAjaxDataSourceSchemaBuilder<T>> configure)
        {
            var schema = new PivotAjaxDataSourceSchemaBuilder<T>();
            configure?.Invoke(schema);
            return Set("schema", schema.Options);
        }

        public PivotAjaxDataSourceBuilder<T> Columns(Action<PivotDataSourceColumnFactory> configure)
        {
            var columns = new PivotDataSourceColumnFactory();
            configure?.Invoke(columns);
            return Set("columns", columns.Fields.Select(f => f.Options).ToList());
        }

        public PivotAjaxDataSourceBuilder<T> Rows(Action<PivotDataSourceRowFactory> configure)
        {
            var rows = new PivotDataSourceRowFactory();
            configure?.Invoke(rows);
            return Set("rows", rows.Fields.Select(f => f.Options).ToList());
        }

        public PivotAjaxDataSourceBuilder<T> Measures(Action<PivotDataSourceMeasureBuilder> configure)
        {
            var measures = new PivotDataSourceMeasureBuilder();
            configure?.Invoke(measures);
            return Set("measures", measures.MeasureValues.ToList());
        }
    }

    public class PivotAjaxDataSourceTransportBuilder
    {
        private readonly HtmlHelper _helper;
        public PivotAjaxDataSourceTransportBuilder(HtmlHelper helper) { _helper = helper; }
        public IDictionary<string, object> Options { get; } = new Dictionary<string, object>();

        public PivotAjaxDataSourceTransportBuilder Read(string action, string controller, object routeValues)
        {
            var url = _helper == null ? null : new UrlHelper(_helper.ViewContext.RequestContext).Action(action, controller, new RouteValueDictionary(routeValues));
            Options["read"] = new Dictionary<string, object> { { "url", url ?? "/" + controller + "/" + action }, { "type", "POST" } };
            return this;
        }
    }

    public class PivotAjaxDataSourceSchemaBuilder<T> where T : class
    {
        public IDictionary<string, object> Options { get; } = new Dictionary<string, object>();

        public PivotAjaxDataSourceSchemaBuilder<T> Cube(Action<PivotAjaxDataSourceSchemaCubeBuilder<T>> configure)
        {
            var cube = new PivotAjaxDataSourceSchemaCubeBuilder<T>();
            configure?.Invoke(cube);
            Options["cube"] = cube.Options;
            return this;
        }
    }

    public class PivotAjaxDataSourceSchemaCubeBuilder<T> where T : class
    {
        public IDictionary<string, object> Options { get; } = new Dictionary<string, object>();

        public PivotAjaxDataSourceSchemaCubeBuilder<T> Dimensions(Action<PivotAjaxDataSourceSchemaCubeDimensionFactory<T>> configure)
        {
            var dimensions = new PivotAjaxDataSourceSchemaCubeDimensionFactory<T>();
            configure?.Invoke(dimensions);
            Options["dimensions"] = dimensions.Dimensions.ToDictionary(d => d.Key, d => d.Value.Options);
            return this;
        }

        public PivotAjaxDataSourceSchemaCubeBuilder<T> Measures(Action<PivotAjaxDataSourceSchemaCubeMeasureFactory<T>> configure)
        {
            var measures = new PivotAjaxDataSourceSchemaCubeMeasureFactory<T>();
            configure?.Invoke(measures);
            Options["measures"] = measures.Measures.ToDictionary(m => m.Key, m => m.Value.Options);
            return this;
        }
    }
}
