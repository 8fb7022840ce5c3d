/*
 * Extender entities that hang off a master entity, with their NHibernate mapping, validators and
 * type and alias helpers. An extender takes its primary key from Master through a foreign
 * generator, exposes the master's code and can be cast back to the master. The validators require
 * a master and reject inserting an extender under an inactive activable master. The static helpers
 * detect extender types and derive column aliases and column types from property paths and
 * aggregate functions.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.DB;
using MiroLin.BL.Direction;
using MiroLin.BL.Filtering;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using AutoMapper;
using Newtonsoft.Json;
using MiroLin.BL.Localization;

namespace MiroLin.BL
{
    public class EntityExtender<TTypeToExtend, TId> : EntityVersioned<TId>, IEntityExtender<TTypeToExtend>
        where TTypeToExtend : class, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        /// <summary>
        /// Cache for MasterCode. It stays null, and is recomputed on each read, while Master has no
        /// code.
        /// </summary>
        private string _mCode;

        [IgnoreMap]  // AutoMapper should ignore it because otherwise an extender will be used as a set.add-t, but the key is the same (Id is not mapped)
        public virtual string MasterCode
        {
            get { return _mCode ?? (_mCode = (Master as IEntityWithCode)?.Code); }
            // The master's code wins over the assigned value; value is kept only when Master is
            // null or has no code.
            set { _mCode = (Master as IEntityWithCode)?.Code ?? value; }
        }

        [Display(Name = "Master", ResourceType = typeof(SR))]
        [PropertyHint("EntityExtender_Master_Hint", typeof(SR))]
        [JsonIgnore]
        public virtual TTypeToExtend Master { get; set; }
        [JsonIgnore]
        IEntity IEntityExtender.Master { get { return Master; } set { Master = (TTypeToExtend)value; } }
        /// <summary>
        /// Yields null for a null extender, otherwise its Master.
        /// </summary>
        public static explicit operator TTypeToExtend(EntityExtender<TTypeToExtend, TId> entityWithExtender)
        {
            return entityWithExtender == null ? null : entityWithExtender.Master;
        }
    }

    public class EntityExtenderNhibMap<TType, TTypeToExtend, TId> : ClassMapping<TType>
        where TType : EntityExtender<TTypeToExtend, TId>
        where TTypeToExtend : class, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        public EntityExtenderNhibMap()
        {
            // The foreign generator copies the id from Master, so extender and master share one
            // primary key.
            Id(p => p.Id, map => map.Generator(Generators.Foreign<TType>(pp => pp.Master)));
            // MasterCode is derived from Master and has no column.
            this.NotMapped(pp => pp.MasterCode);
        }
    }

    public class EntityExtenderValidator<T, TTypeToExtend, TId> : ValidationDefEx<T>
        where T : EntityExtender<TTypeToExtend, TId>
        where TTypeToExtend : class, IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        public EntityExtenderValidator()
        {
            Define(x => x.Master).NotNullable();
            ValidateInstance.DefineEditabilityForExtenders();
        }
    }

    public class DeactivationEntityExtenderValidator : ValidationDefEx<IEntityExtender>
    {
        public DeactivationEntityExtenderValidator()
        {
            ValidateInstance.By((entity, context) =>
            {
                var result = true;

                // Fails only when all three hold: the master is activable, the Insert validation
                // scope is active and the master is inactive. Outside the Insert scope this rule
                // always passes.
                if (entity.Master is IEntityActivableModel x)
                    if (IocContainer.Get<IOprnContext>().IsContextActive<ValidationScope>(ValidationScope.Insert))
                    {
                        if (x.Active == false)
                        {
                            result = false;
                            context.AddInvalid(SR.InvalidAddExtender2DeactivatedMaster);
                        }
                    }
                return result;
            });
        }
    }

    public static class EntityExtenderHelperEx
    {
        public static string MASTER_PROPERTY_NAME => "Master";

        public static bool IsExtenderMasterPropertyName(this string propertyName)
        {
            // Ordinal, case-sensitive match against "Master".
            return string.CompareOrdinal(propertyName, MASTER_PROPERTY_NAME) == 0;
        }

        public static bool IsEntityExtender(this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));

            var extType = typeof(IEntityExtender);
            // GetInterfaces also lists inherited interfaces, so a type implementing
            // IEntityExtender at any level matches; a null type throws.
            return type == extType
                || Array.Find(type.GetInterfaces(), i => i == extType) != null;
        }

        public static bool TryGetEntityToExtendType(this Type type, out Type entityToExtendType)
        {
            entityToExtendType = null;
            var t = type.GetImplementedGenericInterface(typeof(IEntityExtender<>));
            if (t == null)
            {
                return false;
            }
            // IEntityExtender<> has exactly one type argument, so Single returns the extended
            // entity type.
            entityToExtendType = t.GetGenericArguments().Single();
            return true;
        }

        public static string GenerateColumnAlias(PropertyPathInfo calcPpi, AggregateFunction aggregate, bool isFixed = false, FieldExpression columnExpression = null, PropertyPathInfo ppiForCalculation = null)
        {
            // Returns the property path unchanged when ppiForCalculation compares equal to the
            // root entity's full property path followed by "#Id". calcPpi is not needed in that
            // case, which is why its null check comes later.
            if (ppiForCalculation is not null && ppiForCalculation == (ppiForCalculation.RootEntityType.GetFullPropertyPath(true) + "#Id"))
            {
                return ppiForCalculation.PropertyPathFromRoot;
            }

            if (calcPpi is null)
            {
                throw new ArgumentNullException(nameof(calcPpi));
            }

            // Joining with a null second part leaves a trailing dot, which TrimEnd removes:
            // "Customer.Name" joined with null gives "Customer.Name.", then "Customer.Name".
            var path = string.Join(".", calcPpi.PropertyPathFromRoot, ppiForCalculation?.PropertyPathFromRoot).TrimEnd('.');
            var additionalValForFieldName = string.IsNullOrWhiteSpace(calcPpi.AdditionalValueForFieldName) ? string.Empty : "." + calcPpi.AdditionalValueForFieldName;

            // Dots become underscores: root type "Shop.Order" with path "Customer.Name" gives
            // "Shop_Order_Customer_Name" before any suffixes.
            return GenerateColumnAliasBase(($"{calcPpi.RootEntityType.FullName}.{path}{additionalValForFieldName}").Replace('.', '_'), aggregate, isFixed, columnExpression);
        }

        public static string GenerateColumnAliasBase(string propertyPathAsFieldName, AggregateFunction aggregate, bool isFixed = false, FieldExpression a = null)
        {
            // Suffixes come in this order: "_" plus the aggregate text, then "_Fixed".
            // AggregateFunction.None adds nothing.
            string propertyAgregatePrefix = aggregate != AggregateFunction.None ? "_" + aggregate.ToStringEnum() : string.Empty;
            string prefix_fixed = isFixed ? "_Fixed" : string.Empty;

            return propertyPathAsFieldName + propertyAgregatePrefix + prefix_fixed;
        }

        //naive, simple impl. 
        private static readonly string[] _longShouldBeStringPropNames = new[] { "Id", "ResNum", "Thumb" };
        public static Type GetColumnType(PropertyPathInfo propertyPathInfo, AggregateFunction aggregateFunc, FieldExpression columnExpression)
        {
            if (propertyPathInfo is null)
            {
                throw new ArgumentNullException(nameof(propertyPathInfo));
            }

            // Checks run in order and the first match wins: aggregate return type, enum entity
            // type, enum marked DirectionEnumAttribute, listed long property names, function
            // column return type, then the plain property type. For example, a long property named
            // Id with no aggregate return type is typed string.
            if (FilterAggregateReturnType.TryGetAggregateReturnType(aggregateFunc, out var returnType))
            {
                return returnType;
            }

            var propType = propertyPathInfo.PropertyType;

            if (propertyPathInfo.PropertyEntityType.IsEnumExt())
            {
                return typeof(string);
            }

            if (propType.IsEnumExt() && propType.IsDefined(typeof(DirectionEnumAttribute)))
            {
                return typeof(string);
            }

            // long-influenced type for concrete prop, which should be converted to string; solid (=naive) list
            if (propType == typeof(long) && _longShouldBeStringPropNames.Contains(propertyPathInfo.PropertyName))
            {
                return typeof(string);
            }

            // in other cases alias may be auto-generated acc. to function returning type
            if (columnExpression?.IsColumnWithFuction() == true)
            {
                return columnExpression.ReturnType;
            }

            return propType;
        }
    }
}
