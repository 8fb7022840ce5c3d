/*
 * Translates the grid's saved view and filter settings into Kendo data source descriptors,
 * detail-grid layouts, HTML attributes and client-side event bindings for a read-only grid. The
 * Configure*Dynamic methods read TaskConfigurationView and TaskConfigurationFilter and push
 * groupings, filters, sorts and aggregates into the Kendo fluent factories. GetDetailConfig builds
 * pages first and then places one detail grid per configured detail on them. Each detail grid
 * links to a LoadScrollableAllDataGrid action. For server grouping, GetServerGroupingDetailAttrs
 * chains grouping levels: each level's rows carry the URL, the next level number and the
 * accumulated key path read back from AdditionalValues. Client event names all point into the
 * braderex.moduleData JavaScript registry and are chosen by the current show mode.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc;
using FilterOperator = Kendo.Mvc.FilterOperator;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    /// <summary>
    /// Представляет модель для гридов только для чтения.
    /// </summary>
    /// <typeparam name="TEntity">Используемая сущность.</typeparam>
    /// <typeparam name="TId">Идентификатор укэащенной сущности.</typeparam>
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {

        /// <summary>
        /// Client-side grouping is configured only when server grouping is off. That check runs
        /// before the null check, so a null factory is tolerated in server-grouping mode. Groups
        /// are added in ascending Order. Each group takes its direction from the sorting on the
        /// same property path. Because ?? binds tighter than ?:, a missing sorting (null ?? true)
        /// yields Ascending, and only an explicit false gives Descending.
        /// </summary>
        public override void ConfigureGroupingDynamic(DataSourceGroupDescriptorFactory<object> grouping)
        {
            if (TaskConfigurationView.ServerGrouping)
            {
                return;
            }
            if (grouping == null)
            {
                throw new ArgumentNullException(nameof(grouping));
            }
            foreach (var groupParameter in TaskConfigurationView.Groupings.OrderBy(x => x.Order))
            {
                var propertyName = groupParameter.GetColumnName();
                grouping.Add(propertyName, TaskConfigurationView.Sortings.
                    FirstOrDefault(w => w.GetPropertyPathInfo() == groupParameter.GetPropertyPathInfo())?.OrderDirection ?? true ?
                    ListSortDirection.Ascending : ListSortDirection.Descending);
            }
        }

        /// <summary>
        /// Charts group by at most one column, the series axis, always ascending. As with table
        /// grouping, server grouping skips this before the argument is checked.
        /// </summary>
        public override void ConfigureChartGroupingDynamic(DataSourceGroupDescriptorFactory<object> grouping)
        {
            if (TaskConfigurationView.ServerGrouping)
            {
                return;
            }
            if (grouping == null)
            {
                throw new ArgumentNullException(nameof(grouping));
            }
            if (TaskConfigurationView.SeriaAxisColumn() != null)
            {
                grouping.Add(TaskConfigurationView.SeriaAxisColumn().GetColumnName(), ListSortDirection.Ascending);
            }
        }

        public override void ConfigureFilterDynamic(DataSourceFilterDescriptorFactory<object> filtering)
        {
            if (filtering == null)
            {
                throw new ArgumentNullException(nameof(filtering));
            }
            // Descriptors are collected first and handed to the factory in one AddRange call at
            // the end. When Filters is null the method returns before anything is added.
            var filteringList = new List<FilterDescriptor>();

            if (TaskConfigurationFilter.Filters == null)
            {
                return;
            }
            // Only filters shown in the filtering row and not bound to a calculated column are
            // turned into descriptors. ToList snapshots the selection before the loop.
            foreach (var filter in TaskConfigurationFilter.Filters.Where(f => f.InFilteringRow && f.CalcColumnPropPath.IsNullOrEmpty()).ToList())
            {
                var filterPropertyValue = filter.FilterPropertyValue;
                // The operator conversion may also rewrite the value through ref, so the rewritten
                // text is what gets parsed below. When no Kendo operator matches, IsEqualTo is
                // used.
                var filterOperator = ConfigurationFilterItem.GetKendoFilterOperator(filter.Operator, ref filterPropertyValue).GetValueOrDefault(FilterOperator.IsEqualTo);
                object value = filterPropertyValue;
                // Null or whitespace values skip type conversion and are passed to the descriptor
                // as the raw string.
                if (!string.IsNullOrWhiteSpace(filterPropertyValue))
                {
                    // An explicit Kendo property type overrides the type read from the property
                    // path. This decides whether the value needs date parsing.
                    var propertyType = filter.KendoFilterPropertyType ?? filter.GetPropertyPathInfo().PropertyType;
                    if (propertyType == typeof(DateTime) || propertyType == typeof(DateTime?))
                    {
                        // The date pattern depends on whether the mapped property stores a time
                        // part: date-with-time columns expect CSharpDateTimeFormat, the rest
                        // CSharpDateFormat.
                        var datePattern = MappingConventionChecks.IsDateWithTime(filter.GetPropertyPathInfo().PropertyEntityType, filter.GetPropertyPathInfo().PropertyName)
                            ? BaseLocalizationHelper.CSharpDateTimeFormat : BaseLocalizationHelper.CSharpDateFormat;
                        // ParseExact with a null provider uses the current culture and throws
                        // FormatException when the text does not match the chosen pattern exactly.
                        value = DateTime.ParseExact(filterPropertyValue, datePattern, null);
                    }
                }
                // The member name comes from the view column on the same property path, so the
                // descriptor addresses the grid field under its column name. First throws if no
                // column shares the filter's path.
                var fieldName = filter.InFilteringRow ? TaskConfigurationView.Columns.First(c => c.GetPropertyPathInfo() == filter.GetPropertyPathInfo()).GetColumnName() : filter.GetPropertyPathInfo().PropertyPath_AsFieldName;
                filteringList.Add(new FilterDescriptor
                {
                    Member = fieldName,
                    MemberType = filter.GetPropertyPathInfo().PropertyType,
                    Operator = filterOperator,
                    Value = value
                });
            }

            filtering.AddRange(filteringList);
        }

        public override void ConfigureSortDynamic(DataSourceSortDescriptorFactory<object> sorting)
        {
            // Sorts are pushed to the data source only for a temporary configuration that has
            // sortings. Otherwise the method returns before the null check, so a null factory is
            // accepted there.
            if (!IsTempConfiguration || TaskConfigurationView.Sortings == null)
            {
                return;
            }

            if (sorting == null)
            {
                throw new ArgumentNullException(nameof(sorting));
            }
            foreach (var item in TaskConfigurationView.Sortings)
            {
                // Sorts use the raw property path field name, not the column name used by grouping
                // and filtering. OrderDirection true means Ascending; false or null gives
                // Descending.
                sorting
                    .Add(item.GetPropertyPathInfo().PropertyPath_AsFieldName)
                    .Order(item.OrderDirection == true ? ListSortDirection.Ascending : ListSortDirection.Descending);
            }
        }

        public override void ConfigureAggregatesDynamic(DataSourceAggregateDescriptorFactory<object> aggregates)
        {
            if (aggregates == null)
            {
                throw new ArgumentNullException(nameof(aggregates));
            }
            // Only columns with at least one aggregate are visited. Each of their aggregate
            // functions is registered against the column's property path.
            foreach (var item in TaskConfigurationView.Columns.Where(c => c.GetColumnAggregatesList().Count > 0))
            {
                AddGridAggregate(aggregates, item.GetPropertyPathInfo(), item.GetColumnAggregatesList().Select(x => x.Aggregate));
            }
        }

        /// <summary>
        /// Registers one Kendo aggregate descriptor per requested function, typed with the
        /// property's CLR type. For example, Sum and Max on an Amount path add two descriptors for
        /// the same field.
        /// </summary>
        private static void AddGridAggregate(DataSourceAggregateDescriptorFactory<object> aggregates, PropertyPathInfo propertyPathInfo, IEnumerable<AggregateFunction> aggrFunctions)
        {
            var dataType = propertyPathInfo.PropertyType;
            foreach (var aggregate in aggrFunctions)
            {
                // The field name does not depend on the loop variable, so every function in the
                // list targets the same field.
                var fieldName = propertyPathInfo.PropertyPath_AsFieldName;

                switch (aggregate)
                {
                    case AggregateFunction.Average:
                        {
                            aggregates.Add(fieldName, dataType).Average();
                        }
                        break;
                    case AggregateFunction.Count:
                        {
                            aggregates.Add(fieldName, dataType).Count();
                        }
                        break;
                    case AggregateFunction.Max:
                        {
                            aggregates.Add(fieldName, dataType).Max();
                        }
                        break;
                    case AggregateFunction.Min:
                        {
                            aggregates.Add(fieldName, dataType).Min();
                        }
                        break;
                    // Values not listed in the switch add nothing.
                    case AggregateFunction.Sum:
                        {
                            aggregates.Add(fieldName, dataType).Sum();
                        }
                        break;
                }
            }
        }

        private string GetDetailGridLink(EntityViewDetailParameter detailParameter)
        {
            // The helper returns both the route values for the detail grid and the model type
            // whose full name picks the controller for the link.
            var (detailGridLinkModel, detailModelType) = DetailsHelper.GetDetailGridLinkModel(TaskConfigurationView, detailParameter);

            // The link targets the LoadScrollableAllDataGrid action and appends the detail model's
            // route values as a query string.
            return ControllerTools.GetLink(detailModelType.FullName, MModelContext.UrlPrefix, "LoadScrollableAllDataGrid") + "?" +
                         ControllerTools.RouteValuesToQueryString(detailGridLinkModel);
        }

        public override GridModelDetailConfig GetDetailConfig()
        {
            // A view without detail configuration is treated as OneAfterAnother, giving one page
            // per detail.
            var detailConfiguration = TaskConfigurationView.DetailConfiguration;
            if (detailConfiguration == null)
            {
                detailConfiguration = new DetailConfiguration()
                {
                    Mode = DetailMode.OneAfterAnother
                };
            }

            // Создаются страницы, на ней будут уже очередные деталки
            var detailsPages = new List<GridModelDetailsPage>();
            switch (detailConfiguration.Mode)
            {
                case DetailMode.OneAfterAnother:
                    {
                        // Pages follow Details sorted by Order, as the second pass walks them, so
                        // page i gets the caption of the i-th detail in Order sequence.
                        for (var i = 0; i < TaskConfigurationView.Details.Count; i++)
                        {
                            // Example: details with Order 5, 2 and 9 produce pages 0, 1 and 2,
                            // captioned for the details with Order 2, 5 and 9. OrderBy is
                            // re-evaluated for each page, which costs a sort per iteration.
                            detailsPages.Add(new GridModelDetailsPage(
                                0,
                                i,
                                LocalizationHelper.GetPropertyCaption(TaskConfigurationView.Details.OrderBy(d => d.Order).ElementAt(i).GetPropertyPathInfo())));
                        }

                        break;
                    }
                case DetailMode.Tabbed:
                    {
                        // Tabbed mode uses a single page; each detail becomes a separate grid on
                        // it, ordered by gridOrder below.
                        detailsPages.Add(new GridModelDetailsPage(0, 1, "DEFAULT"));
                        break;
                    }
                case DetailMode.Advanced:
                    {
                        // Advanced mode copies the configured pages with their Id, Order and Name.
                        // With no pages it falls back to one default page, so detailsPages[0]
                        // below always exists.
                        if (detailConfiguration.Pages.Count == 0)
                        {
                            detailsPages.Add(new GridModelDetailsPage(0, 1, "DEFAULT"));
                        }
                        else
                        {
                            foreach (var page in detailConfiguration.Pages)
                            {
                                detailsPages.Add(new GridModelDetailsPage(page.Id, page.Order, page.Name));
                            }
                        }

                        break;
                    }
                default:
                    {
                        // Unknown modes throw here, before any grid is placed.
                        throw new NotSupportedException();
                    }
            }

            // На страницах добавляются детали
            short detailIndex = 0;
            // detailIndex counts the details in Order sequence. In simple-grid mode it indexes the page
            // made for that position.
            foreach (var detailParameter in TaskConfigurationView.Details.OrderBy(d => d.Order))
            {
                var url = GetDetailGridLink(detailParameter);
                var gridLocalizedHeader = DetailsHelper.GetDetailGridLocalizedHeader(detailParameter);
                // gridOrder stays 1 except in Tabbed mode, where it takes the detail's position
                // starting at 0.
                short gridOrder = 1;

                GridModelDetailsPage page;
                switch (detailConfiguration.Mode)
                {
                    case DetailMode.OneAfterAnother:
                    {
                        // Page and detail counts match in this mode because the first pass made
                        // one page per detail, so the index is always in range.
                        page = detailsPages[detailIndex];
                        break;
                    }
                    case DetailMode.Tabbed:
                    {
                        gridOrder = detailIndex;
                        page = detailsPages[0];
                        break;
                    }
                    case DetailMode.Advanced:
                    {
                       // A detail bound to a page that is not among the configured pages, or bound
                       // to no page, lands on the first page in list order.
                       page = detailParameter.Page != null ?
                            detailsPages.Find(t => t.Id == detailParameter.Page.Id) ?? detailsPages[0] : detailsPages[0];
                        break;
                    }
                    default:
                    {
                        throw new NotSupportedException();
                    }
                }

                page.Grids.Add(new GridModelDetail(url, gridOrder, gridLocalizedHeader, detailParameter.DetailHeader));
                detailIndex++;
            }

            // Pages are returned sorted by Order. This matters in Advanced mode, where configured
            // pages may arrive in any order.
            var gridModelDetailConfig = new GridModelDetailConfig
            {
                Mode = detailConfiguration.Mode,
                Pages = detailsPages.OrderBy(t => t.Order)
            };
            return gridModelDetailConfig;
        }

        public override string GetServerGroupingDetailAttrs()
        {
            // The grouping for the current level is picked by position in Order sequence.
            // ElementAt throws if _groupingLevel is not below the number of groupings.
            var groupParameter = TaskConfigurationView.Groupings.OrderBy(x => x.Order).ElementAt(_groupingLevel);

            // Keys from upper levels come back from AdditionalValues; this level's key is appended
            // to build the path for the next level.
            var serverGroupingKeys = GetServerGroupingKeys();

            var propertyName = groupParameter.GetColumnName();
            // Nullable types are unwrapped first, so a DateTime? property is treated like DateTime
            // in the check below.
            var propertyType = Nullable.GetUnderlyingType(groupParameter.GetPropertyPathInfo().PropertyType) ?? groupParameter.GetColumnType();
            if (propertyType.IsEnumExt() || propertyType == typeof(DateTime) || propertyType == typeof(string))
            {
                // Enum, DateTime and string values are read from the row's MetaData.AdditionalData
                // map rather than from the plain field.
                propertyName = "MetaData.AdditionalData['" + propertyName + "']";
            }

            // The appended key is a Kendo template expression, evaluated per row on the client and
            // URL-encoded there, not on the server.
            serverGroupingKeys.Add("#=encodeURIComponent(" + propertyName + ")#");
            var controllerName = GetControllerName();
            // The next level requests the same filter and view settings with the level increased
            // by one, e.g. level 0 asks LoadGroupingGrid for groupingLevel=1.
            var viewModel = new
            {
                filterId = GetFilterId(),
                viewSettingsId = GetViewSettingsId(),
                groupingLevel = _groupingLevel + 1
            };
            var url = MModelContext.UrlPrefix + GetAreaName() + "/" + controllerName + "/LoadGroupingGrid?";
            var routeValues = new System.Web.Routing.RouteValueDictionary(viewModel);
            var list = new List<string>();
            foreach (var kvp in routeValues)
            {
                // Null route values become empty strings, so every key still appears in the query
                // string.
                var value = kvp.Value ?? "";
                list.Add(kvp.Key + "=" + Convert.ToString(value));
            }

            url += string.Join("&", list.ToArray());

            // The result is a fragment of HTML attributes with a trailing space. The keys are
            // joined with ';', the same separator GetServerGroupingKeys splits on.
            return "data-grid-url=" + url + " data-grouping-level=" + (_groupingLevel + 1).ToStringInvariant() + " data-grouping-key=" + String.Join(";", serverGroupingKeys) + " ";
        }

        protected IList<string> GetServerGroupingKeys()
        {
            // A missing or null groupingKey means the top level, so an empty key list is returned.
            if (!AdditionalValues.ContainsKey("groupingKey") || AdditionalValues["groupingKey"] == null)
            {
                return new List<string>();
            }
            return AdditionalValues["groupingKey"].ToString().Split(';').ToList();
        }

        public override string GetServerGroupingKey()
        {
                return AdditionalValues["groupingKey"]?.ToString() ?? String.Empty;
        }

        public override short GetServerGroupingLevel()
        {
            return _groupingLevel;
        }

        private void GetCollapsedGroupsHtmlAttribute(IDictionary<string, object> attributesDic)
        {
            // A fixed list of collapsed group columns is emitted only when collapse state is not
            // remembered and grouping is client-side; otherwise the attribute is an empty string.
            var attribute = !TaskConfigurationView.RememberCollapsedGroups && !TaskConfigurationView.ServerGrouping ? string.Join(";", TaskConfigurationView.Groupings.Where(g => g.IsCollapsed).Select(g => g.GetColumnName()).ToList()) : string.Empty;
            attributesDic.Add("data-collapsed-groups", attribute);
            // The flag is written as a lowercase true or false so client script can read it as a
            // boolean literal.
            attributesDic.Add("data-remember-collapsed-groups", (TaskConfigurationView.RememberCollapsedGroups && !TaskConfigurationView.ServerGrouping).ToString().ToLowerInvariant());
        }

        private void GetEntityAttribute(IDictionary<string, object> attributesDic)
        {
            // Only the short type name of the model entity is exposed, without its namespace.
            var entityName = GetModelEntityType().Name;
            attributesDic.Add("data-entity", entityName);

        }

        /// <summary>
        /// Derived grids can add their own attributes here. Dictionary.Add throws on duplicate
        /// keys, so they must not reuse the keys already added.
        /// </summary>
        protected virtual void GetTableHtmlAttributes(Dictionary<string, object> attributesDic)
        {
        }

        public override IDictionary<string, object> GetHtmlAttributes()
        {
            var attributesDic = new Dictionary<string, object>();
            // Built-in attributes are added before the virtual hook, which therefore sees them
            // already in the dictionary.
            GetCollapsedGroupsHtmlAttribute(attributesDic);
            GetEntityAttribute(attributesDic);
            GetTableHtmlAttributes(attributesDic);
            return attributesDic;
        }

        private void SaveCustomActionAfterDataBound(string actionFunc)
        {
            // Null or empty action strings are ignored, so they never produce an empty
            // ProcessClientAction call.
            if (!String.IsNullOrEmpty(actionFunc))
            {
                _customActionsOnAfterDataBound.Add(actionFunc);
            }
        }

        public override string GetCustomActionsAfterDataBound()
        {
            // Each saved action is wrapped in a ProcessClientAction call with the action text
            // inside a double-quoted string, one call per line.
            return String.Join(Environment.NewLine, _customActionsOnAfterDataBound.Select(x => "braderex.moduleData[\"braderex.actions\"].ProcessClientAction(\"" + x + "\")"));
        }

        public override void AddClientEventsHandlers(GridEventBuilder configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }
            // Each show mode binds its own set of client handlers; modes without a case, such as
            // ScrollableAllDataGrid, get none.
            switch (_showMode)
            {
                case GridShowMode.MultiSelect:
                case GridShowMode.SByGrid:
                    configurator
                        .Change("braderex.moduleData[\"braderex.multiLookup\"].instance.onRowSelectMulti")
                        .DataBound("braderex.moduleData[\"braderex.gridOptions\"].instance.onGridDataBound")
                        .ColumnResize("braderex.moduleData[\"braderex.gridOptions\"].instance.onColumnResize");
                    break;
                case GridShowMode.Select:
                    configurator
                        .Change("braderex.moduleData[\"braderex.singleLookup\"].instance.onRowSelect")
                        .DataBound("braderex.moduleData[\"braderex.singleLookup\"].instance.onSSLGridDataBound")
                        .ColumnResize("braderex.moduleData[\"braderex.gridOptions\"].instance.onColumnResize");
                    break;
                case GridShowMode.PortletLookup:
                    configurator
                        .DataBound("onPortletLookupSSLGridDataBound");
                    break;
                case GridShowMode.Grid:
                    // The LoadImmediately setting of the detail configuration is passed into the
                    // DataBound handler as a JavaScript boolean literal; with no detail
                    // configuration it is false.
                    var autoClickFirstSubGridTable =  this.GetParametersView().DetailConfiguration?.LoadImmediately ?? false;
                    configurator
                        .DataBinding("braderex.moduleData[\"braderex.gridOptions\"].instance.onGridRealDataBinding")
                        .DataBound("function(e){braderex.moduleData[\"braderex.gridOptions\"].instance.onGridDataBound(e, " + autoClickFirstSubGridTable.ToString().ToLowerInvariant()  + ")}")
                        .Sort("braderex.moduleData[\"braderex.gridOptions\"].instance.onGridSort")
                        .Filter("braderex.moduleData[\"braderex.gridOptions\"].instance.onGridFilter")
                        .ColumnResize("braderex.moduleData[\"braderex.gridOptions\"].instance.onColumnResize")
                        .DetailExpand("braderex.moduleData[\"braderex.gridOptions\"].instance.onDetailExpand");
                    break;
                case GridShowMode.Widget:
                    configurator
                        .DataBound("braderex.moduleData[\"braderex.gridOptions\"].instance.onWidgetGridDataBound");
                    break;
                case GridShowMode.CardPropertyGrid:
                    configurator
                        .DataBound("braderex.moduleData[\"braderex.multiLookup\"].instance.onPropertyGridDataBound");
                    break;
                case GridShowMode.DetailGrid:
                    configurator
                        .DataBound("braderex.moduleData[\"braderex.gridOptions\"].instance.onDetailGridDataBound")
                        .DetailExpand("braderex.moduleData[\"braderex.gridOptions\"].instance.onDetailExpand");
                    break;
                case GridShowMode.ServerGrouping:
                    configurator
                        .DataBound("braderex.moduleData[\"braderex.gridOptions\"].instance.onServerGroupingGridDataBound")
                        .DetailInit("braderex.moduleData[\"braderex.gridOptions\"].instance.onGridGroupingDetailInit");
                    break;
            }
        }

        public override void AddDataSourceEventsHandlers(DataSourceEventBuilder configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException(nameof(configurator));
            }
            // Data source errors go to one client handler in every show mode.
            configurator
                .Error("braderex.moduleData[\"braderex.gridOptions\"].instance.onGridDataBindingError");
        }

        public override string GetControllerName()
        {
            return MModelContext.ControllerName;
        }

        public override string GetAreaName()
        {
            return MModelContext.AreaName;
        }

        public override string GetActionName()
        {
            return MModelContext.ActionName;
        }

        // Интерфейс IPredefinedSettings
        public virtual EntityFilterParameters GetPredefinedFilter(
            GridShowMode showMode,
            bool fillPredefinedFilter = true,
            string confId = null,
            EntityViewParameters viewParameters = null)
        {
            // The default filter has Id 0 and IsDefault set. It is used unless confId names an
            // existing predefined filter.
            var predefinedFilter = new EntityFilterParameters
            {
                Id = 0,
                Code = "DEFFLTR",
                EntityPath = ViewModelHelper.GetBusinessModelType(typeof(TEntity)).FullName,
                IsDefault = true,
                EntityPathSuffix = EntityPathSuffix
            };

            if (fillPredefinedFilter)
            {
                // confId must parse as a long and match a filter Id in the predefined list;
                // otherwise the default built above is kept.
                if (long.TryParse(confId, out var filterId))
                {
                    var filter = GetPredefinedFiltersList().FirstOrDefault(t => t.Id == filterId);
                    if (filter != null)
                    {
                        predefinedFilter = filter;
                    }
                }
            }

            // Lookup-style, detail and scrollable modes share one filling routine, the card
            // property grid has its own, and every other mode uses the general one.
            switch (showMode)
            {
                case GridShowMode.Select:
                case GridShowMode.MultiSelect:
                case GridShowMode.DetailGrid:
                case GridShowMode.ScrollableAllDataGrid:
                case GridShowMode.SByGrid:
                case GridShowMode.PortletLookup:
                    FillPredefinedSettingsFilterLookup(predefinedFilter, viewParameters);
                    break;
                case GridShowMode.CardPropertyGrid:
                    FillPredefinedSettingsFilterPropertyGrid(predefinedFilter, viewParameters);
                    break;
                default:
                    FillPredefinedSettingsFilter(predefinedFilter, viewParameters);
                    break;
            }

            return predefinedFilter;
        }

        protected TCalcConfig GetCalcFieldsConfig<TCalcConfig, TCalcData>()
            where TCalcConfig : ICalcFieldsConfig, new()
        {
            // The configuration is resolved from the IoC container by its type and cast. TCalcData
            // has no effect on the lookup.
            return (TCalcConfig)IocContainer.Get(typeof(TCalcConfig));
        }
    }
}
