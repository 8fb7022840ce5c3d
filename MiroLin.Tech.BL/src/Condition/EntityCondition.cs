using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MiroLin.BL;
using MiroLin.BL.Filtering;
using MiroLin.BL.NhibTune;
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

        /// <summary>Whether the entity handed in (a record not stored yet, an edit's new values, a copy of the old state) meets the saved filter,
        /// judged on its values as the filter's query judges a stored record's. A filter on an expression, a column alias or function, an aggregate,
        /// another property's value, another root (an extender, a UDF), or a Fake or Changed one, is asked of the query: the stored records it selects.</summary>
        /// <param name="customTZId">Time zone the condition is meant in; the saved filter is run on the values as they are, which it does not shift.</param>
        public virtual bool IsTrueFor(object entityObj, string customTZId = null)
        {
            if (!(entityObj is IEntity entity)) return false;
            if (FilterParameters == null) return true;
            var type = entity.GetTypeUnproxied();
            var filters = FilterParameters.Filters.Any(f => f.IsValueAnotherProp || f.HasAggregates || !string.IsNullOrEmpty(f.FieldExpressionName) || !string.IsNullOrEmpty(f.FilterColumnAliasForValue)
                || f.ColumnFunction != MiroLin.BL.DB.ColumnFunction.None || f.Operator == FilterOperator.Fake || f.Operator == FilterOperator.Changed)
                ? null : GetFiltersCopyWithReplacedInterface(type).Select(f => f.ToFilterParameter()).ToList();
            if (filters != null && filters.All(f => f.EnityType.IsAssignableFrom(type)))
                return IsTrueFor(entity, filters, new Dictionary<string, object>());
            // The entity's repository with saved filters, as the container registers it (its IRepository need not be one).
            var repo = (IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(type, type.GetIdType()));
            return repo.GetByFilter(FilterParameters).Cast<IEntity>().Any(e => Equals(e.Id, entity.Id));
        }

        /// <summary>Whether the entity meets the filters as a row of the query (FilterHqlDataLoader) does: a set on a path is joined, taken at one
        /// of its items (at null when empty), the same item for every filter through it; the filters not in an OR group are all met, and one of each group.</summary>
        private static bool IsTrueFor(object entity, IList<FilterParameter> filters, IDictionary<string, object> row)
        {
            var met = new List<(FilterParameter f, bool met)>();
            foreach (var f in filters)
            {
                var steps = f.PropertyPath.Split(PropertyPathInfo.PROP_SEPARATOR_SPLIT);
                object val = entity;
                for (var i = 0; i < steps.Length && val != null; i++)
                {
                    // A step into a subclass the object is not of gives null (a left join).
                    if (!new PropertyPathInfo(val.GetType().NHibUnProxyType(), steps[i], f.AdditionalValue).TryGetPropertyValueForEntityObject(val, out val)) val = null;
                    var setPath = string.Join(".", steps, 0, i + 1);
                    if (i < steps.Length - 1 && val is IEnumerable set && !row.TryGetValue(setPath, out val))
                        return set.Cast<object>().DefaultIfEmpty().Any(e => IsTrueFor(entity, filters, new Dictionary<string, object>(row) { [setPath] = e }));
                }
                met.Add((f, Meets(f, val)));
            }
            return met.Where(m => !m.f.IsInOrGroup).All(m => m.met) && met.Where(m => m.f.IsInOrGroup).GroupBy(m => m.f.OrGroupNumber).All(g => g.Any(m => m.met));
        }

        /// <summary>Whether the value meets the filter as the query's condition (HqlConditionItem) does, its value read as the query's parameter.</summary>
        private static bool Meets(FilterParameter f, object val)
        {
            val = val is IEntity entity && !f.IsWithoutArguments() ? entity.Id : val;
            f.PropertyType = Nullable.GetUnderlyingType(f.PropertyType) ?? f.PropertyType;
            // Contains on an integer, or on a text id with a list of values, selects those values (FilterHqlDataLoader.ParseFilterParameter).
            if (f.Operator == FilterOperator.Contains && !f.IsNot && (MappingConventionChecks.IsIntegral(f.PropertyType) || f.PropertyPath == "Id" && f.GetParamList().Count > 1))
                f.Operator = FilterOperator.In;
            var param = f.Operator == FilterOperator.In || f.IsWithoutArguments() ? null : f.GetParamValue();
            var text = Convert.ToString(val, CultureInfo.InvariantCulture);
            int? Compare(object p) => val == null || p == null ? null
                : Comparer.Default.Compare(val, p.GetType() == val.GetType() ? p : Convert.ChangeType(p, val.GetType(), CultureInfo.InvariantCulture));
            bool? res;
            switch (f.Operator)
            {
                case FilterOperator.Null: res = val == null; break;
                case FilterOperator.NotNull: res = val != null; break;
                case FilterOperator.Exists: res = val is IEnumerable set && set.Cast<object>().Any(); break;
                case FilterOperator.In: res = val == null ? null : f.GetParamList().Cast<object>().Any(p => Compare(p) == 0); break;
                case FilterOperator.Contains:
                case FilterOperator.DoesNotContain: res = val == null || param == null ? null : text.Contains(Convert.ToString(param, CultureInfo.InvariantCulture)) == (f.Operator == FilterOperator.Contains); break;
                case FilterOperator.Like: res = val == null || param == null ? null
                    : Regex.IsMatch(text, "^" + Regex.Escape((string)param).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.Singleline); break;
                default:
                    var c = Compare(param);
                    res = c == null ? null : f.Operator switch { FilterOperator.Equal => c == 0, FilterOperator.LessThan => c < 0,
                        FilterOperator.LessThanOrEqual => c <= 0, FilterOperator.GreaterThan => c > 0, _ => c >= 0 };
                    break;
            }
            if (res != null) return res.Value != f.IsNot;
            // A comparison with null is unknown (not met, negated or not), but the query adds "or is null" to a negated one, and to Equal and
            // Contains when negated with a value or asked for none (GetResultHql).
            return val == null && (f.Operator == FilterOperator.Equal || f.Operator == FilterOperator.Contains
                ? f.IsNot == !string.IsNullOrEmpty(Convert.ToString(param, CultureInfo.InvariantCulture)) : f.IsNot);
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
