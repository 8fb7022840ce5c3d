using System;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Builds a filter on TEntity condition by condition; used where an EntityFilterParameters is expected.</summary>
    public class EntityFilterParametersBuilder<TEntity, TId> : System.Collections.IEnumerable
    {
        private readonly EntityFilterParameters _filter = new EntityFilterParameters { EntityPath = typeof(TEntity).FullName };

        /// <summary>isRequired: the user cannot remove the condition.</summary>
        public EntityFilterParametersBuilder<TEntity, TId> Add(Expression<Func<TEntity, object>> property, FilterOperator filterOperator, string value, bool isRequired = false)
        {
            _filter.Filters.Add(new EntityFilterParameter(PropertyPathInfo.New(property))
                { Owner = _filter, Operator = filterOperator, FilterPropertyValue = value, IsRequired = isRequired });
            return this;
        }

        /// <summary>The conditions added, so the builder also takes a collection initializer.</summary>
        public System.Collections.IEnumerator GetEnumerator() => _filter.Filters.GetEnumerator();

        public static implicit operator EntityFilterParameters(EntityFilterParametersBuilder<TEntity, TId> builder) => builder._filter;
    }
}
