using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.Data
{
    public interface IDataProcessing<TEntity, TId> : IDataProcessing { }

    /// <summary>
    /// Default list data of TEntity: the entities the filter and the additional filters select, in the view's sortings,
    /// one page (pageNum from 1) of the view's page size.
    /// </summary>
    public class DataProcessing<TEntity, TId> : IDataProcessing<TEntity, TId> where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
    {
        public virtual Type EntityType => typeof(TEntity);

        public virtual (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0, bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null)
        {
            var filters = (filterParams?.GetFilterParameters() ?? Enumerable.Empty<FilterParameter>()).Concat(additionalFilters ?? Enumerable.Empty<FilterParameter>()).ToList();
            var sortings = (viewParams?.GetSortingsInfo(typeof(TEntity)) ?? new List<SortParameterInfo>())
                .Select(s => new SortParameter(s.PropertyPathInfo) { Direction = s.Direction });
            var ids = IocContainer.Get<MiroLin.BL.Filtering.IFilterHqlDataLoader>().WithMaster(typeof(TEntity))
                .Column(new ColumnParameter(PropertyPathInfo.New<TEntity, TId>(e => e.Id)))
                .FilterBy(filters).SortBy(sortings).List().Cast<object>()
                .Select(r => (TId)(r is object[] row ? row[0] : r)).Distinct().ToList();
            var size = viewParams?.PageSize ?? 0;
            var pageIds = takeAll || size <= 0 || (viewParams?.PagingDisabled ?? false) ? ids : ids.Skip(Math.Max(pageNum - 1, 0) * size).Take(size).ToList();
            var byId = pageIds.Count == 0 ? new Dictionary<TId, TEntity>()
                : IocContainer.Get<IRepository<TEntity, TId>>().Queryable.Where(e => pageIds.Contains(e.Id)).ToList().ToDictionary(e => e.Id);
            return (pageIds.Where(byId.ContainsKey).Select(id => (object)byId[id]).ToList(), ids.Count);
        }

        (IReadOnlyList<object> result, int totalCount) IDataProcessing.GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters, bool takeAll, short groupingLevel, bool includeVerIfPossible, bool isForLookup, string autocompletePath) =>
            GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum, additionalFilters, colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup, autocompletePath);
    }
}
