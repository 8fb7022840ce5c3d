/*
 * Converts an entity's stored filter parameters to ConfigurationFilterItem lists and back. The
 * constructor indexes the container's filters under running keys. GetFilterItems flattens them
 * into one item per parameter. SetFilterItems and SaveParameters both pass incoming items through
 * ProcessParameters, which sorts each condition into matched, new or removed. SetFilterItems
 * rewrites TaskParameters and the container in memory, while SaveParameters applies the same
 * outcome to a separately passed filter set and gives each new parameter to the repository. New
 * parameters get their PropertyType from GetPropertyType, which walks the '#'-separated property
 * path through the entity's reflected types.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Exceptions;
using MiroLin.BL.UDF;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using MiroLin.Web.Models;

#nullable enable

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    /// <summary>
    /// Filter-specific parameter helper. TaskParameters holds the current EntityFilterParameter
    /// objects, and FilterItemsStore, once set, takes precedence over them when items are read
    /// back.
    /// </summary>
    public class FilterParametersHelper : BaseParametersHelper<EntityFilterParameter, EntityFilterParameters>
    {
        /// <summary>
        /// Built once in the constructor from the entity type; GetPropertyType later reads its
        /// EntityType as the root for resolving property paths.
        /// </summary>
        public override BaseEntityTreeSettings TreeSettings { get; }

        public FilterParametersHelper(Type entityType,
            EntityFilterParameters filterParameters,
            EntityConditionAdvancedType advancedType = EntityConditionAdvancedType.None)
            : base(filterParameters)
        {
            if (filterParameters == null)
                throw new ArgumentNullException(nameof(filterParameters));

            // Keys come from a counter starting at 1, so three filters get the keys "1", "2" and
            // "3"; they only need to be unique, and SetFilterItems renumbers them the same way.
            var key = 1;
            TreeSettings = new FilterEntityTreeSettings(entityType);
            // When the container has no Filters collection, the null-conditional operator makes
            // this assign null.
            TaskParameters = filterParameters.Filters?.ToDictionary(__ => key++.ToStringInvariant());
        }

        /// <summary>
        /// Null until SetFilterItems receives a non-null list; from then on GetFilterItems returns
        /// this exact list instead of rebuilding it.
        /// </summary>
        protected List<ConfigurationFilterItem>? FilterItemsStore { get; private set; }

        public void SetFilterItems(List<ConfigurationFilterItem>? items)
        {
            // A null list leaves the store, TaskParameters and the container untouched, whereas
            // SaveParameters treats null as removing everything.
            if (items == null)
                return;
            
            FilterItemsStore = items;
            
            // Despite the variable names, the first out list holds the matched parameters and the
            // second the new ones; both end up in TaskParameters and the container.
            ProcessParameters(FilterItemsStore, out var added, out var filterParameters, out var delItems);
            // ProcessParameters adds a matched parameter once for every filter item that matches
            // it, so Distinct drops the repeats before keys are assigned; parameters marked for
            // deletion are simply not kept.
            var keptParameters = added.Concat(filterParameters).Distinct().ToList();

            var key = 1;
            TaskParameters = keptParameters.ToDictionary(_ => key++.ToStringInvariant());
            // Replaces the container's whole filter set with the matched and new filters.
            Container.Filters = new HashSet<EntityFilterParameter>(keptParameters);
        }

        [SuppressMessage("ReSharper", "FunctionNeverReturnsNull")]
        public List<ConfigurationFilterItem> GetFilterItems()
        {
            // The stored items are returned as given, without being checked against
            // TaskParameters.
            if (FilterItemsStore != null)
                return FilterItemsStore;

            var result = new List<ConfigurationFilterItem>();
            // Parameters flagged InFilteringRow or IsForXEyeMode are left out. Each remaining
            // parameter becomes its own item holding exactly one FilterItem, so conditions that
            // came in grouped under one item come back as one item each.
            foreach (var filterParameter in TaskParameters.Values.Where(it => !it.InFilteringRow && !it.IsForXEyeMode))
            {
                var item = new ConfigurationFilterItem
                {
                    PropertyPath = filterParameter.GetPropertyPathInfo(),
                    IsInOrGroup = filterParameter.IsInOrGroup,
                    OrGroupNumber = filterParameter.OrGroupNumber,
                    IsRequired = filterParameter.IsRequired,
                    IsSetInMenu = filterParameter.IsSetInMenu
                };
                item.FilterList.Add(new FilterItem
                {
                    Operator = filterParameter.Operator,
                    IsNot = filterParameter.IsNot,
                    FilterValue = filterParameter.FilterPropertyValue,
                    IsValueAnotherProp = filterParameter.IsValueAnotherProp,
                    HasAggregates = filterParameter.HasAggregates,
                    Aggregates = filterParameter.Aggregates,
                    Order = filterParameter.Order
                });
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Applies the outcome to existing in three passes: removals by Id, then a PropertyPath
        /// copy onto each existing parameter whose Id equals a matched task parameter, then
        /// additions, each also passed to the repository's Update. Ids not found in existing are
        /// skipped. A null list removes every parameter held in TaskParameters. The method returns
        /// true or throws; it never returns false.
        /// </summary>
        public bool SaveParameters(List<ConfigurationFilterItem>? parameters, EntityFilterParameters existing, out string? errorMessage)
        {
            if (existing == null)
                throw new ArgumentNullException(nameof(existing));

            errorMessage = "";
            try
            {
                ProcessParameters(parameters, out var updFltrs, out var addedFltrs, out var delIds);

                var repository = IocContainer.Get<IRepository<EntityFilterParameter, long>>();
                foreach (var id in delIds)
                {
                    var param = existing.Filters.FirstOrDefault(t => t.Id == id);
                    if (param != null)
                        existing.Filters.Remove(param);
                }

                foreach (var flt in updFltrs)
                {
                    var param = existing.Filters.FirstOrDefault(t => t.Id == flt.Id);
                    if (param != null)
                        param.PropertyPath = flt.PropertyPath;
                }

                foreach (var flt in addedFltrs)
                {
                    existing.Filters.Add(flt);
                    repository.Update(flt);
                }

                return true;
            }
            catch (Exception ex)
            {
                // errorMessage is written before the rethrow, and because it is an out parameter,
                // a caller that catches the exception still finds the display message in its
                // variable.
                errorMessage = ex.GetMessageToDisplay(true);
                throw;
            }
        }        

        /// <summary>
        /// Each FilterItem inside each ConfigurationFilterItem is looked up in TaskParameters. A
        /// hit goes to updatedList through UpdateParameter, and a miss becomes a new parameter in
        /// addedList. Items with an empty FilterList contribute nothing, so their earlier
        /// conditions end up deleted.
        /// </summary>
        protected void ProcessParameters(List<ConfigurationFilterItem>? parameters, out List<EntityFilterParameter> updatedList, out List<EntityFilterParameter> addedList, out List<long> deletedList)
        {
            updatedList = new List<EntityFilterParameter>();
            addedList = new List<EntityFilterParameter>();

            if (parameters != null)
            {
                foreach (var item in parameters)
                {
                    if (item.FilterList.Count > 0)
                    {
                        foreach (var filterItem in item.FilterList)
                        {
                            // Operator, value, aggregates, OR group and order are all compared.
                            // Changing any of them therefore produces a new parameter plus the
                            // deletion of the old one, rather than an update.
                            var existedItemInSettings = TaskParameters.Values.FirstOrDefault(param => param.GetPropertyPathInfo() == item.PropertyPath
                                                                                                       && param.Operator == filterItem.Operator
                                                                                                       && param.IsNot == filterItem.IsNot
                                                                                                       && param.FilterPropertyValue == filterItem.FilterValue
                                                                                                       && param.IsValueAnotherProp == filterItem.IsValueAnotherProp
                                                                                                       && param.HasAggregates == filterItem.HasAggregates
                                                                                                       && param.Aggregates == filterItem.Aggregates
                                                                                                       && param.IsInOrGroup == item.IsInOrGroup
                                                                                                       && param.OrGroupNumber == item.OrGroupNumber
                                                                                                       && param.Order == filterItem.Order
                                                                                                       );
                            if (existedItemInSettings == null)
                            {
                                var taskParameter = GetNewParameter(item, filterItem);
                                addedList.Add(taskParameter);
                            }
                            else
                            {
                                UpdateParameter(item, existedItemInSettings, updatedList);
                            }
                        }
                    }
                }

                var updIds = updatedList.ConvertAll(x => x.Id);
                // Every task parameter that was not matched is marked for deletion. With Ids 5, 7
                // and 9 in TaskParameters and items matching 5 and 9, deletedList is [7]. A
                // non-null but empty list deletes them all, just as a null list does.
                deletedList = TaskParameters.Values.Where(par => updIds.IndexOf(par.Id) == -1).Select(s => s.Id).ToList();
                return;
            }
            // если ничего не передали закрываем → считаем, что надо все убивать
            deletedList = TaskParameters.Values.Select(x => x.Id).ToList();
        }
        
        /// <summary>Filter conditions come as filter items (SaveParameters, SetFilterItems), never as tree nodes.</summary>
        protected override EntityFilterParameter GetNewParameter(BaseTreeListNode viewItem, int order) =>
            throw new NotSupportedException("Filter conditions are built from filter items.");

        /// <summary>
        /// Combines the item-level fields (path, OR group, required flag, menu flag,
        /// calculated-column path) with the condition-level fields of filterItem. The parameter is
        /// owned by Container but is not added to it or to TaskParameters here.
        /// </summary>
        protected EntityFilterParameter GetNewParameter(ConfigurationFilterItem configFilterItem, FilterItem filterItem)
        {
            if (configFilterItem == null)
                throw new ArgumentNullException(nameof(configFilterItem));
            if (filterItem == null)
                throw new ArgumentNullException(nameof(filterItem));

            var newParam = new EntityFilterParameter
            {
                Owner = Container
            };
            newParam.PropertyPath = configFilterItem.PropertyPath;
            newParam.Operator = filterItem.Operator;
            newParam.IsNot = filterItem.IsNot;
            newParam.FilterPropertyValue = filterItem.FilterValue;
            newParam.IsValueAnotherProp = filterItem.IsValueAnotherProp;
            newParam.HasAggregates = filterItem.HasAggregates;
            newParam.Aggregates = filterItem.Aggregates;
            newParam.IsInOrGroup = configFilterItem.IsInOrGroup;
            newParam.OrGroupNumber = configFilterItem.OrGroupNumber;
            newParam.IsRequired = configFilterItem.IsRequired;
            newParam.IsSetInMenu = configFilterItem.IsSetInMenu;
            newParam.CalcColumnPropPath = configFilterItem.CalcColumnPropPath;
            
            newParam.Order = filterItem.Order;

            // The type is resolved from the path against the helper's entity type and may be null
            // when the walk finds no type.
            newParam.PropertyType = GetPropertyType(configFilterItem.PropertyPath, TreeSettings.EntityType);
            return newParam;
        }

        /// <summary>
        /// Expects '#'-separated segments. The first names the starting type, either as a Guid for
        /// ClassesByIdRegistry or as a name for Type.GetType. The second is the dot-separated
        /// property chain, and the third is read only for UDF prototype properties. With no '#' at
        /// all, the mas[1] access throws IndexOutOfRangeException.
        /// </summary>
        private string? GetPropertyType(string propertyPath, Type modelType)
        {
            string[] mas = propertyPath.Split('#');
            string[] splitPath = mas[1].Split('.');
            var typeMap = new List<Type>() { modelType };
            typeMap.AddRange(MappingConvention.GetExtendesTypes(modelType));
            var udfType = MappingConvention.GetUdfType(TreeSettings.EntityType);
            if (udfType != null)
                typeMap.Add(udfType);
            typeMap.AddRange(EntityTreeBuilder.GetEntityIndirectReferenceRoots(modelType).Select(x => x.Type));
            typeMap.AddRange(MappingConvention.GetOneToManyEntitiesTypes(modelType));
                        
            Type? realType = Guid.TryParse(mas[0], out _) ? ClassesByIdRegistry.GetTypeById(mas[0]) : Type.GetType(mas[0]);
            // The starting type is used only if it is the model type or one of the related types
            // gathered above; any other or unresolved type falls back to modelType.
            Type? realTypeFirstLevel = typeMap.Find(t => t == realType) ?? modelType;

            foreach (string part in splitPath)
            {
                // Interfaces are searched by name through GetPublicProperties, because
                // Type.GetProperty on an interface does not look into the interfaces it inherits.
                PropertyInfo? p = realTypeFirstLevel?.IsInterface == true ? Array.Find(realTypeFirstLevel.GetPublicProperties(), x => x.Name == part) : realTypeFirstLevel?.GetProperty(part);
                Type? propertyType;
                // A property that is missing on the current type is looked up on a joined
                // subclass, which then becomes the current type.
                if (p == null && MappingConvention.HasJoinedSubclasses(realTypeFirstLevel))
                {
                    realTypeFirstLevel = MappingConvention.GetJoinedSubclassTypeForProperty(realTypeFirstLevel, part);
                    propertyType = realTypeFirstLevel?.GetProperty(part)?.PropertyType;
                }
                else
                {
                    propertyType = p?.PropertyType;
                }

                (bool, Type) collectionAndItemsType = MappingConvention.IsCollectionAndItemsType(propertyType);
                // For a collection property the walk goes on with its item type, so in a chain
                // "A.B" where A is a collection, B is resolved on A's element type.
                if (collectionAndItemsType.Item1)
                {
                    realTypeFirstLevel = collectionAndItemsType.Item2;
                }
                else
                {
                    // An object-typed property on a UDF type with a generic base type is resolved
                    // through the UDF manager from the first generic argument and the third path
                    // segment; otherwise the property's own type becomes current.
                    bool isPrototypeProp = MappingConvention.IsUDF(realTypeFirstLevel) && propertyType == typeof(object);
                    Type[]? genericArguments = null;
                    if (isPrototypeProp)
                    {
                        genericArguments = realTypeFirstLevel?.BaseType?.GetGenericArguments();
                        isPrototypeProp = genericArguments?.Length > 0;
                    }

                    realTypeFirstLevel = (isPrototypeProp == true) ? ((IUDFManager)UDFManager.Instance).GetEntityTypeReferencedByUdf(genericArguments![0], mas[2]) : propertyType;
                }
            }

            // Returns the name of the type reached after the last segment, or null when the walk
            // ends without a type.
            return realTypeFirstLevel?.ToString();
        }

        /// <summary>
        /// Only PropertyPath is copied, because every other compared field already equals the
        /// item's values for a match to occur; IsRequired and IsSetInMenu are left as stored.
        /// </summary>
        protected virtual void UpdateParameter(ConfigurationFilterItem viewItem, EntityFilterParameter taskParameter, List<EntityFilterParameter> updatedList)
        {
            if (viewItem == null)
                throw new ArgumentNullException(nameof(viewItem));
            if (taskParameter == null)
                throw new ArgumentNullException(nameof(taskParameter));
            if (updatedList == null)
                throw new ArgumentNullException(nameof(updatedList));

            taskParameter.PropertyPath = viewItem.PropertyPath;
            updatedList.Add(taskParameter);
        }
    }
}
