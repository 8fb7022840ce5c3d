/*
 * Builds and saves the layout configuration of an entity grid: columns, sortings, groupings,
 * detail pages, conditional configurations, plot charts and paging flags. InitConfig creates five
 * parameter helpers over the same entity type and parameters object. InitCalcConfig then adds
 * calculated-field nodes to the property trees cached by the list and grouping helpers.
 * GetConfigurationViewModel reads the helpers into a GridLayoutModel and, when a suffix is given,
 * also loads filter and view projections for each detail element type. SetModel, MapBaseParameters
 * and SaveModelToParameters carry a posted model back into the helpers and the stored parameters;
 * the helper properties are set only in InitConfig, so these members need it to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Extensions;
using SortDescriptor = Kendo.Mvc.SortDescriptor;
using System.Web.Mvc;
using System.Web.Routing;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    public class LayoutHelper : BaseConfigurationHelper<EntityViewParameters, GridLayoutModel>
    {
        #region -- ConfigHelpers --

        protected override void InitConfig(EntityViewParameters parameters, Type shownEntityType)
        {
            // All five helpers receive the same entity type and the same parameters instance, so
            // their saved settings end up in one shared EntityViewParameters object.
            SortingSettings = new SortingParametersHelper(shownEntityType, parameters);
            GroupinSettings = new GroupingParametersHelper(shownEntityType, parameters);
            ListSettings = new ListParametersHelper(shownEntityType, parameters);
            DetailSettings = new DetailParametersHelper(shownEntityType, parameters);
            ConditionConfigurationSettings = new ConditionConfigurationParametersHelper(shownEntityType, parameters);
        }

        protected override void InitCalcConfig(IReadOnlyCollection<IEntityViewColumnConfig> entityCalculatedPropertiesInfos)
        {
            // Null is rejected rather than treated as empty. An empty collection is accepted: no
            // root calc fields are added, but calc fields for one-to-one relations still are.
            if (entityCalculatedPropertiesInfos == null)
            {
                throw new ArgumentNullException(nameof(entityCalculatedPropertiesInfos), "Calc fields are mandatory for layout configuration");
            }

            base.InitCalcConfig(entityCalculatedPropertiesInfos);

            // Each config's Column is cast twice, to EntityProjectionSettingParameter for its
            // property path and to EntityViewParameterBase for its caption. A column of any other
            // type throws InvalidCastException here, before any tree is changed.
            var calcFieldsInfo = entityCalculatedPropertiesInfos.Select(c => new EntityCalculatedPropertyInfo(((EntityProjectionSettingParameter) c.Column).GetPropertyPathInfo(),
                ((EntityViewParameterBase) c.Column).Caption, c.CustomCalcColumnViewType)).ToList();
            // Only the list and grouping trees get calc-field nodes; the sorting and detail trees
            // are left as built. A tree that already has a "_CALC_FIELDS" key is skipped, so
            // calling this again adds nothing.
            AddCalculatedPropertiesToCachedTree(ListSettings.GetTreeListItemsOrdered(), calcFieldsInfo);
            AddCalculatedPropertiesToCachedTree(GroupinSettings.GetTreeListItemsOrdered(), calcFieldsInfo);
        }

        /// <summary>
        /// The five helper properties have private setters and are assigned only in InitConfig.
        /// </summary>
        protected GroupingParametersHelper GroupinSettings { get; private set; }
        protected SortingParametersHelper SortingSettings { get; private set; }
        protected ListParametersHelper ListSettings { get; private set; }
        protected DetailParametersHelper DetailSettings { get; private set; }
        protected ConditionConfigurationParametersHelper ConditionConfigurationSettings { get; private set; }

        #endregion

        #region -- SaveParameters --

        protected override bool SaveModelToParameters(GridLayoutModel model, EntityViewParameters existing, out string message)
        {
            // A null model throws before the base save runs, so nothing is written.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // If the base save fails, its message is returned unchanged. The generic text below
            // replaces it only after the base save has succeeded.
            if (!base.SaveModelToParameters(model, existing, out message))
            {
                return false;
            }

            message = "Something wrong!";

            // The && chain saves in a fixed order: sortings, columns, groupings, details,
            // conditions. It stops at the first helper that returns false, and later helpers are
            // not saved. A null collection reaches its helper as null through ?., and every node
            // must be a BaseTreeListNode or Cast throws.
            return SortingSettings.SaveParameters(model.Sortings?.Cast<BaseTreeListNode>().ToList())
                   && ListSettings.SaveParameters(model.Columns?.Cast<BaseTreeListNode>().ToList())
                   && GroupinSettings.SaveParameters(model.Groupings?.Cast<BaseTreeListNode>().ToList())
                   && DetailSettings.SaveParameters(model.Details?.Cast<BaseTreeListNode>().ToList())
                   && ConditionConfigurationSettings.SaveParameters(model.ConditionConfigurations);
        }

        #endregion

        #region -- InitItems --

        public void SetModel(GridLayoutModel model)
        {
            // A null model is ignored without error and leaves every helper as it was.
            if (model == null)
            {
                return;
            }

            GroupinSettings.SetGroupingItems(model.Groupings);
            SortingSettings.SetSortingItems(model.Sortings);
            ListSettings.SetColumnItems(model.Columns);
            DetailSettings.SetDetailItems(model.Details);
            ConditionConfigurationSettings.SetConditionConfigurationItems(model.ConditionConfigurations);

            // The ten flags below are copied only when both parameter objects exist. PageSize and
            // Plot are not copied here; MapBaseParameters handles them.
            if (ConfigurationParameters == null || model.ConfigurationParameters == null)
            {
                return;
            }

            ConfigurationParameters.AllowFrozenColumns = model.ConfigurationParameters.AllowFrozenColumns;
            ConfigurationParameters.ColumnsWidthBestFit = model.ConfigurationParameters.ColumnsWidthBestFit;
            ConfigurationParameters.OnlyTopRecords = model.ConfigurationParameters.OnlyTopRecords;
            ConfigurationParameters.PagingDisabled = model.ConfigurationParameters.PagingDisabled;
            ConfigurationParameters.ForeverScroll = model.ConfigurationParameters.ForeverScroll;
            ConfigurationParameters.RememberCollapsedGroups = model.ConfigurationParameters.RememberCollapsedGroups;
            ConfigurationParameters.ServerGrouping = model.ConfigurationParameters.ServerGrouping;
            ConfigurationParameters.GridType = model.ConfigurationParameters.GridType;
            ConfigurationParameters.EntitySpecificParameters = model.ConfigurationParameters.EntitySpecificParameters;
            ConfigurationParameters.DetailConfiguration = model.ConfigurationParameters.DetailConfiguration;
        }

        public void SetKendoSortings(IList<SortDescriptor> sortingDescriptors)
        {
            // Forwards the sort descriptors of the Kendo grid to the sorting helper only; the
            // other helpers are not touched.
            SortingSettings.SetKendoSortingItems(sortingDescriptors);
        }

        #endregion

        #region -- CalcFields --

        /// <summary>
        /// Builds the group node that is placed in a parent's child list. Its Value is the key of
        /// the calc-field subtree, and IsValuePropertyPath is false, so the node links to that
        /// subtree instead of naming a property.
        /// </summary>
        private static EntityTreeItem GetCalcFieldRoot(string key)
        {
            return new EntityTreeItem
            {
                HieroglyphName = new HieroglyphName
                {
                    UserFriendlyName = SR.CalcFields,
                    PropertyTypeSymbol = PropertyTypeSymbol.CalculatedProperty
                },
                Value = key,
                SqlTypeName = "calcfields",
                IsValuePropertyPath = false,
                RelationType = EntityTreeItemRelationType.AttachedNode
            };
        }

        /// <summary>
        /// The tree maps a node key to that node's child items. Any key ending in "_CALC_FIELDS",
        /// whether from root fields or from a relation, marks the whole tree as done, and the
        /// method returns without changes. The suffix is compared ordinally.
        /// </summary>
        private void AddCalculatedPropertiesToCachedTree(IDictionary<string, List<EntityTreeItem>> tree, IReadOnlyCollection<EntityCalculatedPropertyInfo> calcFieldsInfo)
        {
            // calculated properties
            if (tree.Any(node => node.Key.EndsWith("_CALC_FIELDS", StringComparison.Ordinal)))
            {
                return;
            }

            // Root-level calc fields hang off the first root's tree key, which is the key of the
            // top-level subtree.
            var rootType = ListSettings.TreeSettings.EntityRootTypes[0].GetTreeRootKey();

            // Root calc fields are added only when some were given. The step after this runs
            // either way.
            if (calcFieldsInfo != null && calcFieldsInfo.Any())
            {
                AddCalcFields(rootType, tree, calcFieldsInfo);
            }

            AddCalcFieldsToOne2OneRelations(tree);
        }

        private void AddCalcFieldsToOne2OneRelations(IDictionary<string, List<EntityTreeItem>> tree)
        {
            // The root type for relation filtering is always the first root type of the list
            // helper, the same root used for the subtree key above.
            var rootType = ListSettings.TreeSettings.EntityRootTypes[0].Type;
            // Keeps only keys of the form "<guid>#..." that parse as a PropertyPathInfo with no
            // additional value, do not come from a detail, start at the root type, and have a
            // property type implementing IEntity. An exception while parsing a key drops only that
            // key. ToList takes a snapshot first, because AddCalcFields adds keys to the tree
            // during the loop and enumerating a dictionary while it changes would throw.
            var rootPropSubTreesKeys = tree.Where(x =>
            {
                try
                {
                    // These cheap checks run before PropertyPathInfo is built: the key must
                    // contain '#' and its text before the first '#' must parse as a Guid.
                    if (x.Key.NotContains('#') || !Guid.TryParse(x.Key.Split('#')[0], out _))
                    {
                        return false;
                    }

                    var propPath = new PropertyPathInfo(x.Key);
                    return propPath.AdditionalValue.IsNullOrEmpty() && !propPath.IsFromDetail && propPath.RootEntityType == rootType && propPath.PropertyType.IsImplementInterface(typeof(IEntity));
                }
                catch (Exception)
                {
                    return false;
                }
            }).ToList();
            // Calc-field configs are cached by property type, so two relations with the same
            // entity type share one lookup through CalcFieldsConfigHelper.GetConfigByEntityType.
            var calcFieldsPropertyTypes = new Dictionary<Type, ICalcFieldsConfig>();
            foreach (var propSubTreeKey in rootPropSubTreesKeys)
            {
                var ppi = new PropertyPathInfo(propSubTreeKey.Key);
                var calcFields = calcFieldsPropertyTypes.GetOrAdd(ppi.PropertyType, CalcFieldsConfigHelper.GetConfigByEntityType);

                // A property type with no calc-field config gets no "_CALC_FIELDS" subtree.
                if (calcFields != null)
                {
                    var calcFieldsListForCurrentProp = calcFields.AllConfigs.Select(c =>
                    {
                        var propPathInfo = ((EntityProjectionSettingParameter) c.Column).GetPropertyPathInfo();
                        // The calc field's own path is cut at its first '#', and the rest is
                        // appended to the relation's path. For a relation path P and a calc path
                        // "G#Total", the result is "P.Total". A calc path without '#' makes [1]
                        // throw IndexOutOfRangeException.
                        return new EntityCalculatedPropertyInfo(new PropertyPathInfo($"{ppi.PropertyPathWithRoot}.{propPathInfo.PropertyPathWithRoot.Split('#')[1]}"),
                            ((EntityViewParameterBase) c.Column).Caption, c.CustomCalcColumnViewType);
                    }).ToList();

                    // The text handed to EntityTreeItem.Create comes from the NonHieroglyphName of
                    // the first existing child in the relation's subtree. It stays null when the
                    // subtree is empty or its first item is null.
                    string customPropText = null;

                    if (propSubTreeKey.Value.Count > 0)
                    {
                        var firstElement = propSubTreeKey.Value[0];
                        if (firstElement != null)
                        {
                            customPropText = firstElement.HieroglyphName.NonHieroglyphName;
                        }
                    }

                    AddCalcFields(propSubTreeKey.Key, tree, calcFieldsListForCurrentProp, customPropText);
                }
            }
        }

        /// <summary>
        /// Links a new subtree under key: a group node goes into the child list of key, then a new
        /// list is registered under key + "_CALC_FIELDS". First throws InvalidOperationException if
        /// no entry has that key, and Add throws ArgumentException if the calc-field key already
        /// exists. The list is registered before it is filled; it is the same instance, so the
        /// items added afterwards are still visible through the tree.
        /// </summary>
        private static void AddCalcFields(string key, IDictionary<string, List<EntityTreeItem>> tree, IReadOnlyCollection<EntityCalculatedPropertyInfo> calcFieldsInfo,
            string customPropText = null)
        {
            var calcFieldsKey = key + "_CALC_FIELDS";

            tree.First(p => string.CompareOrdinal(p.Key, key) == 0).Value.Add(GetCalcFieldRoot(calcFieldsKey));

            var calcFields = new List<EntityTreeItem>();
            tree.Add(calcFieldsKey, calcFields);
            foreach (var calcFieldInfo in calcFieldsInfo)
            {
                calcFields.Add(EntityTreeItem.Create(calcFieldInfo, customPropText));
            }
        }

        #endregion

        #region -- LoadModel --

        public override GridLayoutModel GetConfigurationModel(ControllerContext context)
        {
            // A null suffix makes GetConfigurationViewModel skip loading detail projections, so
            // DetailsProjectionParameters comes back empty.
            return GetConfigurationViewModel(context, null);
        }

        /// <summary>
        /// The three trees come from different helpers: the full tree from the list helper, the
        /// property tree from the grouping helper, and the collections tree from the detail helper.
        /// Root types come from the sorting and detail helpers. Each route takes its area from the
        /// route's DataTokens and its controller from the route values of the current request, with
        /// a fixed action name.
        /// </summary>
        public GridLayoutModel GetConfigurationViewModel(ControllerContext context, string savedConfigSuffix)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            var configurationViewModel = new GridLayoutModel
            {
                SavedConfigSuffix = savedConfigSuffix,
                ConfigurationParameters = ConfigurationParameters,
                Columns = ListSettings.GetListItems(),
                EntityAllTree = ListSettings.GetTreeListItemsOrdered(),
                EntityPropertiesTree = GroupinSettings.GetTreeListItemsOrdered(),
                EntityCollectionsTree = DetailSettings.GetTreeListItemsOrdered(),
                EntityRootTypes = SortingSettings.TreeSettings.EntityRootTypes,
                EntityExRootTypes = DetailSettings.TreeSettings.EntityRootTypes,
                Sortings = SortingSettings.GetListItems(),
                Groupings = GroupinSettings.GetListItems(),
                Details = DetailSettings.GetListItems(),
                ConditionConfigurations = ConditionConfigurationSettings.GetListItems(),
                EntityConditionDropDownJSON = ConditionConfigurationSettings.GetEntityConditionListJSON(),
                DetailsProjectionParameters = new Dictionary<Type, IReadOnlyCollection<EntityProjectionSettingParameters>>(),
                SaveConfigurationPath = new RouteValueDictionary
                {
                    ["Area"] = context.RouteData.DataTokens["area"],
                    ["Controller"] = context.RouteData.Values["controller"],
                    ["Action"] = "SaveLayoutConfiguration"
                },
                DeleteConfigurationPath = new RouteValueDictionary
                {
                    ["Area"] = context.RouteData.DataTokens["area"],
                    ["Controller"] = context.RouteData.Values["controller"],
                    ["Action"] = "DeleteLayoutConfiguration"
                },
                TreeListDataPath = new RouteValueDictionary
                {
                    ["Area"] = context.RouteData.DataTokens["area"],
                    ["Controller"] = context.RouteData.Values["controller"],
                    ["Action"] = "GetTreeListData"
                },
                TreeListLegendPath = new RouteValueDictionary
                {
                    ["Area"] = context.RouteData.DataTokens["area"],
                    ["Controller"] = context.RouteData.Values["controller"],
                    ["Action"] = "GetLegendForPropertyTree"
                }
            };

            // Columns are reordered by their Order value. OrderBy is stable, so columns with equal
            // Order keep the order the list helper returned.
            configurationViewModel.Columns = configurationViewModel.Columns.OrderBy(t => t.Order).ToList();

            // Only null ends the method here; an empty string suffix still loads detail
            // projections and matches only settings saved with an empty suffix.
            if (savedConfigSuffix == null)
            {
                return configurationViewModel;
            }

            // Both setting sets for the current user are fetched once and reused for every detail
            // element type.
            var allEntityViewParameters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>().GetSettingsForCurrentUser();
            var allEntityFilterParameters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().GetSettingsForCurrentUser();

            foreach (var collProp in configurationViewModel.EntityCollectionsTree)
            {
                foreach (var treeItem in collProp.Value)
                {
                    var elementType = treeItem.Type;

                    // Tree items of the same element type, including ones found in different
                    // collections, are handled only once; the first item found fills the entry.
                    if (!configurationViewModel.DetailsProjectionParameters.ContainsKey(elementType))
                    {
                        // The two entity keys returned here are both used below to match saved
                        // settings, so a setting stored under either key counts.
                        EntityProjectionSettingsHelper.GetEntityKeysForSaving(elementType, out var entityPath, out var entityPath1);
                        // This placeholder with Id 0 and a fixed code is always the first filter
                        // entry, even when nothing else is found.
                        var defaultFilterParameters = new EntityFilterParameters
                        {
                            Id = 0,
                            Code = "DEFFLTR"
                        };
                        var filterParameters = GetProjections(elementType, allEntityFilterParameters, defaultFilterParameters, entityPath, entityPath1, configurationViewModel.SavedConfigSuffix);
                        var defaultViewParameters = new EntityViewParameters
                        {
                            Id = 0,
                            Code = "DEFVIEW"
                        };
                        var viewParameters = GetProjections(elementType, allEntityViewParameters, defaultViewParameters, entityPath, entityPath1, configurationViewModel.SavedConfigSuffix);

                        // All filter projections come before all view projections. Each group
                        // starts with its default, then the predefined entries, then the user's
                        // saved settings.
                        var parametersCollection = new List<EntityProjectionSettingParameters>();
                        parametersCollection.AddRange(filterParameters);
                        parametersCollection.AddRange(viewParameters);

                        configurationViewModel.DetailsProjectionParameters.Add(elementType, parametersCollection.AsReadOnly());
                    }
                }
            }

            return configurationViewModel;
        }

        #endregion

        #region -- RefreshModel --

        /// <summary>
        /// The base mapping is done first and the layout settings are layered on top of it.
        /// model.ConfigurationParameters is used without a null check, so it must be set.
        /// </summary>
        public override EntityViewParameters MapBaseParameters(GridLayoutModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            var existing = base.MapBaseParameters(model);

            var configurationParameters = model.ConfigurationParameters;

            // The detail configuration is updated only when the posted model carries both a detail
            // configuration and a detail list; otherwise the stored one stays as it is.
            if (configurationParameters.DetailConfiguration != null && model.Details != null)
            {
                existing.DetailConfiguration = UpdateDetailsConfiguration(existing.DetailConfiguration, configurationParameters.DetailConfiguration, model.Details);
            }

            var viewPlotRepository = IocContainer.Get<IRepository<EntityViewPlot, long>>();

            // There are four cases. With both an existing plot and a posted plot, the plot is
            // merged in place; with an existing plot and no posted plot, the plot is deleted; with
            // only a posted plot, a new one is created; with neither, nothing changes.
            if (existing.Plot != null)
            {
                if (configurationParameters.Plot != null)
                {
                    existing.Plot.ChartDisplayType = configurationParameters.Plot.ChartDisplayType;
                    existing.Plot.CategoryAxis = configurationParameters.Plot.CategoryAxis;
                    existing.Plot.ChartType = configurationParameters.Plot.ChartType;
                    existing.Plot.SeriesAxis = configurationParameters.Plot.SeriesAxis;

                    var charts = configurationParameters.Plot.Charts;
                    // Charts are matched by Id. For existing Ids [1, 2] and posted Ids [2, 0]:
                    // chart 1 is removed, chart 2 is updated in place, and the chart with Id 0 is
                    // appended as a new entry without copying its Id.
                    var idToSave = configurationParameters.Plot.Charts.Select(x => x.Id).ToList();
                    var chrts = existing.Plot.Charts;

                    // ToList takes a snapshot before Remove is called, so the collection is not
                    // changed while it is being enumerated.
                    chrts
                        .Where(x => !idToSave.Contains(x.Id))
                        .ToList()
                        .ForEach(r => chrts.Remove(r));

                    foreach (var chart in charts)
                    {
                        var exchart = chrts.FirstOrDefault(e => e.Id == chart.Id);
                        if (exchart != null)
                        {
                            exchart.Aggregate = chart.Aggregate;
                            exchart.ChartLineType = chart.ChartLineType;
                            exchart.SeriaType = chart.SeriaType;
                            exchart.Color = chart.Color;
                            exchart.ValueAxis = chart.ValueAxis;
                            exchart.ShortenDecimal = chart.ShortenDecimal;
                        }
                        else
                        {
                            exchart = new EntityViewChartParameters()
                            {
                                Aggregate = chart.Aggregate,
                                ChartLineType = chart.ChartLineType,
                                SeriaType = chart.SeriaType,
                                Color = chart.Color,
                                ValueAxis = chart.ValueAxis,
                                ShortenDecimal = chart.ShortenDecimal
                            };
                            chrts.Add(exchart);
                        }
                    }

                }
                else
                {
                    // The Id is read before the reference is cleared, because the repository
                    // deletes by Id.
                    var plotId = existing.Plot.Id;

                    existing.Plot = null;
                    viewPlotRepository.Delete(plotId);
                }
            }
            else if (configurationParameters.Plot != null)
            {
                var plot = new EntityViewPlot
                {
                    ChartDisplayType = configurationParameters.Plot.ChartDisplayType,
                    CategoryAxis = configurationParameters.Plot.CategoryAxis,
                    ChartType = configurationParameters.Plot.ChartType,
                    SeriesAxis = configurationParameters.Plot.SeriesAxis
                };

                foreach (var chart in configurationParameters.Plot.Charts)
                {
                    plot.Charts.Add(new EntityViewChartParameters()
                    {
                        Aggregate = chart.Aggregate,
                        ChartLineType = chart.ChartLineType,
                        SeriaType = chart.SeriaType,
                        Color = chart.Color,
                        ValueAxis = chart.ValueAxis,
                        ShortenDecimal = chart.ShortenDecimal
                    });
                }

                // The new plot and its charts go through the repository before being attached to
                // the parameters.
                viewPlotRepository.Update(plot);
                existing.Plot = plot;
            }

            existing.PageSize = configurationParameters.PageSize;
            existing.OnlyTopRecords = configurationParameters.OnlyTopRecords;
            existing.PagingDisabled = configurationParameters.PagingDisabled;
            existing.ForeverScroll = configurationParameters.ForeverScroll;
            existing.GridType = configurationParameters.GridType;
            existing.AllowFrozenColumns = configurationParameters.AllowFrozenColumns;

            // Frozen flags are cleared on the posted model's columns, not on the parameters. This
            // happens whenever freezing is disallowed or the grid type is anything other than
            // Grid.
            if (!existing.AllowFrozenColumns || existing.GridType != GridControlType.Grid)
            {
                model.Columns?.ForEach(col => col.IsFrozen = false);
            }

            // Best-fit width is stored only when frozen columns are allowed. For example,
            // AllowFrozenColumns false with ColumnsWidthBestFit true is stored as false.
            existing.ColumnsWidthBestFit = existing.AllowFrozenColumns && configurationParameters.ColumnsWidthBestFit;
            existing.RememberCollapsedGroups = configurationParameters.RememberCollapsedGroups;
            existing.ServerGrouping = configurationParameters.ServerGrouping;

            existing.EntitySpecificParameters = configurationParameters.EntitySpecificParameters;

            return existing;
        }

        /// <summary>
        /// A missing stored configuration is replaced by a new one. The mode is copied; any mode
        /// other than Advanced drops all pages, while Advanced syncs the pages with the posted ones
        /// by Id and repoints the detail items. The result is saved through the repository and
        /// returned, so the caller can store the same instance.
        /// </summary>
        private static DetailConfiguration UpdateDetailsConfiguration(DetailConfiguration curDetailConfig, DetailConfiguration receivedDetailConfig, IList<DetailListItem> detailItems)
        {
            var detailsRepository = IocContainer.Get<IRepository<DetailConfiguration, long>>();

            curDetailConfig = curDetailConfig ?? new DetailConfiguration();

            curDetailConfig.Mode = receivedDetailConfig.Mode;

            if (curDetailConfig.Mode != DetailMode.Advanced)
            {
                curDetailConfig.Pages.Clear();
            }
            else
            {
                // A stored page whose Id is missing from the posted pages is removed, and i is
                // stepped back so the page that moves into its slot is not skipped. With pages [A,
                // B] and A removed, i returns to 0 and B is checked next.
                for (var i = 0; i < curDetailConfig.Pages.Count; i++)
                {
                    var existingPage = curDetailConfig.Pages.ElementAt(i);

                    if (receivedDetailConfig.Pages.All(t => t.Id != existingPage.Id))
                    {
                        curDetailConfig.Pages.Remove(existingPage);
                        i--;
                    }
                }

                var receivedPageIds = new List<long>();
                // Take(0).ToList() gives an empty list typed like the posted pages.
                var persistedPages = receivedDetailConfig.Pages.Take(0).ToList();

                foreach (var page in receivedDetailConfig.Pages)
                {
                    receivedPageIds.Add(page.Id);

                    var configPage = curDetailConfig.Pages.FirstOrDefault(t => t.Id == page.Id);

                    // A page that is already stored keeps its stored instance and takes only the
                    // posted name and order.
                    if (configPage != null)
                    {
                        configPage.Name = page.Name;
                        configPage.Order = page.Order;
                    }
                    else
                    {
                        // A new page with a predefined Id is reset to Id 0 before it is added.
                        if (EntityProjectionSettingParameters.IsPredefinedeId(page.Id))
                        {
                            page.Id = 0L;
                        }

                        curDetailConfig.Pages.Add(page);
                    }

                    // This holds the stored instance when there is one, and otherwise the posted
                    // page. Each iteration adds to it in step with receivedPageIds.
                    persistedPages.Add(configPage ?? page);
                }

                foreach (var item in detailItems)
                {
                    // A detail item whose PageId is not among the posted pages is left unchanged.
                    // A matched item gets the page's current Id, which is 0 for a page whose
                    // predefined Id was reset above.
                    var pageIndex = receivedPageIds.IndexOf(item.PageId);

                    if (pageIndex >= 0)
                    {
                        // persistedPages is kept in the same order as receivedPageIds, so that
                        // position N in receivedPageIds is the Nth page. For example,
                        // receivedPageIds = [5, 9] gives index 1 for PageId 9, and the second page is taken.
                        var page = persistedPages[pageIndex];

                        item.PageId = page.Id;
                        item.Page = page;
                    }
                }
            }

            detailsRepository.Update(curDetailConfig);

            return curDetailConfig;
        }

        private static IReadOnlyCollection<TEntityProjectionSettingParameters> GetProjections<TEntityProjectionSettingParameters>(
            Type entityType, IReadOnlyCollection<TEntityProjectionSettingParameters> allEntityProjectionSettingParameters, TEntityProjectionSettingParameters defaultProjection,
            string entityPath, string entityPath1, string savedConfigSuffix)
            where TEntityProjectionSettingParameters : EntityProjectionSettingParameters, new()
        {
            // The default projection is always first, followed by the predefined projections and
            // then the saved ones that match.
            var result = new List<TEntityProjectionSettingParameters> {defaultProjection};

            result.AddRange(GetPredefinedProjections<TEntityProjectionSettingParameters>(entityType, savedConfigSuffix));

            // A saved projection matches when its EntityPath equals either key, compared
            // case-sensitively, and its EntityPathSuffix equals the suffix exactly, where null
            // matches only null.
            result.AddRange(allEntityProjectionSettingParameters.Where(t =>
                (string.Equals(((EntityProjectionSettingParameters)t).EntityPath, entityPath, StringComparison.InvariantCulture) ||
                 string.Equals(((EntityProjectionSettingParameters)t).EntityPath, entityPath1, StringComparison.InvariantCulture)) &&
                ((EntityProjectionSettingParameters)t).EntityPathSuffix == savedConfigSuffix));

            return result.AsReadOnly();
        }

        private static IEnumerable<TEntityProjectionSettingParameters> GetPredefinedProjections<TEntityProjectionSettingParameters>(Type entityType,
            string savedConfigSuffix)
            where TEntityProjectionSettingParameters : EntityProjectionSettingParameters, new()
        {
            // As an iterator, this runs only when AddRange enumerates it. It yields nothing when
            // no controller is found for the type's full name, when the controller has no index
            // model type, or when no predefined instance is created for that model and suffix.
            var controllerHandlerInfo = ControllerTools.GetCachedControllerHandlerInfo(entityType.FullName);

            if (controllerHandlerInfo == null)
            {
                yield break;
            }

            var indexModelType = controllerHandlerInfo.ControllerType.UnderlyingSystemType.GetControllerIndexModelType();
            var helper = indexModelType != null ? BaseGridModel.PredifinedInstance(indexModelType, savedConfigSuffix) : null;

            if (helper == null)
            {
                yield break;
            }

            // EntityViewParameters asks the helper for its predefined views; any other parameter
            // type asks for its predefined filters.
            var projectionList = typeof(TEntityProjectionSettingParameters) == typeof(EntityViewParameters)
                ? helper.GetPredefinedViews()
                : helper.GetPredefinedFilters();

            foreach (var kp in projectionList)
            {
                // Each pair becomes a projection whose Id is the key and whose Code is the value.
                var defaultProj = new TEntityProjectionSettingParameters
                {
                    Id = kp.Key,
                    Code = kp.Value
                };

                yield return defaultProj;
            }
        }
        #endregion
    }
}
