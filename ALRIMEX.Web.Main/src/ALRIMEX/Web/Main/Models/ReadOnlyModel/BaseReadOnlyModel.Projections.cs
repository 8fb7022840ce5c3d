/*
 * Builds the view and quick-filter settings a grid runs with, loads grid rows and chart data from
 * them, attaches calculated-field details to columns and groupings, and serializes column
 * aggregates as JSON. GetPredefinedSettingsView either takes a stored predefined view by id or
 * fills a default view according to the show mode, then removes columns the user has no functional
 * rights to. GetEntitiesByParameters adds the columns GetAlwaysNeededColumns returns to the view
 * and hands the query to DataProcessing. LoadGridData calls it with the task's view, filter, page
 * number and context filter. Calculated-column configs are looked up per entity type through a
 * shared cache, falling back to the grid's own config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    // часть, отвечающая за работу с настройками представлений
    public partial class BaseReadOnlyModel<TEntity, TId>
    {            
        /// <summary>
        /// Returns the calculated columns of the grid's config, or an empty sequence when there is
        /// no config, so callers never receive null.
        /// </summary>
        public virtual IEnumerable<EntityViewColumnParameter> GetAllCalcColumns()
        {
            return CalcFieldsConfig != null
                ? CalcFieldsConfig.GetAllCalcColumns()
                : Enumerable.Empty<EntityViewColumnParameter>();
        }

        /// <summary>
        /// Same null handling as GetAllCalcColumns, but yields the config entries themselves rather
        /// than their column parameters.
        /// </summary>
        public IEnumerable<IEntityViewColumnConfig> GetAllCalcColumnsWithConfig()
        {
            return CalcFieldsConfig != null
                ? CalcFieldsConfig.AllConfigs
                : Enumerable.Empty<IEntityViewColumnConfig>();
        }

        /// <summary>
        /// The processing object is resolved from the IoC container instead of being constructed,
        /// and the result is cast to the requested type.
        /// </summary>
        protected TDataProcessing GetDataProcessing<TDataProcessing>()
            where TDataProcessing : IDataProcessing<TEntity, TId>, new()
        {
            return (TDataProcessing)IocContainer.Get(typeof(TDataProcessing));
        }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            // DataProcessing needs a class entity, which TEntity is not declared to be here, so the
            // type is closed at run time; with the business entity a view model derives from (the one mapped).
            return (IDataProcessing)IocContainer.Get(typeof(DataProcessing<,>).MakeGenericType(EntityType, typeof(TId)));
        }

        /// <summary>
        /// Builds the starting view as a "DEFVIEW" default with Id 0. The view may instead be
        /// replaced by a stored predefined view, or filled by the filler that matches the show
        /// mode.
        /// </summary>
        public virtual EntityViewParameters GetPredefinedSettingsView(GridShowMode showMode,
            bool fillPredefinedSettings = true, string confId = null, bool isExport = false)
        {
            // EntityPath is the registered id string of the business entity behind TEntity when
            // the registry has one, otherwise TEntity's full name.
            var isEntityIdsRegistered = ClassesByIdRegistry.IdByType.TryGetValue(TypeExtension.GetBusinessEntityTypeFromViewModel(typeof(TEntity)), out var entityIdInfo);
            var parametersView = new EntityViewParameters
            {
                Id = 0,
                Code = "DEFVIEW",
                IsDefault = true,
                EntityPathSuffix = EntityPathSuffix,
                // Используем тип Entity для текущего грида
                EntityPath = 
                isEntityIdsRegistered ? 
                entityIdInfo.Item2: typeof(TEntity).FullName
            };

            EntityViewParameters parametersViewTemp = null;
            // Example: confId "42" parses, and a predefined view with Id 42 replaces the default
            // view. A null or non-numeric confId fails to parse and goes to the show-mode switch.
            if (fillPredefinedSettings && long.TryParse(confId, out long viewId))
            {
                parametersViewTemp = GetPredefinedViewsList().FirstOrDefault(t => t.Id == viewId);
                if (parametersViewTemp != null)
                {
                    parametersView = parametersViewTemp;
                }
            }

            // Also reached when the id parses but no predefined view has it, so the default view
            // is filled as if no id had been given.
            if (parametersViewTemp == null)
            {
                switch (showMode)
                {
                    case GridShowMode.PortletLookup:
                    case GridShowMode.SByGrid:
                    case GridShowMode.MultiSelect:
                    case GridShowMode.Select:
                        FillPredefinedSettingsViewLookup(parametersView);
                        break;
                    case GridShowMode.CardPropertyGrid:
                        FillPredefinedSettingsViewPropertyGrid(parametersView);
                        break;
                    case GridShowMode.DetailGrid:
                    case GridShowMode.ScrollableAllDataGrid:
                        FillPredefinedSettingsViewDetailGrid(parametersView);
                        break;
                    default:
                        // Only this branch honours fillPredefinedSettings. Lookup, property-grid
                        // and detail-grid modes are filled even when it is false.
                        if (fillPredefinedSettings)
                            FillPredefinedSettingsView(parametersView);
                        break;
                }
            }


            // Applies to a stored predefined view as well as the default one.
            parametersView.RemoveColsWithoutFunctionalRights();

            return parametersView;
        }

        public virtual EntityViewParameters GetPredefinedSettingsViewForAudit(GridShowMode showMode,
            bool fillPredefinedSettings = true, string confId = null)
        {
            // Forwards the arguments with isExport false, so an override of
            // GetPredefinedSettingsView also changes the audit view.
            return GetPredefinedSettingsView(showMode, fillPredefinedSettings, confId,
                isExport: false);
        }

        /// <summary>
        /// The filter's EntityPath is the business model type's full name, unlike the view, which
        /// prefers the registered id.
        /// </summary>
        public override EntityFilterParameters GetQuickFilter(long filterId)
        {
            var parametersFilter = new EntityFilterParameters
            {
                Id = filterId,
                EntityPath = ViewModelHelper.GetBusinessModelType(typeof(TEntity)).FullName,
                EntityPathSuffix = EntityPathSuffix
            };

            FillPredefinedQuickFilter(parametersFilter);

            return parametersFilter;
        }

        /// <summary>
        /// The generic overload always gets Id 0 and sets no EntityPath, leaving it to T or to
        /// FillPredefinedQuickFilter.
        /// </summary>
        public T GetQuickFilter<T>()
            where T : EntityFilterParameters, new()
        {
            var parametersFilter = new T {Id = 0, EntityPathSuffix = EntityPathSuffix};

            FillPredefinedQuickFilter(parametersFilter);

            return parametersFilter;
        }

        /// <summary>
        /// Empty hook; derived models add their predefined conditions to the filter that both
        /// GetQuickFilter overloads create.
        /// </summary>
        protected virtual void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
        }

        /// <summary>
        /// Загрузить данные для грида
        /// </summary>
        private void LoadGridData()
        {
            // ScrollableAllDataGrid loads every record instead of one page. The same mode gets the
            // detail-grid view filler in GetPredefinedSettingsView.
            var unlimitedPageSize = _showMode == GridShowMode.ScrollableAllDataGrid;

            (IReadOnlyList<object> gridData, int totalRecordsCount) =
                GetEntitiesByParameters(EntityType, TaskConfigurationView, TaskConfigurationFilter, _pageNumber,
                    ContextFilter, takeAll: unlimitedPageSize, groupingLevel: _groupingLevel,
                    includeVerIfPossible: true, showMode: _showMode);

            GridData = gridData;
            TotalRecordsCount = totalRecordsCount;
        }

        /// <summary>
        /// Загрузить данные для грида c графиком
        /// </summary>
        private void LoadChartData()
        {
            // Chart data is queried only when the plot's category axis has its column (one the user may not read is
            // removed from the view) and at least one chart. Otherwise the result is an empty sequence, never null.
            ChartData = TaskConfigurationView.CategoryAxisColumn() != null && TaskConfigurationView.Plot.Charts.Any()
                ? (IReadOnlyList<object>)EntityExtenderHelper.GetWithExtendersForChart(EntityType, TaskConfigurationView,
                    TaskConfigurationFilter, CalcFieldsConfig)
                : Enumerable.Empty<dynamic>();
        }

        /// <summary>
        /// Переопределить при необходимости свойства, необходимые для темы 
        /// </summary>
        protected virtual IEnumerable<PropertyPathInfo> GetAlwaysNeededColumns()
        {
            // By default no extra columns are forced into the query.
            return Enumerable.Empty<PropertyPathInfo>();
        }

        /// <summary>
        /// The view passed in is changed in place: added columns stay in it after the call. Only
        /// Select and MultiSelect count as lookup here, not PortletLookup or SByGrid.
        /// </summary>
        public (IReadOnlyList<object>, int) GetEntitiesByParameters(Type entityType,
            EntityViewParameters parametersView, EntityFilterParameters parametersFilter, int pageNum,
            IReadOnlyCollection<FilterParameter> additionalFilters = null, bool takeAll = false, short groupingLevel = 0,
            bool includeVerIfPossible = false, GridShowMode showMode = GridShowMode.Auto, string autocompletePath = null)
        {
            var isLookup = showMode == GridShowMode.Select || showMode == GridShowMode.MultiSelect;
            var selectedPPIs = parametersView.GetColumnsPathInfo();
            foreach (var ppi in GetAlwaysNeededColumns())
            {
                // Columns the view already had before the loop are not added again.
                if (selectedPPIs.Contains(ppi))
                    continue;

                parametersView.AddColumn(ppi);
            }

            // Returns the rows of the requested page, or of all pages when takeAll is set,
            // together with the total record count. The aggregate filters are derived from the
            // view's own columns.
            return DataProcessing.GetEntitiesByParameters(entityType, parametersView, parametersFilter,
                CalcFieldsConfig, pageNum, additionalFilters,
                GetColumnsAggregateFilters(parametersView), takeAll, groupingLevel, includeVerIfPossible,
                isLookup, autocompletePath);
        }

        /// <summary>
        /// Turns a column on a related entity into the path that entity's own calc config uses: the
        /// root entity id becomes the related entity's id, and the navigation prefix is dropped.
        /// </summary>
        private static string GetSimpleCalcColumnPPI(PropertyPathInfo colPPI)
        {
            var configPropertyPath = colPPI.PropertyPathWithRoot;
            // A column on the root entity already matches its config path.
            if (colPPI.RootEntityType == colPPI.PropertyRealEntityType) return configPropertyPath;

            // This is the navigation prefix. For PropertyPathFromRoot "Order.Customer.Name" and
            // PropertyName "Name" it is "Order.Customer.". Only the last occurrence of the property
            // name is cut off, so segments containing it stay intact.
            var pathFromRoot = colPPI.PropertyPathFromRoot;
            var nameIndex = pathFromRoot.LastIndexOf(colPPI.PropertyName, StringComparison.Ordinal);
            // When the property name is not found, the whole path is treated as the prefix.
            var propertyAlias = nameIndex >= 0 ? pathFromRoot.Substring(0, nameIndex) : pathFromRoot;
            // Both Replace calls remove every occurrence of their text in the path, not only the
            // first.
            return configPropertyPath
                .Replace(ClassesByIdRegistry.GetIdByTypeAsStr(colPPI.RootEntityType),
                    ClassesByIdRegistry.GetIdByTypeAsStr(colPPI.PropertyRealEntityType))
                .Replace(propertyAlias, "");
        }

        private EntityViewColumnParameter GetCalcColumn(PropertyPathInfo colPPI)
        {
            var path = GetSimpleCalcColumnPPI(colPPI);
            // Searches the config of the property's real entity for an exact ordinal match on
            // PropertyPathWithRoot; returns null when nothing matches.
            return GetCalcFieldConfig(colPPI.PropertyRealEntityType).GetAllCalcColumns().ToList()
                .Find(c => string.CompareOrdinal(path, c.GetPropertyPathInfo().PropertyPathWithRoot) == 0);
        }

        /// <summary>
        /// Columns with no matching calc config are left untouched. For the others, the config
        /// caption is used only when the column has none of its own.
        /// </summary>
        private void SetExpressionForCalcCols<T>(IEnumerable<T> columns)
            where T : EntityViewParameterBase
        {
            foreach (var col in columns)
            {
                var colPPI = col.GetPropertyPathInfo();
                var calcCol = GetCalcColumn(colPPI);
                if (calcCol is null)
                    continue;

                col.Caption = string.IsNullOrWhiteSpace(col.Caption) ? calcCol.Caption : col.Caption;
                colPPI.FillInfoForCalculatedProperty(calcCol.GetPropertyPathInfo());
            }
        }

        private static IEnumerable<T> GetUnconfigured<T>(IEnumerable<T> items)
            where T : EntityProjectionSettingParameter
        {
            // ToList picks the calculated entries that still lack an expression once, before
            // SetExpressionForCalcCols fills them in.
            return items.Where(c => c.GetPropertyPathInfo().IsCalculated && c.GetPropertyPathInfo().CalculationExpression == null).ToList();
        }

        private ICalcFieldsConfig GetCalcFieldConfig(Type type)
        {
            // Configs are cached per entity type, and the factory runs only on the first request
            // for that type.
            // No grid registered for that entity (e.g. the entity of a view-model grid): the grid's own config.
            return _type2calcFieldCache.GetOrAdd(type, CalcFieldsConfigHelper.GetConfigByEntityType) ?? CalcFieldsConfig;
        }

        /// <summary>
        /// Groupings go through the same lookup as columns, so a grouping on a calculated field
        /// gets its expression as well.
        /// </summary>
        private void CheckConfigurationViewColumnsAndGroups()
        {
            SetExpressionForCalcCols(GetUnconfigured(TaskConfigurationView.Columns));
            SetExpressionForCalcCols(GetUnconfigured(TaskConfigurationView.Groupings));
        }

        /// <summary>
        /// Emits one entry per grouping aggregate of each column: the field is the column's field
        /// name and the aggregate is its enum string in lower case. Columns without aggregates add
        /// nothing, and an empty list is still serialized.
        /// </summary>
        public override string GetGroupAggregatesJson()
        {
            var aggregates = new List<GridAggregate>();

            foreach (var colGr in TaskConfigurationView.Columns.Where(gr => gr.GetGroupingAggregatesList().Count > 0))
            {
                foreach (var agr in colGr.GetGroupingAggregatesList())
                {
                    aggregates.Add(new GridAggregate
                    {
                        field = colGr.GetPropertyPathInfo().PropertyPath_AsFieldName,
                        aggregate = agr.Aggregate.ToStringEnum().ToLowerInvariant()
                    });
                }
            }

            return JSON.SerializeObject(aggregates);
        }

        /// <summary>
        /// Same shape as GetGroupAggregatesJson, but built from each column's column aggregates
        /// instead of its grouping aggregates.
        /// </summary>
        public override string GetAggregatesJson()
        {
            var aggregates = new List<GridAggregate>();

            foreach (var col in TaskConfigurationView.Columns.Where(c => c.GetColumnAggregatesList().Count > 0))
            {
                foreach (var agr in col.GetColumnAggregatesList())
                {
                    aggregates.Add(new GridAggregate
                    {
                        field = col.GetPropertyPathInfo().PropertyPath_AsFieldName,
                        aggregate = agr.Aggregate.ToStringEnum().ToLowerInvariant()
                    });
                }
            }

            return JSON.SerializeObject(aggregates);
        }

        /// <summary>
        /// The axis caption is the matching column's own caption when it is set. Otherwise it is
        /// the localized caption, which takes the column's aggregate, or None when no column
        /// matches.
        /// </summary>
        private string GetChartAxisCaption(PropertyPathInfo axisPathInfo)
        {
            var column = TaskConfigurationView.Columns.FirstOrDefault(c =>
                c.GetPropertyPathInfo() == axisPathInfo);
            string caption;
            if (!string.IsNullOrEmpty(column?.Caption))
                caption = column.Caption;
            else
                LocalizationHelper.GetColumnCaption(EntityType, axisPathInfo, out caption,
                    column?.Aggregate ?? AggregateFunction.None, column?.Caption);

            // Dots in the caption become middle dots; a null caption stays null.
            return caption?.Replace(".", "·");
        }
    }
}
