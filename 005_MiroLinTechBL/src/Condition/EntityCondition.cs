using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Condition
{
    /// <summary>A named condition on the entities of one class: true for an entity its saved filter selects. A list entity: its code is a lookup's text, its id the value.</summary>
    [ClassId("E8B3C5D1-4A7F-4E29-9C60-1D2F8A3B7E54")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityCondition", typeof(SR))]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityCondition : EntityVersioned<int>, IListEntity
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string ClassId { get; set; }
        public virtual EntityFilterParameters FilterParameters { get; set; }
        public virtual bool IsAdvanced { get; set; }
        public virtual EntityConditionAdvancedType AdvancedType { get; set; }
        public virtual string Notes { get; set; }
        public virtual bool IsPredefined { get; set; }
        /// <summary>Offered among the grids' filters of its class.</summary>
        public virtual bool ShowInFilters { get; set; }
        public virtual bool DependsONRootEntity { get; set; }
        /// <summary>The schedule and time zone of a CurrentTimeInSchedule condition.</summary>
        public virtual DateAndTime.Schedule Schedule { get; set; }
        public virtual string TimeZoneId { get; set; }

        /// <param name="customTZId">Time zone the condition is meant in; the saved filter is run on stored values, which it does not shift.</param>
        public virtual bool IsTrueFor(object entityObj, string customTZId = null)
        {
            if (!(entityObj is IEntity entity)) return false;
            if (FilterParameters == null) return true;
            // The entity's repository with saved filters, as the container registers it (its IRepository need not be one).
            var type = entity.GetTypeUnproxied();
            var repo = (IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(type, type.GetIdType()));
            return repo.GetByFilter(FilterParameters).Cast<IEntity>().Any(e => Equals(e.Id, entity.Id));
        }

        /// <summary>Copies of the saved filter's conditions; a path written on an interface the entity type implements is re-rooted at the entity type.</summary>
        public virtual IEnumerable<EntityFilterParameter> GetFiltersCopyWithReplacedInterface(Type entityType)
        {
            PropertyPathInfo ReRoot(PropertyPathInfo ppi) => ppi.RootEntityType.IsInterface && ppi.RootEntityType.IsAssignableFrom(entityType)
                ? new PropertyPathInfo(entityType, ppi.PropertyPathFromRoot, ppi.AdditionalValue) : ppi;

            return (FilterParameters?.Filters ?? Enumerable.Empty<EntityFilterParameter>()).OrderBy(f => f.Order).Select(f => new EntityFilterParameter(ReRoot(f.GetPropertyPathInfo()))
            {
                Operator = f.Operator, IsNot = f.IsNot, IsInOrGroup = f.IsInOrGroup, OrGroupNumber = f.OrGroupNumber, IsValueAnotherProp = f.IsValueAnotherProp,
                FilterPropertyValue = f.IsValueAnotherProp ? (string)ReRoot(new PropertyPathInfo(f.FilterPropertyValue)) : f.FilterPropertyValue,
                FilterColumnAliasForValue = f.FilterColumnAliasForValue, FieldExpressionName = f.FieldExpressionName, ColumnFunction = f.ColumnFunction, Order = f.Order
            }).ToList();
        }
    }

    /// <summary>The saved conditions of an entity class.</summary>
    public static class EntityConditionMethods
    {
        /// <summary>The condition true for every entity: no saved filter, never stored (a policy's pair holds it as IsApplicAlwaysTrue/IsAvailAlwaysTrue).</summary>
        public static EntityCondition AlwaysTrueCondition { get; } = new EntityCondition();

        /// <summary>The conditions defined on the entity type (matched by its class id), by code.</summary>
        public static IList<EntityCondition> GetEntityConditionList(Type entityType)
        {
            var classId = ClassesByIdRegistry.GetIdByTypeAsGuid(entityType);
            return IocContainer.Get<IRepository<EntityCondition, int>>().Queryable.ToList()
                .Where(c => Guid.TryParse(c.ClassId, out var id) && id == classId).OrderBy(c => c.Code).ToList();
        }

        /// <summary>The conditions of the entity type for a policy or structure: the advanced ones only with withAdvanced, and
        /// without those comparing initial and modified values when withoutInitialVsModified (no property check needs them).</summary>
        public static IList<EntityCondition> GetEntityConditionList(this Type entityType, bool withAdvanced, bool withoutInitialVsModified) =>
            GetEntityConditionList(entityType).Where(c => c.IsAdvanced ? withAdvanced && !(withoutInitialVsModified && c.AdvancedType == EntityConditionAdvancedType.InitialVsModified) : true).ToList();
    }
}
