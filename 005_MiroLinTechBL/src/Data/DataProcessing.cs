using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.Data
{
    public interface IDataProcessing<TEntity, TId> : IDataProcessing { }

    /// <summary>Default list data of TEntity: the entities the filter selects, one page (pageNum from 1) of the view's page size.</summary>
    public class DataProcessing<TEntity, TId> : IDataProcessing<TEntity, TId> where TEntity : class, IEntity<TId> where TId : IEquatable<TId>
    {
        public virtual Type EntityType => typeof(TEntity);

        public virtual (IReadOnlyList<object> DataObjects, int TotalItemsCount) GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters = null, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters = null, bool takeAll = false, short groupingLevel = 0, bool includeVerIfPossible = false, bool isForLookup = false, string autocompletePath = null)
        {
            var all = IocContainer.Get<IRepositoryExtended<TEntity, TId>>().GetByFilter(filterParams).Cast<object>().ToList();
            var size = viewParams?.PageSize ?? 0;
            if (takeAll || size <= 0 || (viewParams?.PagingDisabled ?? false)) return (all, all.Count);
            return (all.Skip(Math.Max(pageNum - 1, 0) * size).Take(size).ToList(), all.Count);
        }

        (IReadOnlyList<object> result, int totalCount) IDataProcessing.GetEntitiesByParameters(Type entityType, EntityViewParameters viewParams, EntityFilterParameters filterParams, ICalcFieldsConfig calcFieldsConfig, int pageNum, IReadOnlyCollection<FilterParameter> additionalFilters, IReadOnlyCollection<AggregateFilterParameters> colsAggregateFilters, bool takeAll, short groupingLevel, bool includeVerIfPossible, bool isForLookup, string autocompletePath) =>
            GetEntitiesByParameters(entityType, viewParams, filterParams, calcFieldsConfig, pageNum, additionalFilters, colsAggregateFilters, takeAll, groupingLevel, includeVerIfPossible, isForLookup, autocompletePath);
    }
}
