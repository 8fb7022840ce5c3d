/*
 * Code-defined filters. A subclass gives its entity path suffix, its index models and a disabled
 * flag to the constructor, takes its id from its FilterApplicability attribute, and overrides
 * FillFilter. GetFilter makes new filter parameters stamped with that id and the entity's names,
 * then lets FillFilter add the conditions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Id of a predefined filter, unique among the filters of its entity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class FilterApplicabilityAttribute : Attribute
    {
        /// <summary>
        /// The filter parses this as a long. "12" gives id 12, and a value that is not a number
        /// gives 0.
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>A filter of TEntity defined in code: FillFilter adds its conditions.</summary>
    public abstract class BasePredefinedFilter<TEntity, TFilterParameters> : IBasePredefinedFilter
        where TFilterParameters : BaseEntityFilterParameters, new()
    {
        protected BasePredefinedFilter(string entityPathSuffix, IEnumerable<string> applicableIndexModels = null, bool isDisabled = false)
        {
            EntityPathSuffix = entityPathSuffix;
            // The models are copied into a set, so duplicates collapse, and null gives an empty
            // set.
            ApplicableIndexModels = new HashSet<string>(applicableIndexModels ?? new string[0]);
            IsDisabled = isDisabled;
        }

        public string EntityPathSuffix { get; }
        public ISet<string> ApplicableIndexModels { get; }
        public bool IsDisabled { get; }

        /// <summary>The class's FilterApplicability id, 0 without one.</summary>
        public long Id => long.TryParse(GetType().GetCustomAttribute<FilterApplicabilityAttribute>()?.Id, out var id) ? id : 0;

        /// <summary>
        /// The default adds no conditions, so a filter that does not override this carries only its
        /// identifying fields.
        /// </summary>
        protected virtual void FillFilter(TFilterParameters parametersFilter)
        {
        }

        public virtual BaseEntityFilterParameters GetFilter()
        {
            var filter = new TFilterParameters { Id = Id, Code = typeof(TEntity).Name, EntityPath = typeof(TEntity).FullName, EntityPathSuffix = EntityPathSuffix, EntityName = typeof(TEntity).Name };
            // FillFilter runs after the identifying fields are set, so it can read them or
            // overwrite them.
            FillFilter(filter);
            return filter;
        }
    }
}
