// Stand-in for Kendo.Mvc: the grid widget's settings (data source, paging, sorting, scrolling, selection,
// events, toolbar), recorded under the option names the Kendo UI client grid reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.WebPages;
using Kendo.Mvc.UI;

namespace Kendo.Mvc.UI
{
    /// <summary>
    /// Records grid settings as option dictionaries keyed by the client grid's option names. Each
    /// fluent method stores either a plain value or a nested builder's Options under one key. The
    /// data-source builders gather transport, schema, group, sort, filter and paging settings into
    /// the dictionary stored under dataSource. These methods only record settings and render no
    /// markup or script, unlike the real widget builders.
    /// </summary>
    public enum GridSortMode { SingleColumn, MultipleColumn }
    public enum GridSelectionMode { Single, Multiple }
}

namespace Kendo.Mvc.UI.Fluent
{
    public partial class GridBuilder<T>
    {
        private IEnumerable<T> _boundData;

        public Grid<T> Component { get; } = new Grid<T>();

        private GridBuilder<T> Option<TSettings>(string name, Action<TSettings> configure) where TSettings : OptionsBuilder<TSettings>, new()
        {
            var settings = new TSettings();
            configure?.Invoke(settings);
            Options[name] = settings.Options;
            return this;
        }

        public GridBuilder<T> Groupable(Action<GridGroupableSettingsBuilder> configure) => Option("groupable", configure);
        public GridBuilder<T> Sortable(Action<GridSortableSettingsBuilder> configure) => Option("sortable", configure);
        public GridBuilder<T> Sortable() { Options["sortable"] = true; return this; }
        public GridBuilder<T> Filterable(Action<GridFilterableSettingsBuilder> configure) => Option("filterable", configure);
        public GridBuilder<T> Scrollable(Action<GridScrollSettingsBuilder> configure) => Option("scrollable", configure);
        public GridBuilder<T> Scrollable() { Options["scrollable"] = true; return this; }
        public GridBuilder<T> Height(int pixels) { Options["height"] = pixels; return this; }
        public GridBuilder<T> Pageable(Action<PageableBuilder> configure) => Option("pageable", configure);
        public GridBuilder<T> Resizable(Action<GridResizingSettingsBuilder> configure) => Option("resizable", configure);
        public GridBuilder<T> Selectable(Action<GridSelectableSettingsBuilder> configure) => Option("selectable", configure);
        public GridBuilder<T> Navigatable() { Options["navigatable"] = true; return this; }
        public GridBuilder<T> EnableCustomBinding(bool value) { Options["customBinding"] = value; return this; }
        public GridBuilder<T> ClientDetailTemplateId(string id) { Options["detailTemplate"] = id; return this; }
        public GridBuilder<T> TableHtmlAttributes(IDictionary<string, object> attributes) { Options["tableAttributes"] = attributes; return this; }
        public GridBuilder<T> TableHtmlAttributes(object attributes) => TableHtmlAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        public GridBuilder<T> BindTo(IEnumerable<T> data) { _boundData = data; return this; }

        public GridBuilder<T> Events(Action<GridEventBuilder> configure)
        {
            var events = new GridEventBuilder();
            configure?.Invoke(events);
            foreach (var handler in events.Handlers) EventHandlers[handler.Key] = handler.Value;
            return this;
        }

        public GridBuilder<T> DataSource(Action<DataSourceBuilder<T>> configure)
        {
            var dataSource = new DataSourceBuilder<T>(Helper);
            configure?.Invoke(dataSource);
            Options["dataSource"] = dataSource.Options;
            return this;
        }

        public GridBuilder<T> ToolBar(Action<GridToolBarCommandFactory<T>> configure)
        {
            var toolbar = new GridToolBarCommandFactory<T>();
            configure?.Invoke(toolbar);
            Options["toolbar"] = string.Join("", toolbar.Templates);
            return this;
        }

    }

    public class GridGroupableSettingsBuilder : OptionsBuilder<GridGroupableSettingsBuilder>
    {
        public GridGroupableSettingsBuilder Enabled(bool value) => Set("enabled", value);
    }

    public class GridSortableSettingsBuilder : OptionsBuilder<GridSortableSettingsBuilder>
    {
        public GridSortableSettingsBuilder SortMode(GridSortMode mode) => Set("mode", mode == GridSortMode.MultipleColumn ? "multiple" : "single");
        public GridSortableSettingsBuilder AllowUnsort(bool value) => Set("allowUnsort", value);
        public GridSortableSettingsBuilder Enabled(bool value) => Set("enabled", value);
        public GridSortableSettingsBuilder ShowIndexes(bool value) => Set("showIndexes", value);
    }

    public class GridFilterableSettingsBuilder : OptionsBuilder<GridFilterableSettingsBuilder>
    {
        public GridFilterableSettingsBuilder Mode(GridFilterMode mode) => Set("mode", mode == GridFilterMode.Row ? "row" : "menu");
        public GridFilterableSettingsBuilder Enabled(bool value) => Set("enabled", value);
    }

    public class GridScrollSettingsBuilder : OptionsBuilder<GridScrollSettingsBuilder>
    {
        public GridScrollSettingsBuilder Enabled(bool value) => Set("enabled", value);
        public GridScrollSettingsBuilder Endless(bool value) => Set("endless", value);
        public GridScrollSettingsBuilder Height(int pixels) => Set("height", pixels);
        public GridScrollSettingsBuilder Height(string height) => Set("height", height);
    }

    public class GridResizingSettingsBuilder : OptionsBuilder<GridResizingSettingsBuilder>
    {
        public GridResizingSettingsBuilder Columns(bool value) => Set("columns", value);
    }

    public class GridSelectableSettingsBuilder : OptionsBuilder<GridSelectableSettingsBuilder>
    {
        public GridSelectableSettingsBuilder Mode(GridSelectionMode mode) => Set("mode", mode == GridSelectionMode.Multiple ? "multiple" : "single");
    }

    public class PageableBuilder : OptionsBuilder<PageableBuilder>
    {
        public PageableBuilder Enabled(bool value) => Set("enabled", value);
        public PageableBuilder PreviousNext(bool value) => Set("previousNext", value);
        public PageableBuilder Numeric(bool value) => Set("numeric", value);
        public PageableBuilder Responsive(bool value) => Set("responsive", value);
        public PageableBuilder Refresh(bool value) => Set("refresh", value);
        public PageableBuilder PageSizes(IEnumerable<int> sizes) => Set("pageSizes", sizes.ToArray());
        /// <summary>Page sizes as text; "All" offers every row.</summary>
        public PageableBuilder PageSizes(IEnumerable<string> sizes) => Set("pageSizes", sizes.Select(s => int.TryParse(s, out var n) ? (object)n : s.ToLowerInvariant()).ToArray());
        public PageableBuilder Messages(Action<PageableMessagesBuilder> configure) => Nested("messages", configure);
    }

    public class PageableMessagesBuilder : OptionsBuilder<PageableMessagesBuilder>
    {
        public PageableMessagesBuilder Display(string text) => Set("display", text);
        public PageableMessagesBuilder Empty(string text) => Set("empty", text);
        public PageableMessagesBuilder Page(string text) => Set("page", text);
        public PageableMessagesBuilder Of(string text) => Set("of", text);
        public PageableMessagesBuilder ItemsPerPage(string text) => Set("itemsPerPage", text);
        public PageableMessagesBuilder First(string text) => Set("first", text);
        public PageableMessagesBuilder Previous(string text) => Set("previous", text);
        public PageableMessagesBuilder Next(string text) => Set("next", text);
        public PageableMessagesBuilder Last(string text) => Set("last", text);
        public PageableMessagesBuilder Refresh(string text) => Set("refresh", text);
    }

    public class DataSourceBuilder<T> where T : class
    {
        private readonly HtmlHelper _helper;
        public DataSourceBuilder(HtmlHelper helper) { _helper = helper; }
        public IDictionary<string, object> Options { get; private set; } = new Dictionary<string, object>();

        /// <summary>Rows are read from the server with Ajax requests.</summary>
        public AjaxDataSourceBuilder<T> Ajax()
        {
            var ajax = new AjaxDataSourceBuilder<T>(_helper);
            Options = ajax.Options;
            Options["type"] = "aspnetmvc-ajax";
            return ajax;
        }

        /// <summary>The grid's rows are the ones bound on the server; no request reads them again.</summary>
        public AjaxDataSourceBuilder<T> Server()
        {
            // The real Server() returns a ServerDataSourceBuilder, but this stub returns the Ajax
            // builder with serverOperation set to false, so the Ajax-only methods stay callable on
            // it.
            var server = new AjaxDataSourceBuilder<T>(_helper);
            Options = server.Options;
            Options["serverOperation"] = false;
            return server;
        }
    }

    public partial class AjaxDataSourceBuilder<T> where T : class
    {
        private readonly HtmlHelper _helper;
        public AjaxDataSourceBuilder(HtmlHelper helper) { _helper = helper; }
        public IDictionary<string, object> Options { get; } = new Dictionary<string, object>();
        private readonly IDictionary<string, object> _transportRead = new Dictionary<string, object>();

        private AjaxDataSourceBuilder<T> Set(string name, object value) { Options[name] = value; return this; }

        public AjaxDataSourceBuilder<T> PageSize(int size) => Set("pageSize", size);
        public AjaxDataSourceBuilder<T> Total(int total) => Set("total", total);
        public AjaxDataSourceBuilder<T> ServerOperation(bool value) => Set("serverOperation", value);

        public AjaxDataSourceBuilder<T> Read(string action, string controller, object routeValues)
        {
            var url = _helper == null ? null : new UrlHelper(_helper.ViewContext.RequestContext).Action(action, controller, new RouteValueDictionary(routeValues));
            // Without an HtmlHelper, the URL is built as /controller/action and routeValues is
            // ignored, whereas the real builder always resolves the URL through routing.
            _transportRead["url"] = url ?? "/" + controller + "/" + action;
            return Set("transport", new Dictionary<string, object> { { "read", _transportRead } });
        }

        public AjaxDataSourceBuilder<T> Read(Action<CrudOperationBuilder> configure)
        {
            var read = new CrudOperationBuilder();
            configure?.Invoke(read);
            foreach (var option in read.Options) _transportRead[option.Key] = option.Value;
            return Set("transport", new Dictionary<string, object> { { "read", _transportRead } });
        }

        public AjaxDataSourceBuilder<T> Events(Action<DataSourceEventBuilder> configure)
        {
            var events = new DataSourceEventBuilder();
            configure?.Invoke(events);
            foreach (var handler in events.Handlers) Options[handler.Key] = handler.Value;
            return this;
        }

        public AjaxDataSourceBuilder<T> Model(Action<DataSourceModelDescriptorFactory<T>> configure)
        {
            var model = new DataSourceModelDescriptorFactory<T>();
            configure?.Invoke(model);
            return Set("schema", new Dictionary<string, object> { { "model", new Dictionary<string, object> { { "id", model.IdMember }, { "fields", model.FieldsWithOptions() } } } });
        }

        public AjaxDataSourceBuilder<T> Group(Action<DataSourceGroupDescriptorFactory<T>> configure)
        {
            var groups = new List<GroupDescriptor>();
            configure?.Invoke(new DataSourceGroupDescriptorFactory<T>(groups));
            return Set("group", groups.Select(g => new { field = g.Member, dir = g.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "asc" : "desc" }).ToList());
        }

        public AjaxDataSourceBuilder<T> Aggregates(Action<DataSourceAggregateDescriptorFactory<T>> configure)
        {
            var aggregates = new List<AggregateDescriptor>();
            configure?.Invoke(new DataSourceAggregateDescriptorFactory<T>(aggregates));
            return Set("aggregate", aggregates.SelectMany(a => a.Aggregates.Select(f => new { field = a.Member, aggregate = f })).ToList());
        }

        public AjaxDataSourceBuilder<T> Filter(Action<DataSourceFilterDescriptorFactory<T>> configure)
        {
            var filters = new List<IFilterDescriptor>();
            configure?.Invoke(new DataSourceFilterDescriptorFactory<T>(filters));
            return Set("filter", filters);
        }

        public AjaxDataSourceBuilder<T> Sort(Action<DataSourceSortDescriptorFactory<T>> configure)
        {
            var sorts = new List<SortDescriptor>();
            configure?.Invoke(new DataSourceSortDescriptorFactory<T>(sorts));
            return Set("sort", sorts.Select(s => new { field = s.Member, dir = s.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? "asc" : "desc" }).ToList());
        }
    }

    public partial class CrudOperationBuilder : OptionsBuilder<CrudOperationBuilder>
    {
        /// <summary>The client function whose result is sent with the request.</summary>
        public CrudOperationBuilder Data(string handler) => Set("data", handler);
        public CrudOperationBuilder Url(string url) => Set("url", url);
    }

    public partial class GridToolBarCommandFactory<T>
    {
        public void Template(Func<object, HelperResult> template) => Templates.Add(template(null).ToHtmlString());
    }
}

namespace Kendo.Mvc
{
    /// <summary>A grid request written as the grid's URL parameters: page, page size, sort and grouping ("field-asc~field-desc") and filter expression.</summary>
    public class GridCommand
    {
        public int Page { get; private set; }
        public int PageSize { get; private set; }
        public IList<SortDescriptor> SortDescriptors { get; private set; }
        public IList<IFilterDescriptor> FilterDescriptors { get; private set; }
        public IList<GroupDescriptor> GroupDescriptors { get; private set; }

        public static GridCommand Parse(int page, int pageSize, string orderBy, string groupBy, string filter) => new GridCommand
        {
            Page = page,
            PageSize = pageSize,
            SortDescriptors = DataSourceDescriptorSerializer.DeserializeSorts(orderBy),
            FilterDescriptors = DataSourceDescriptorSerializer.DeserializeFilters(filter),
            GroupDescriptors = DataSourceDescriptorSerializer.DeserializeSorts(groupBy)
                .Select(g => new GroupDescriptor { Member = g.Member, SortDirection = g.SortDirection }).ToList()
        };
    }
}

namespace Kendo.Mvc.UI
{
    public enum FadeDirection { In, Out }
}

namespace Kendo.Mvc.UI.Fluent
{
    public class PopupAnimationBuilder : OptionsBuilder<PopupAnimationBuilder>
    {
        public PopupAnimationBuilder Open(Action<PopupOpenAnimationBuilder> configure) => Nested("open", configure);
    }

    public class PopupOpenAnimationBuilder : OptionsBuilder<PopupOpenAnimationBuilder>
    {
        public PopupOpenAnimationBuilder Fade(FadeDirection direction) => Set("effects", direction == FadeDirection.In ? "fade:in" : "fade:out");
    }

    public partial class TabStripBuilder
    {
        public TabStripBuilder Animation(Action<PopupAnimationBuilder> configure)
        {
            var animation = new PopupAnimationBuilder();
            configure?.Invoke(animation);
            Options["animation"] = animation.Options;
            return this;
        }
    }
}
