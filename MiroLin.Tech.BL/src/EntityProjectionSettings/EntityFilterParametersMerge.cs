using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public static class EntityFilterParametersMerge
    {
        /// <summary>
        /// A copy of the filter with the other filter's conditions merged in: a condition of the other
        /// filter replaces the one on the same property path, the rest are added. The filter itself
        /// (maybe a stored one) is not changed.
        /// </summary>
        public static EntityFilterParameters MergeFilters(this EntityFilterParameters filter, EntityFilterParameters other)
        {
            var merged = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<EntityFilterParameters, EntityFilterParameters>(filter);
            if (other == null)
                return merged;
            var otherPaths = other.Filters.Select(f => f.PropertyPath).ToList();
            merged.Filters = new System.Collections.Generic.HashSet<EntityFilterParameter>(
                merged.Filters.Where(f => !otherPaths.Contains(f.PropertyPath)).Concat(other.Filters));
            return merged;
        }
    }
}
