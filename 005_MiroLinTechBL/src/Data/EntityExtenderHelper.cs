using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace MiroLin.Tech.BL.Data
{
    public static class EntityExtenderHelper
    {
        /// <summary>
        /// The rows a data processing made itself (not read again from the database), each wrapped as an entity with
        /// extenders of entityType, as the grids take them; a row's user-defined fields load through the wrapper when read.
        /// The view, the filters and the grouping level are those the rows were made for.
        /// </summary>
        public static IReadOnlyList<object> GetWithExtendersUsingOwnData(Type entityType, EntityViewParameters viewParams, IEnumerable entities,
            IReadOnlyCollection<FilterParameter> additionalFilters, short groupingLevel = 0)
        {
            var idType = entityType.GetInterfaces().First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntity<>)).GetGenericArguments()[0];
            var wrapperType = typeof(EntityWithExtenders<,>).MakeGenericType(entityType, idType);
            return entities.Cast<IEntity>().Select(e =>
            {
                var wrapper = (IEntityWithExtenders)Activator.CreateInstance(wrapperType);
                wrapper.Entity = e;
                return (object)wrapper;
            }).ToList();
        }
    }
}
