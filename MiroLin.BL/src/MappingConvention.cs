/*
 * Builds the naming and mapping conventions used when NHibernate mappings are made: table,
 * primary-key, foreign-key and column names, module table prefixes, not-mapped members, audit
 * settings, and structural questions about entity metadata. Mapping code calls the extension
 * methods on NHibernate customizers, such as TableName, FkName, NotMapped and BasePropName. These
 * only write into the static dictionaries and lists below. Query methods such as
 * TableNameByEntity, PKNameForEntity, IsMemberNotMapped and IsEntityAudited later read those same
 * collections, so registrations must be made before names are asked for. Relation and subclass
 * questions are answered from EntityMetaDataManager metadata, through functions wrapped by
 * CacheHelper.MemoizeGlobal. Audit setup runs in two steps: AuditIfNeeded collects types audited
 * by convention, then RegisterAudits registers the revision listener and configures Envers for
 * each collected type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate;
using NHibernate.Envers.Configuration.Fluent;
using NHibernate.Mapping.ByCode;
using MiroLin.BL.DB;
using MiroLin.BL.Envers;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Security;
using MiroLin.BL.UDF;
using MiroLin.Tools;
using Impl = NHibernate.Mapping.ByCode.Impl;

// ReSharper disable RedundantStringFormatCall

namespace MiroLin.BL
{
    /// <summary>
    /// Конвенции SQL маппинга
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class MappingConvention
    {
        #region Константы

        /// <summary>
        /// Имя PK/ID свойства по умолчанию
        /// </summary>
        public const string ID_DEFAULT_PROPNAME = "Id";

        /// <summary>
        /// Имя NaturalId Свойства по умолчанию
        /// </summary>
        public const string NATURALID_DEFAULT_PROPNAME = "Code";

        /// <summary>
        /// Имя свойства опты по умолчанию
        /// </summary>
        public const string VERSION_DEFAULT_PROPNAME = "Ver";

        /// <summary>
        /// Окончание имен свойств рейтинга
        /// </summary>
        public const string RATE_PROPNAME_SUFFIX = "Rate";

        /// <summary>
        /// Суффикс имени колонки содержащей PK/ID
        /// </summary>
        public const string PK_COL_SUFFIX = "_ID";

        /// <summary>
        /// Суффикс таблиц сохранивших экземпялры сущностей
        /// </summary>
        public const string STORE_COL_SUFFIX = "_Store";

        /// <summary>
        /// Префикс имен Foreign Keys
        /// </summary>
        public const string FK_PREFIX = "F_";

        /// <summary>
        /// Префикс индексов
        /// </summary>
        public const string INDEX_PREFIX = "I_";

        /// <summary>
        /// Префикс FK индексов (Refernces Index)
        /// </summary>
        public const string FKINDEX_PREFIX = "R_";

        /// <summary>
        /// Префикс общих таблиц для нескольких модулей
        /// </summary>
        public const string GENERAL_TABLE_PREFIX = "X_";

        /// <summary>
        /// Суффикс аудиторских таблиц
        /// </summary>
        public const string AUDIT_SUFFIX = "_A";

        /// <summary>
        /// Суффикс таблиц пользовательских полей
        /// </summary>
        public const string UDF_SUFFIX = "_U";

        /// <summary>
        /// Приставка значения определяющей владельца карточки.
        /// </summary>
        public const string OWNER_PREFSUFF = "OWNER";

        /// <summary>
        /// Постфикс свойства ссылающегося на хозяина-владельца.
        /// </summary>
        public const string OWNER_POSTFIX = "OWN";

        /// <summary>
        /// Постфикс свойства ссылающегося на хозяина-владельца.
        /// </summary>
        public const string PARENT_PREFSUFF = "PARENT";

        /// <summary>
        /// Суффикс имен ассоциативной таблицы при сохранении ссылок на мастер записи
        /// </summary>
        public const string LINK_2_ = "_2_";

        public const string MASTER_POSTFIX = "MSTR";

        #endregion

        #region Техн. PRIVATE поля

        /// <summary>
        /// Members registered through NotConventionalConfig; the Contains check there keeps each
        /// member in the list at most once.
        /// </summary>
        internal static readonly List<MemberInfo> _notConventionConfig = new List<MemberInfo>();
        /// <summary>
        /// Members named Code that were registered through CodeNotNaturalId; members with any other
        /// name are never added.
        /// </summary>
        internal static readonly List<MemberInfo> _codeNotNaturalId = new List<MemberInfo>();

        // коллекция хранит маппинг свой-ва на не маппингующейся. Формат стринги: {имя класса}.{имя проп}
        internal static readonly HashSet<string> _notMapped = new HashSet<string>();

        // коллекция хранит классы, которые не маппятся на БД
        internal static readonly List<Type> _notMappedClasses = new List<Type>();
        /// <summary>
        /// Base column names per member, filled by BasePropName and read by ColumnPrefix when
        /// column names are built with underscores.
        /// </summary>
        internal static readonly Dictionary<MemberInfo, string> _baseNamesForProp = new Dictionary<MemberInfo, string>();
        /// <summary>
        /// Namespace to module prefix, stored without the trailing underscore;
        /// GetTablePrefixByNameSpace appends "_" when it returns a prefix. A later registration for
        /// the same namespace overwrites the earlier one.
        /// </summary>
        internal static readonly Dictionary<string, string> _tablePrefixByNameSpace = new Dictionary<string, string>();
        /// <summary>
        /// Per-type audit flag; IsEntityAudited checks it before any namespace setting, so a type
        /// entry overrides its module's choice.
        /// </summary>
        internal static readonly Dictionary<Type, bool> _typesToAudit = new Dictionary<Type, bool>();
        /// <summary>
        /// Types configured directly through ModuleRegisterToAuditEntity&lt;T&gt;; AuditIfNeeded
        /// skips them so Envers is not configured for them a second time.
        /// </summary>
        internal static readonly List<Type> _typesToAuditExplicitlyDefined = new List<Type>();
        /// <summary>
        /// Type to property names left out of audit; AddPropertyToDictImpl keeps each name at most
        /// once per type.
        /// </summary>
        internal static readonly Dictionary<Type, List<string>> _typesPropertiesToExcludeFromAudit = new Dictionary<Type, List<string>>();
        /// <summary>
        /// Type to property names excluded from the SBy check path, filled by
        /// ExcludePropertyFromSByCheckPath.
        /// </summary>
        internal static readonly Dictionary<Type, List<string>> _typesPropertiesToExcludeFromSBy = new Dictionary<Type, List<string>>();
        /// <summary>
        /// Type to property names excluded from dirty-state checking, filled by
        /// ExcludePropertyFromDirtyCheck and by RegisterDirtyStateCheck from
        /// SkipDirtyStateCheckAttribute.
        /// </summary>
        internal static readonly Dictionary<Type, List<string>> _typesPropertiesToExcludeFromDirtyCheck = new Dictionary<Type, List<string>>();
        /// <summary>
        /// Namespace to audit flag; IsEntityAudited tries an exact namespace match first, then the
        /// first key the type's namespace starts with.
        /// </summary>
        internal static readonly Dictionary<string, bool> _moduleToAudit = new Dictionary<string, bool>();
        /// <summary>
        /// Explicit table names per type. Dictionary.Add throws on a second registration for the
        /// same type. Its keys are also the type list that RegisterDirtyStateCheck walks.
        /// </summary>
        internal static readonly Dictionary<Type, string> _tableNames = new Dictionary<Type, string>();
        /// <summary>
        /// Table names registered per member; TableNameForPropByEntity scans these by the member's
        /// property type.
        /// </summary>
        internal static readonly Dictionary<MemberInfo, string> _tableNamesForProp = new Dictionary<MemberInfo, string>();
        /// <summary>
        /// FK base names registered per member through FkName; FkBaseNameForProperty reads them and
        /// falls back to the caller's default.
        /// </summary>
        internal static readonly Dictionary<MemberInfo, string> _fkNamesForProp = new Dictionary<MemberInfo, string>();
        /// <summary>
        /// Table names keyed by the property's type, not by the member, so every property of that
        /// type shares one name. The first registration wins.
        /// </summary>
        internal static readonly Dictionary<Type, string> _tableNamesForPreudoCmpOneToOneProp = new Dictionary<Type, string>();
        /// <summary>
        /// Primary-key column names set explicitly per type; PKNameForEntity returns these before
        /// it derives a name from the table.
        /// </summary>
        internal static readonly Dictionary<Type, string> _tablePKColName = new Dictionary<Type, string>();

        /// <summary>
        /// Open generic definitions; code compares them with GetGenericTypeDefinition results, or
        /// passes them to generic-subclass helpers, rather than to IsAssignableFrom.
        /// </summary>
        internal static readonly Type _baseEntityType = typeof(Entity<>);
        internal static readonly Type _baseEntitySByActualType = typeof(SByActual<,>);
        internal static readonly Type _baseOneToOneEntityExtenderType = typeof(EntityExtender<,>);
        static readonly Type _baseComponentType = typeof(Cmp);
        static readonly Type _indirectRefType = typeof(IEntityIndirectReference);
        static readonly Type _specificIndirectRefType = typeof(ISpecificEntityIndirectReference);

        /// <summary>
        /// Entity type to the extender types attached to it; _getExtendesTypes reads it for the
        /// type and for its direct base type.
        /// </summary>
        internal static readonly Dictionary<Type, List<Type>> _entityExtendersTypes = new Dictionary<Type, List<Type>>();
        /// <summary>
        /// Entity type to a map from property name to pseudo-component type, read by
        /// GetPseudoCmpTypesByPropName and GetPseudoCmpTypes.
        /// </summary>
        internal static readonly Dictionary<Type, Dictionary<string, Type>> _cmpPseudoTypesByEntity = new Dictionary<Type, Dictionary<string, Type>>();

        #endregion

        #region Cached funcs

        /// <summary>
        /// Shared (false, null) answer returned for null or non-enumerable types without calling
        /// the memoized check.
        /// </summary>
        private static readonly ValueTuple<bool, Type> _notCollection = new ValueTuple<bool, System.Type>(false, null);

        /// <summary>
        /// A type counts as a collection when it implements ICollection&lt;&gt; and is not a
        /// dictionary. For example, List&lt;Order&gt; gives (true, Order). A string is enumerable
        /// but not an ICollection&lt;&gt;, so it gives false. Dictionary&lt;K,V&gt; is excluded
        /// even though it implements ICollection&lt;KeyValuePair&lt;K,V&gt;&gt;.
        /// </summary>
        private static readonly Func<Type, ValueTuple<bool, Type>> _isCollection =
                    CacheHelper.MemoizeGlobal<Type, ValueTuple<bool, Type>>(
                           (tp) => 
                           {
                                var isCollection =
                                        tp.IsImplementsGenericInterface(typeof(ICollection<>)) &&
                                        !tp.IsImplementsGenericInterface(typeof(IDictionary<,>)) &&
                                        !(tp.IsGenericType && tp.GetGenericTypeDefinition() == typeof(IDictionary<,>));

                                // The item type comes from the first generic argument, so a
                                // collection type with no generic arguments yields (true, null).
                                var elemType = isCollection ? GetCollectionItemsType(tp) : null;

                                return (isCollection, elemType);
                            }, nameof(MappingConvention) + '#' + nameof(_isCollection), true);

        /// <summary>
        /// Flattens the joined-subclass tree into its leaves only. A subclass that has joined
        /// subclasses of its own is replaced by its leaves. For example, base A with B and C, where
        /// B has D and E, gives [D, E, C]. Order follows each metadata's JoinedSubclassesTypes.
        /// </summary>
        private static readonly Func<Type, IReadOnlyList<Type>> _getJoinedSubclasses =
        CacheHelper.MemoizeGlobal<Type, IReadOnlyList<Type>>(
        (tp) =>
        {
          // No metadata, or metadata without joined subclasses, gives an empty array.
          var (hasJoinedSubclasses, meta) = _hasJoinedSubclasses(tp);
          if (!hasJoinedSubclasses) return Array.Empty<Type>();

          var list = new LinkedList<Type>();
          foreach (var t in meta.JoinedSubclassesTypes)
          {
            if (HasJoinedSubclasses(t))
            {
              // Recursion goes through the public GetJoinedSubclasses, so each level's list comes
              // through the same wrapped function.
              foreach (var s in GetJoinedSubclasses(t))
              {
                list.AddLast(s);
              }
            }
            else
            {
              list.AddLast(t);
            }
          }
          // The result is handed out as an immutable list, so callers cannot alter what the
          // wrapper returns to others.
          return list.ToImmutableList();
        }, nameof(MappingConvention) + '#' + nameof(_getJoinedSubclasses), true);

        private static readonly Func<Type, ValueTuple<bool, EntityMapMetaData>> _hasJoinedSubclasses =
        CacheHelper.MemoizeGlobal<Type, ValueTuple<bool, EntityMapMetaData>>(
        (tp) =>
        {
          // The type is first turned from an NHibernate proxy type into its entity type, so a
          // proxy finds the same metadata entry as its entity. The metadata is returned along with
          // the flag for _getJoinedSubclasses to reuse.
          EntityMetaDataManager.InstByTp.TryGetValue(tp.NHibUnProxyType(), out var metaData);
          return (metaData?.HasJoinedSubclass ?? false, metaData);
        }, nameof(MappingConvention) + '#' + nameof(_hasJoinedSubclasses), true);

        /// <summary>
        /// Returns the first leaf joined subclass that has a public instance property with the
        /// given name, in the order of GetJoinedSubclasses. When subclassName is given, only the
        /// subclass with that simple Name is checked. Returns null when none matches.
        /// </summary>
        private static readonly Func<Type, string, string, Type> _getJoinedSubclassTypeForProperty =
                    CacheHelper.MemoizeGlobal<Type, string, string, Type>(
                        (baseType, propName, subclassName) =>
                        {
                            Type return_value = null;

                            bool useSubclassName = !string.IsNullOrEmpty(subclassName);

                            foreach (var st in GetJoinedSubclasses(baseType))
                            {
                                if (useSubclassName && st.Name != subclassName) continue;

                                // Inherited public instance properties are found too, so a
                                // property declared on the base class matches the first subclass
                                // tried.
                                if (st.GetProperty(propName,
                                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy) != null)
                                {
                                    return_value = st; break;
                                }
                            }

                            return return_value;
                        }, nameof(MappingConvention) + '#' + nameof(_getJoinedSubclassTypeForProperty), true);

        /// <summary>
        /// Walks every segment but the last. It returns true as soon as an intermediate property's
        /// type is a collection. For example, "Lines.Product.Name" is true when Lines is a
        /// collection, and "Customer.Name" is false. The last segment is never resolved.
        /// </summary>
        private static readonly Func<Type, string, string, bool> _isDetailProperty =
                    CacheHelper.MemoizeGlobal<Type, string, string, bool>(
                        (entityType, propertyPath, additionalValue) =>
                        {
                            string[] path = propertyPath.Split('.');

                            for (int i = 0; i < path.Length - 1; i++)
                            {
                                var propInfo = entityType.GetProperty(path[i]);

                                // A segment missing on a base type is looked up on the joined
                                // subclass named by additionalValue, using only properties
                                // declared on that subclass itself.
                                if (propInfo == null && HasJoinedSubclasses(entityType) && !additionalValue.IsNullOrEmpty())
                                {
                                    propInfo = GetJoinedSubclasses(entityType)
                                        .FirstOrDefault(s => s.Name == additionalValue)?
                                        .GetProperty(path[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                                }

                                if (propInfo == null)
                                {
                                    return false;
                                }

                                var propType = propInfo.PropertyType;
                                if (IsCollection(propType))
                                {
                                    return true;
                                }

                                // Non-collection segments become the container for the next
                                // segment, so reference chains such as Customer.Address are
                                // followed.
                                entityType = propType;
                            }

                            return false;
                        }, nameof(MappingConvention) + '#' + nameof(IsDetailProperty), true);

        /// <summary>
        /// Same walk as _isDetailProperty, but it returns the first collection property's type
        /// itself (for example IList&lt;Line&gt;), not its item type. Returns null when the path
        /// holds no collection or a segment cannot be resolved.
        /// </summary>
        private static readonly Func<Type, string, string, Type> _getDetailPropertyType =
                    CacheHelper.MemoizeGlobal<Type, string, string, Type>(
                        (entityType, propertyPath, additionalValue) =>
                        {
                            string[] path = propertyPath.Split('.');

                            for (int i = 0; i < path.Length - 1; i++)
                            {
                                var propInfo = entityType.GetProperty(path[i]);

                                if (propInfo == null && HasJoinedSubclasses(entityType) && !additionalValue.IsNullOrEmpty())
                                {
                                    propInfo = GetJoinedSubclasses(entityType)
                                        .FirstOrDefault(s => s.Name == additionalValue)?
                                        .GetProperty(path[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                                }

                                if (propInfo == null)
                                {
                                    return null;
                                }

                                var propType = propInfo.PropertyType;
                                if (IsCollection(propType))
                                {
                                    return propType;
                                }

                                entityType = propType;
                            }

                            return null;
                        }, nameof(MappingConvention) + '#' + nameof(_getDetailPropertyType), true);

        /// <summary>
        /// True only when the container has a property with this name that carries
        /// SkipPropertyInMappingAttribute; a missing property gives false.
        /// </summary>
        private static readonly Func<Type, string, bool> _processStructureImplCached =
                    CacheHelper.MemoizeGlobal<Type, string, bool>(
                        (containerType, propName) =>
                        {
                            var propInfo = containerType.GetProperty(propName);
                            return propInfo != null && Attribute.IsDefined(propInfo, typeof(SkipPropertyInMappingAttribute));
                        }, nameof(MappingConvention) + '#' + nameof(_processStructureImplCached), true);

        /// <summary>
        /// Scans every relation in all entity metadata. It keeps relations whose owner is neither
        /// UDF nor SByActual and whose property is not skipped, and which are many-to-many or plain
        /// references without a back relation. They must not be one-to-one, and their target must
        /// be tp or a base type of tp. Each match becomes a (owner type, property name) pair. For
        /// example, Order.Customer with no back relation gives (Order, "Customer") for Customer.
        /// </summary>
        private static readonly Func<Type, List<KeyValuePair<Type, string>>>
        _oneToManyEntitiesTypesWithAnchors = CacheHelper.MemoizeGlobal<Type, List<KeyValuePair<Type, string>>>(
                        tp =>
                        {
                            return EntityMetaDataManager.InstByTp.Values
                                .SelectMany(emm => emm.Relations.Values, (emm, rel) => new { emm, rel })
                                .Where(a =>
                                    (!IsUDF(a.emm.EntityType)) &&
                                    (!IsSByActual(a.emm.EntityType)) &&
                                    (!IsPropertyToSkip(a.emm.EntityType, a.rel.PropertyName)) &&
                                    (a.rel.Role == EntityRelRole.Many2Many ||
                                    (a.rel.Role == EntityRelRole.Ref && a.rel.BackRel == null)) &&
                                    (!a.rel.IsOne2One && (a.rel.MetaData.EntityType == tp || a.rel.MetaData.EntityType.IsAssignableFrom(tp))))
                                .Select(a => new KeyValuePair<Type, string>(a.emm.EntityType, a.rel.PropertyName)).ToList();
                        }, nameof(MappingConvention) + '#' + nameof(_oneToManyEntitiesTypesWithAnchors), true);

        /// <summary>
        /// Collects extenders registered for the type itself and for its direct base type only; a
        /// grandparent's extenders are not included. The dictionary is read when the function runs
        /// for a given type.
        /// </summary>
        private static readonly Func<Type, IList<Type>>
        _getExtendesTypes = CacheHelper.MemoizeGlobal<Type, IList<Type>>(
                        entityType =>
                        {
                            var extendersTypes = new List<Type>();
                            foreach (var entityExtendersTypesInfo in
                                _entityExtendersTypes.Where(
                                    e => e.Key == entityType || e.Key == entityType.BaseType))
                            {
                                extendersTypes.AddRange(entityExtendersTypesInfo.Value);
                            }
                            return extendersTypes;
                        }, nameof(MappingConvention) + '#' + nameof(_getExtendesTypes), true);
        /// <summary>
        /// Shared empty instances returned when an entity has no pseudo-components; callers must
        /// not add to them, because every such entity gets the same object.
        /// </summary>
        private static readonly Dictionary<string, Type> _emptyPseudoCmpByPropName = new Dictionary<string, Type>(0);
        private static readonly List<Type> _emptyPseudoCmpTypes = new List<Type>(0);

        /// <summary>
        /// Walks the base chain until it reaches a closed Entity&lt;&gt; and returns its first
        /// generic argument. For example, Order : Entity&lt;long&gt; gives long. Returns null when
        /// the chain reaches object, or a type with no base type, without meeting Entity&lt;&gt;.
        /// </summary>
        private static readonly Func<Type, Type> _getIdTypes =
                    CacheHelper.MemoizeGlobal<Type, Type>(
                        entityType =>
                        {
                            Type t = entityType;
                            while (t != typeof(object))
                            {
                                var def = t.IsGenericType ? t.GetGenericTypeDefinition() : t;
                                if (_baseEntityType == def)
                                {
                                    return t.GetGenericArguments()[0];
                                }

                                t = t.BaseType;
                                if (t == null) { break; }
                            }
                            return null;
                        }, nameof(MappingConvention) + '#' + nameof(_getIdTypes), true);

        private static readonly Func<MemberInfo, bool> _isMemberNotMapped =
                    CacheHelper.MemoizeGlobal<MemberInfo, bool>(member =>
                    {
                        // The key format "{ReflectedType.FullName}.{Name}" matches the strings
                        // NotMappedImpl stores, so both must keep the same format.
                        string propName = member.ReflectedType.FullName + "." + member.Name;
                        return _notMapped.Contains(propName);
                    }, nameof(MappingConvention) + '#' + nameof(_isMemberNotMapped), true);

        #endregion

        #region Тех PUBLIC методы (не для конфигурации)

        /// <summary>
        /// Разрешено ли отображать класс как простую модель
        /// </summary>
        public static bool IsNotMapped(Type tp)
        {
            // Only types registered through the class-level NotMapped<TEntity> are found; the
            // match is by exact type, so subclasses are not included.
            return _notMappedClasses.Contains(tp);
        }

        /// <summary>
        /// Является ли тип псевдо-компонентой
        /// </summary>
        public static bool IsPsevdoComponent(Type tp)
        {
            // Like IsUDF, IsExtender and IsSByActual, this goes through IsBasedOn, so only
            // concrete non-generic types qualify.
            return IsBasedOn(tp, typeof(ICmpPsevdo));
        }

        /// <summary>
        /// Является ли тип (конкретным) компонентом
        /// </summary>
        public static bool IsComponent(Type tp)
        {
            // Unlike the IsBasedOn checks, abstract and generic types deriving from Cmp also count
            // as components here.
            return tp != null && _baseComponentType.IsAssignableFrom(tp);
        }

        /// <summary>
        /// Является ли тип UDF контейнером
        /// </summary>
        public static bool IsUDF(Type tp)
        {
            return IsBasedOn(tp, typeof(IEntityUDFBase));
        }

        /// <summary>
        /// Реализует ли тип IEntityIndirectReference
        /// </summary>
        /// <param name="tp">Тип</param>
        /// <param name="checkOnSpecific">Проверять ли на реализацию тип ISpecifEntityIndirectReferece</param>
        public static bool IsIndirectReference(Type tp, bool checkOnSpecific = false)
        {
            // With checkOnSpecific set, a type implementing only ISpecificEntityIndirectReference
            // also counts as an indirect reference.
            return
                tp != null &&
                (
                    _indirectRefType.IsAssignableFrom(tp) ||
                    (checkOnSpecific && _specificIndirectRefType.IsAssignableFrom(tp))
                );
        }

        /// <summary>
        /// Реализует ли тип IEntityIndirectReference
        /// </summary>
        /// <param name="tp">Тип</param>
        public static bool IsSpecificIndirectReference(Type tp)
        {
            return tp != null && _specificIndirectRefType.IsAssignableFrom(tp);
        }

        /// <summary>
        /// Является ли тип расширистелем
        /// </summary>
        public static bool IsExtender(Type tp)
        {
            return IsBasedOn(tp, typeof(IEntityExtender));
        }

        /// <summary>
        /// Является ли тип кэшируемой сущностью (Security Bias Actual)
        /// </summary>
        public static bool IsSByActual(Type tp)
        {
            return IsBasedOn(tp, typeof(ISByActual));
        }

        private static bool IsBasedOn(Type tp, Type basedOn)
        {
            // Interfaces, abstract types and generic types are rejected even when they implement
            // basedOn. For example, an abstract base implementing IEntityUDFBase is not a UDF
            // container; its concrete subclass is.
            if (tp == null) return false;

            return
                basedOn.IsAssignableFrom(tp) &&
                !tp.IsInterface &&
                !tp.IsAbstract &&
                !tp.IsGenericType;
        }

        /// <summary>
        /// Является ли отображаемый тип <paramref name="tp"/> наследником обощённого класса <paramref name="generic"/>.
        /// </summary>
        public static bool IsSubclassOfGeneric(Type tp, Type generic)
        {
            // Any non-zero level reported by GenericTools.SubclassOfGenericLevel counts as a
            // subclass.
            return GenericTools.SubclassOfGenericLevel(generic, tp) != 0;
        }

        /// <summary>
        /// Является ли свойство <paramref name="p"/> класса <paramref name="tp"/> коллекцией, реализующей отношение многие-ко-многим.
        /// </summary>
        public static bool IsPropertyManyToMany(Type tp, string p)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            EntityMapMetaData meta;
            // Lookup is by exact type; a type without metadata gives false instead of an error.
            EntityMetaDataManager.InstByTp.TryGetValue(tp, out meta);
            if (meta == null) { return false; }

            // Only the relation stored under property name p is considered, and its role must be
            // Many2Many.
            return meta.Relations.Any(x => x.Key == p && x.Value.Role == EntityRelRole.Many2Many);
        }

        /// <summary>
        /// Применяется ли свойство для выбора значений из выпадающего списка
        /// (поля определяющие естественный ключ, для строк и идентификаторов для любых типов)
        /// </summary>
        /// <param name="type">Тип реляции</param>
        /// <param name="propertyPath">Путь до свойства</param>
        /// <param name="entityType">Тип сущности (в которой происходит поиск)</param>
        public static bool IsLookupProperty(Type type, Type entityType, PropertyPathInfo propertyPath)
        {
            // Two cases pass. A string-typed property named Id or Code passes at once. Any other
            // type passes only for Id, when the entity has metadata and the type equals the
            // NHibernate identifier's returned class. For example, long Id on an entity with a
            // long identifier gives true; int gives false.
            if (propertyPath is null) { throw new ArgumentNullException("propertyPath"); }

            var prop = propertyPath.PropertyName;

            if (type == typeof(string))
            {
                if (prop == ID_DEFAULT_PROPNAME || prop == NATURALID_DEFAULT_PROPNAME) { return true; }
            }

            if (prop != ID_DEFAULT_PROPNAME || entityType == null ||
                !EntityMetaDataManager.ContainsEntityMetaData(entityType))
            {
                return false;
            }

            var idprop = EntityMetaDataManager.EntityMetaData(entityType).NhibMap.IdentifierProperty;
            return type == idprop.Type.ReturnedClass;
        }

        /// <summary>
        /// Является ли свойство <paramref name="p"/> класса <paramref name="tp"/> ссылкой один-к-одному.
        /// </summary>
        public static bool IsPropertyOneToOne(Type tp, string p)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            EntityMapMetaData meta;
            EntityMetaDataManager.InstByTp.TryGetValue(tp, out meta);
            if (meta == null) { return false; }

            // One-to-one here means a Ref relation flagged IsOne2One; other roles with the flag do
            // not count.
            return meta.Relations.Any(x => x.Key == p && x.Value.IsOne2One && x.Value.Role == EntityRelRole.Ref);
        }

        /// <summary>
        /// Является ли свойство <paramref name="p"/> класса <paramref name="tp"/> деталью.
        /// </summary>
        public static bool IsPropertyDetail(Type tp, string p)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            EntityMapMetaData meta;
            EntityMetaDataManager.InstByTp.TryGetValue(tp, out meta);
            if (meta == null) { return false; }

            // Detail relations that have a back relation are excluded, so only the side without
            // BackRel answers true.
            return
                meta.Relations.Any(x => x.Key == p && x.Value.Role == EntityRelRole.Detail && x.Value.BackRel == null);
        }

        /// <summary>
        /// Является ли свойство <paramref name="p"/> класса <paramref name="tp"/> дискриминатором.
        /// </summary>
        public static bool IsPropertyDiscrimitator(Type tp, string p)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            EntityMapMetaData meta;
            EntityMetaDataManager.InstByTp.TryGetValue(tp, out meta);
            // p is compared with the discriminator's column text, not with a property name;
            // missing metadata or no discriminator gives false.
            return
                meta?.NhibMap?.Discriminator != null &&
                meta.NhibMap.Discriminator.ColumnIterator.Any(i => i.Text == p);
        }

        /// <summary>
        /// Является ли свойство <paramref name="p"/> класса <paramref name="tp"/> идентификатором.
        /// </summary>
        public static bool IsPropertyIdentifier(Type tp, string p)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            EntityMapMetaData meta;
            // Unlike the sibling checks, metadata is looked up by the type's FullName in
            // EntityMetaDataManager.Inst. p is matched against the identifier column names.
            EntityMetaDataManager.Inst.TryGetValue(tp.FullName, out meta);
            return
                meta?.NhibMap?.Identifier != null &&
                meta.NhibMap.Identifier.ColumnIterator.Any(i => i.Text == p);
        }

        /// <summary>
        /// Является ли свойство <paramref name="p"/> класса <paramref name="tp"/> ссылкой.
        /// </summary>
        public static bool IsPropertyRef(Type tp, string p)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            EntityMapMetaData meta;
            EntityMetaDataManager.InstByTp.TryGetValue(tp, out meta);
            if (meta == null) { return false; }

            // Only Ref relations without a back relation count as plain references.
            return
                meta.Relations.Any(x => x.Key == p && x.Value.Role == EntityRelRole.Ref && x.Value.BackRel == null);
        }

        /// <summary>
        /// Определяет, является ли тип <paramref name="tp"/> набором объектов (массивом, коллекцией).
        /// </summary>
        public static bool IsCollection(Type tp)
        {
            return IsCollectionAndItemsType(tp).Item1;
        }

        /// <summary>
        /// Определяет, является ли тип <paramref name="tp"/> набором объектов (массивом, коллекцией) и определяет тип элемента.
        /// </summary>
        public static (bool isCollection, Type itemType) IsCollectionAndItemsType(Type tp)
        {
            // Null and types that are not IEnumerable are answered here without calling the
            // memoized function.
            if (tp == null || !(typeof(IEnumerable).IsAssignableFrom(tp)))
            {
                return _notCollection;
            }

            return _isCollection(tp);
        }

        /// <summary>
        /// Возвращает тип элементов, который могут содержаться в объектах типа <paramref name="tp"/>.
        /// </summary>
        public static Type GetCollectionItemsType(Type tp)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            // The first generic argument is taken, so List<Order> gives Order. A non-generic type,
            // including an array type, gives null.
            var gargs = tp.GetGenericArguments();
            if (gargs.Length == 0)
            {
                return null; // Предположительно динамическая коллекция
            }
            return gargs[0];
        }

        /// <summary>
        /// Leaf joined subclasses of tp, flattened as described for _getJoinedSubclasses; throws on
        /// null.
        /// </summary>
        public static IReadOnlyList<Type> GetJoinedSubclasses(Type tp)
        {
            if (tp == null) throw new ArgumentNullException(nameof(tp));
            return _getJoinedSubclasses(tp);
        }

        public static bool HasJoinedSubclasses(Type tp)
        {
            if (tp == null) throw new ArgumentNullException(nameof(tp));
            return _hasJoinedSubclasses(tp).Item1;
        }

        /// <summary>
        /// Empty list when the type is not an extender; otherwise the joined subclasses of the
        /// extended entity.
        /// </summary>
        public static IReadOnlyCollection<Type> GetJoinedSubClassesFromEntityToExtendType(Type entityExtenderType)
        {
            IReadOnlyCollection<Type> result = new List<Type>();
            var entityToExtendType = GetEntityToExtendType(entityExtenderType);

            if (entityToExtendType != null)
            {
                result = GetJoinedSubclasses(entityToExtendType);
            }

            return result;
        }

        /// <summary>
        /// For a concrete extender, finds the EntityExtender&lt;,&gt; form in its base chain and
        /// returns that form's first generic argument, the extended entity type. Returns null for
        /// non-extenders.
        /// </summary>
        public static Type GetEntityToExtendType(Type entityExtenderType)
        {
            Type result = null;

            if (IsExtender(entityExtenderType))
            {
                result = entityExtenderType.GetGenericSubclassLike(_baseOneToOneEntityExtenderType)
                    .GetGenericArguments()[0];
            }

            return result;
        }

        public static bool IsEntityToExtendTypeHasJoinedSubClasses(Type entityExtenderType)
        {
            bool result = false;
            var entityToExtendType = GetEntityToExtendType(entityExtenderType);

            if (entityToExtendType != null)
            {
                result = HasJoinedSubclasses(entityToExtendType);
            }

            return result;
        }

        /// <summary>
        /// Walks up the base types to the first one with a metadata entry. That entry alone
        /// decides: tp is a joined subclass only if it lists tp as a SubClass relation target. A
        /// metadata entry holding null gives false.
        /// </summary>
        public static bool IsJoinedSubClass(this Type tp)
        {
            if (tp == null) throw new ArgumentNullException(nameof(tp));

            if (!tp.IsClass) return false;

            Type t = tp.BaseType;
            while (t != null)
            {
                if (EntityMetaDataManager.InstByTp.TryGetValue(t, out var entityMapMetaData))
                {
                  if (entityMapMetaData == null) return false;
                  return entityMapMetaData.Relations.Any(x => x.Value.MetaData.EntityType == tp && x.Value.Role == EntityRelRole.SubClass);
                }

                t = t.BaseType;
            }
            return false;
        }

        /// <summary>
        /// Does not convert NHibernate proxy types; TryGetJoinedSubclassTypeForProperty does this
        /// before calling it.
        /// </summary>
        public static Type GetJoinedSubclassTypeForProperty(Type baseType, string propName, string subclassName = null)
        {
            return _getJoinedSubclassTypeForProperty(baseType, propName, subclassName);
        }

        public static bool TryGetJoinedSubclassTypeForProperty(Type baseType, string propName, out Type subclassType, string subclassName = null)
        {
            subclassType = GetJoinedSubclassTypeForProperty(baseType.NHibUnProxyType(), propName, subclassName);
            return subclassType != null;
        }

        /// <summary>
        /// Returns metadata of the nearest ancestor that has any, starting from the direct base
        /// type. It throws ArgumentException when none of the ancestors has metadata.
        /// </summary>
        public static EntityMapMetaData GetBaseClassMetaDataForJoinedSubclass(Type joinedSubclassType)
        {
            if (joinedSubclassType == null) throw new ArgumentNullException(nameof(joinedSubclassType));

            var t = joinedSubclassType.BaseType;
            while (t != null)
            {
                EntityMetaDataManager.InstByTp.TryGetValue(t, out var entityMapMetaData);
                if (entityMapMetaData != null) return entityMapMetaData;
                t = t.BaseType;
            }

            throw new ArgumentException(
                "Cannot find base class metadata for joined subclass " + joinedSubclassType.FullName,
                nameof(joinedSubclassType));
        }

        /// <summary>
        /// Возвращает тип базового класса для конкретного типа реализации (класса, отображённого через joined-subclass)
        /// </summary>
        public static Type GetBaseClassTypeForJoinedSubclass(Type joinedSubclassType)
        {
            return GetBaseClassMetaDataForJoinedSubclass(joinedSubclassType).EntityType;
        }

        /// <summary>
        /// Является ли свойство <paramref name="propertyPath"/> класса <paramref name="entityType"/> коллекцией.
        /// </summary>
        public static bool IsDetailProperty(Type entityType, string propertyPath, string additionalValue = null)
        {
            return _isDetailProperty(entityType, propertyPath, additionalValue);
        }

        /// <summary>
        /// Возвращает тип свойства на любом уровне иерархии или калекцию класса <paramref name="entityType"/> или <see langword="null"/>.
        /// </summary>
        public static Type GetDetailPropertyType(Type entityType, string propertyPath, string additionalValue = null)
        {
            return _getDetailPropertyType(entityType, propertyPath, additionalValue);
        }

        /// <summary>
        /// Пытается вернуть путь до первой компоненты в заданном полном <paramref name="propertyPath"/>.
        /// </summary>
        /// <param name="entityType">Тип контейнера путей.</param>
        /// <param name="propertyPath">Полный путь относительно типа контейнера.</param>
        /// <param name="udfRefEntityType"></param>
        /// <returns>Путь до первой компоненты в полном пути <paramref name="propertyPath"/>, если таковая есть,
        /// либо пустая стрика (<see cref="string.Empty"/>), если он не содержит компонент.</returns>
        /// <remarks>
        /// Может отвечать за определенный компонент базового класса, если он присутствует только по базовому типу (такой путь можно считать недостоверным).
        /// Также может отвечать за компонент, свойства которой содержат имя компоненты-обертки (например CmpUdfByValues.CmpValue.*)
        /// В таких случаях необходимо проверить действительно ли корректный путь до компоненты CmpUdfByValues.CmpValue мы получили.
        /// </remarks>
        public static string GetCmpSubPath(Type entityType, string propertyPath, Type udfRefEntityType)
        {
            // Walks every segment but the last. Collections are replaced by their item types. A
            // property missing on a type with joined subclasses is looked up on the subclass that
            // declares it. For example, with A a reference, B a component, C a reference, and D
            // the last segment, "A.B.C.D" gives "B.C". When B and C are both components, it gives
            // "B.C.D".
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType");
            }

            if (propertyPath == null)
            {
                throw new ArgumentNullException("propertyPath");
            }

            var path = propertyPath.Split('.');
            Type container = entityType;

            int cmpPathStart = -1;
            int ownerOrRegularPathStart = -1;

            for (int i = 0; i < path.Length - 1; i++)
            {
                var prop = container.GetProperty(path[i]);

                Type propType;
                if (prop == null && HasJoinedSubclasses(container))
                {
                    // The container itself switches to the subclass so later segments and the UDF
                    // check use that subclass.
                    container = GetJoinedSubclassTypeForProperty(container, path[i]);
                    propType = container.GetPropertyOrRaise(path[i]).PropertyType;
                }
                else
                {
                    propType = prop?.PropertyType;
                }

                var propCollectionAndItemsType = IsCollectionAndItemsType(propType);
                if (propCollectionAndItemsType.isCollection)
                {
                    propType = propCollectionAndItemsType.itemType;
                }
                else
                {
                    // An object-typed property on a UDF container is treated as the given
                    // referenced entity type, so the walk can continue into it.
                    if (IsUDF(container) && propType == typeof(object) && udfRefEntityType != null)
                    {
                        propType = udfRefEntityType;
                    }
                }

                if (IsComponent(propType))
                {
                    // Records the first component segment and the first non-component segment
                    // that follows it.
                    if (cmpPathStart < 0) { cmpPathStart = i; }
                }
                else if (cmpPathStart >= 0 && ownerOrRegularPathStart < 0)
                {
                    ownerOrRegularPathStart = i;
                }

                container = propType;
                // Stops when a segment cannot be resolved; the result then comes from whatever was
                // recorded so far.
                if (container == null) { break; }
            }

            if (cmpPathStart >= 0)
            {
                // When a non-component segment follows the component, the result ends with that
                // segment. Otherwise it runs to the end of the path, including the last,
                // unexamined segment.
                return ownerOrRegularPathStart >= cmpPathStart
                    ? string.Join(".", path.Skip(cmpPathStart).Take((ownerOrRegularPathStart - cmpPathStart) + 1))
                    : string.Join(".", path.Skip(cmpPathStart));
            }

            return string.Empty;
        }

        private static bool IsPropertyToSkip(Type containerType, string propName)
        {
            return _processStructureImplCached(containerType, propName);
        }

        // ReSharper disable once InconsistentNaming
        public static IList<KeyValuePair<Type, string>> GetOneToManyEntitiesTypesWithAnchors(Type tp)
        {
            return _oneToManyEntitiesTypesWithAnchors(tp);
        }

        // ReSharper disable once InconsistentNaming
        public static IList<Type> GetOneToManyEntitiesTypes(Type tp)
        {
            // Same query as GetOneToManyEntitiesTypesWithAnchors, keeping only the owner types; a
            // type with several matching properties appears once per property.
            return _oneToManyEntitiesTypesWithAnchors(tp).ConvertAll(ta => ta.Key);
        }

        /// <summary>
        /// Возвращает типы расширяющие сущность переданным типом
        /// </summary>
        public static IList<Type> GetExtendesTypes(Type entityType)
        {
            return _getExtendesTypes(entityType);
        }

        public static Dictionary<string, Type> GetPseudoCmpTypesByPropName(Type entityType)
        {
            // Returns the stored dictionary itself, not a copy, so changes by callers affect later
            // lookups.
            if (!_cmpPseudoTypesByEntity.TryGetValue(entityType, out var dict))
            {
                return _emptyPseudoCmpByPropName;
            }

            return dict;
        }

        public static IEnumerable<Type> GetPseudoCmpTypes(this Type entityType)
        {
            if (!_cmpPseudoTypesByEntity.TryGetValue(entityType, out var dict))
            {
                return _emptyPseudoCmpTypes;
            }

            // Values come from the per-entity map; the property names are dropped.
            return dict.Select(x => x.Value);
        }

        /// <summary>
        /// Возвращает тип расширителя сущности переданным типом
        /// </summary>
        public static Type GetUdfType(Type entityType)
        {
            // Picks the first UDF metadata whose direct base type has entityType as its first
            // generic argument. Order follows the metadata collection; null when none matches.
            return EntityMetaDataManager.InstByTp.Values.Where(
                                    emm =>
                                    emm.Role == EntityRole.UDF &&
                                    emm.EntityType.BaseType != null &&
                                    emm.EntityType.BaseType.GetGenericArguments().Length > 0 &&
                                    emm.EntityType.BaseType.GetGenericArguments()[0] == entityType).Select(emm => emm.EntityType).
                                FirstOrDefault();
        }

        /// <summary>
        /// Возвращает тип Id (для классов отвечающих за сущности Entity).
        /// </summary>
        public static Type GetIdType(this Type entityType)
        {
            if (entityType == null)
            {
                throw new ArgumentNullException("entityType");
            }
            return _getIdTypes(entityType);
        }

        /// <summary>
        /// Возвращает имя колонки PK по типу модели
        /// </summary>
        internal static string PKNameForEntity(Type entity)
        {
            // An explicit TablePKColName registration wins. Otherwise the name is the unprefixed
            // table name plus "_ID". For example, an unregistered class Order gives table "ORDER"
            // and column "ORDER_ID".
            if (_tablePKColName.TryGetValue(entity, out var pkName))
                return pkName;

            string tbname = TableNameByEntityNoPrefix(entity);
            // Если таблица временная, то убираем случайный суффикс из неё перед добавлением PK/ID
            return (TempTablesManager.IsTempTable(tbname)
                        ? TempTablesManager.GetTempTableBaseName(tbname)
                        : tbname) + PK_COL_SUFFIX;
        }

        internal static string FkBaseNameForProperty(PropertyPath prop, string defaultFkName)
        {
            // Keyed by the path's local member, so a name set with FkName applies wherever that
            // member occurs.
            return _fkNamesForProp.TryGetValue(prop.LocalMember, out var fkName) ? fkName : defaultFkName;
        }

        public static Type GetRootEntityType(Type t)
        {
            if (t == null)
            {
                throw new ArgumentNullException("t");
            }
            // Climbs base types until GenericTools reports level 1 against Entity<>. If none
            // matches, the climb ends at a type whose BaseType is null.
            if (GenericTools.SubclassOfGenericLevel(_baseEntityType, t) != 1 && t.BaseType != null) // Не подходит
            {
                return GetRootEntityType(t.BaseType);
            }
            return t;
        }

        /// <summary>
        /// Возвращает имя таблицы по модели
        /// </summary>
        public static string TableNameByEntity(Type entity)
        {
            string tbn = TableNameByEntityNoPrefix(entity);

            // Temporary tables get no module prefix. Other tables get the namespace prefix, for
            // example "SAL_" + "ORDER".
            return TempTablesManager.IsTempTable(tbn)
                ? tbn
                : GetTablePrefixByEntity(entity) + tbn;
        }

        public static string TableNameForPropByEntity(Type entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            // Returns the first table name registered for any property of this type (or of its
            // collections of lines: their table; a collection of entities names its link table); with several
            // such registrations the choice follows dictionary enumeration order.
            var found = _tableNamesForProp
              .Where(kv => (kv.Key as PropertyInfo)?.PropertyType is Type t && (t == entity || t.DetermineCollectionElementOrDictionaryValueType() == entity && IsPsevdoComponent(entity)))
              .ToList();
            // lines of several collections: the one of their owner (others only link to them)
            var tableName = (found.Count > 1 ? found.Where(kv => entity.GetProperty("Owner")?.PropertyType.IsAssignableFrom(kv.Key.DeclaringType) != false) : found)
              .Select(kv => kv.Value)
              .FirstOrDefault() ?? found.Select(kv => kv.Value).FirstOrDefault();
            // With no registration at all, the table name is the type's name upper-cased, for
            // example Order gives "ORDER".
            return tableName ?? entity.Name.ToUpperInvariant();
        }


        /// <summary>
        /// Возвращает имя таблицы по модели без префикса модуля
        /// </summary>
        public static string TableNameByEntityNoPrefix(Type entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            if (!_tableNames.TryGetValue(entity, out string name))
            {
                // Explicit table names win, then pseudo-component one-to-one names, then names
                // registered for a property of the type, then the upper-cased type name.
                return _tableNamesForPreudoCmpOneToOneProp.TryGetValue(entity, out string relTableName)
                    ? relTableName
                    : TableNameForPropByEntity(entity);
            }

            return name;
        }

        /// <summary>
        /// Возвращает префикс таблицы для указанного типа с учетом его пространства имен.
        /// </summary>
        public static string GetTablePrefixByEntity(Type tp)
        {
            if (tp == null) throw new ArgumentNullException(nameof(tp));

            return GetTablePrefixByNameSpace(tp.Namespace);
        }

        public static string GetTablePrefixByNameSpace(string nameSpace)
        {
            if (nameSpace == null) throw new ArgumentNullException(nameof(nameSpace));

            // An exact namespace entry wins. Otherwise the first registered namespace that this
            // one starts with is used, in dictionary enumeration order. For example, "App.Sales"
            // registered as "SAL" gives "SAL_" for "App.Sales.Orders". With no match, the general
            // "X_" prefix is used.
            if (_tablePrefixByNameSpace.ContainsKey(nameSpace))
                return _tablePrefixByNameSpace[nameSpace] + "_";

            var ns = _tablePrefixByNameSpace.Keys.FirstOrDefault(nameSpace.StartsWith);
            return string.IsNullOrEmpty(ns)
                   ? GENERAL_TABLE_PREFIX
                   : _tablePrefixByNameSpace[ns] + "_";
        }
        #endregion

        #region Техн. PUBLIC-конфигурация

        /// <summary>
        /// Реализует правило "NotMapped"
        /// </summary>
        public static bool IsMemberNotMapped(MemberInfo member)
        {
            // Answers for a member by its reflected type's full name plus member name, as stored
            // by NotMappedImpl.
            return _isMemberNotMapped(member);
        }

        #endregion

        #region PUBLIC конфигурация маппинга
        /// <summary>
        /// Устанавливает для маппингуемого свойства максимально возможную длину.
        /// </summary>
        /// <param name="map">Мапппинг свойства.</param>
        public static void SetNVarcharMax(this IPropertyMapper map)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            // Добавлено приведение к константе из-за отсутсвия конструктора с IType
            map.Type(NHibernateUtil.StringClob);
            // The length is set together with the StringClob type so the column takes this length
            // instead of a default.
            map.Length(1073741823);

        }

        /// <summary>
        /// Метод описывает не стандартную конфигурацию для свойств.
        /// </summary>
        /// <typeparam name="TProperty">Тип свойства сущности.</typeparam>
        /// <typeparam name="TEntity">Тип сущности.</typeparam>
        /// <param name="cm">Расширяемый класс.</param>
        /// <param name="property">Описывает путь к выбранному свойству. (То которое нужно сконфигурировать)</param>
        /// <returns>Класс расширение с переопределными правилали.</returns>
        public static Impl.CustomizersImpl.ClassCustomizer<TEntity> NotConventionalConfig<TEntity, TProperty>(
            this Impl.CustomizersImpl.ClassCustomizer<TEntity> cm, Expression<Func<TEntity, TProperty>> property) where TEntity: class
        {
            // The member is only recorded once; the customizer is returned so calls can be
            // chained.
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);

            if (!_notConventionConfig.Contains(member))
            {
                _notConventionConfig.Add(member);
            }

            return cm;
        }

        public static void CodeNotNaturalId<TEntity, TProperty>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a,
            Expression<Func<TEntity, TProperty>> property) where TEntity: class
        {
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);

            // Calls for members not named Code are accepted but record nothing.
            if (member.Name == NATURALID_DEFAULT_PROPNAME &&
                !_codeNotNaturalId.Contains(member))
            {
                _codeNotNaturalId.Add(member);
            }
        }

        // Методы для отключения маппинга
        public static void NotMapped<TEntity>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a)
            where TEntity : class
        {
            // Marks the whole class as not mapped; IsNotMapped answers by exact type.
            if (!_notMappedClasses.Contains(typeof(TEntity)))
            {
                _notMappedClasses.Add(typeof(TEntity));
            }
        }

        public static void NotMapped<TEntity, TProperty>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a,
            Expression<Func<TEntity, TProperty>> property) where TEntity : class
        {
            NotMappedImpl(property);
        }

        public static void NotMapped<TEntity, TProperty>(this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> a,
            Expression<Func<TEntity, TProperty>> property) where TEntity: class
        {
            NotMappedImpl(property);
        }

        public static void NotMapped<TEntity, TProperty>(this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a,
            Expression<Func<TEntity, TProperty>> property) where TEntity: class
        {
            NotMappedImpl(property);
        }
        public static void NotMapped<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> property) where TEntity : class
        {
            NotMappedImpl(property);
        }

        public static void NotMapped<TEntity, TProperty>(this Impl.CustomizersImpl.ComponentCustomizer<TEntity> a,
            Expression<Func<TEntity, TProperty>> property) where TEntity: class
        {
            NotMappedImpl(property);
        }

        private static void NotMappedImpl<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);

            // Stored under the reflected type's name so that IsMemberNotMapped, which builds its
            // key the same way, finds it.
            var fullName = member.ReflectedType.FullName + "." + member.Name;

            if (!_notMapped.Contains(fullName))
            {
                _notMapped.Add(fullName);
            }
            // The mapper may ask with the class that declares the member (a generic base between entities).
            var declared = member.DeclaringType.FullName + "." + member.Name;
            if (!_notMapped.Contains(declared))
                _notMapped.Add(declared);
        }

        public static void TablePKColName<TEntity>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a, string pkName)
            where TEntity : class
        {
            // Dictionary.Add throws ArgumentException when the same type is registered twice.
            _tablePKColName.Add(typeof(TEntity), pkName);
        }

        public static void TablePKColName<TEntity>(this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a, string pkName)
            where TEntity: class
        {
            _tablePKColName.Add(typeof(TEntity), pkName);
        }

        public static void TablePKColName<TEntity>(this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> a, string pkName)
            where TEntity : class
        {
            _tablePKColName.Add(typeof(TEntity), pkName);
        }

        public static void TableNameForCmpPseudoOneToOneProperty<TEntity, TProperty>(
            this Impl.CustomizersImpl.ClassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> __,
            string tableName)
            where TEntity : class
        {
            // Only TProperty matters; the expression itself is not read, and a second registration
            // for the same property type is ignored.
            var tp = typeof(TProperty);

            if (!_tableNamesForPreudoCmpOneToOneProp.ContainsKey(tp))
            {
                _tableNamesForPreudoCmpOneToOneProp.Add(tp, tableName);
            }
        }

        public static void TableNameForCmpPseudoOneToOneProperty<TEntity, TProperty>(
            this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> __,
            string tableName)
            where TEntity: class
        {
            var tp = typeof(TProperty);

            if (!_tableNamesForPreudoCmpOneToOneProp.ContainsKey(tp))
            {
                _tableNamesForPreudoCmpOneToOneProp.Add(tp, tableName);
            }
        }

        public static void TableName<TEntity>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a, string tableName)
            where TEntity: class
        {
            // Throws on a second table name for the same type; the type also joins the set
            // RegisterDirtyStateCheck visits.
            _tableNames.Add(typeof(TEntity), tableName);
        }

        public static void TableName<TEntity>(this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a, string tableName) where TEntity: class
        {
            _tableNames.Add(typeof(TEntity), tableName);
        }

        public static void TableName<TEntity>(this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> a, string tableName) where TEntity: class
        {
            _tableNames.Add(typeof(TEntity), tableName);
        }

        public static void TableName<TEntity, TProperty>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string tableName)
            where TEntity : class
        {
            TableNameForPropImpl(property, tableName);
        }

        public static void TableName<TEntity, TProperty>(this Impl.CustomizersImpl.ComponentCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property, string tableName)
            where TEntity: class
        {
            TableNameForPropImpl(property, tableName);
        }

        public static void TableName<TEntity, TProperty>(this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string tableName) where TEntity: class
        {
            TableNameForPropImpl(property, tableName);
        }

        public static void TableName<TEntity, TProperty>(this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string tableName) where TEntity: class
        {
            TableNameForPropImpl(property, tableName);
        }

        private static void TableNameForPropImpl<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> property,
            string tableName) where TEntity: class
        {
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);
            // Keyed by the decoded member, so the same member registered twice throws
            // ArgumentException.
            _tableNamesForProp.Add(member, tableName);
        }
        // ---> FK_Name

        public static void FkName<TEntity, TProperty>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property, string fkName)
            where TEntity : class
        {
            SetFkNameForPropImpl( property, fkName);
        }

        public static void FkName<TEntity, TProperty>(this Impl.CustomizersImpl.ComponentCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property, string fkName)
            where TEntity : class
        {
            SetFkNameForPropImpl( property, fkName);
        }

        public static void FkName<TEntity, TProperty>(this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string fkName)
            where TEntity : class
        {
            SetFkNameForPropImpl( property, fkName);
        }

        public static void FkName<TEntity, TProperty>(this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string fkName)
            where TEntity: class
        {
            SetFkNameForPropImpl( property, fkName);
        }

        private static void SetFkNameForPropImpl<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> property, string fkName)
        {
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);
            // A second FK name for the same member throws ArgumentException from Dictionary.Add.
            _fkNamesForProp.Add(member, fkName);
        }


        // <--- FK_Name

        public static void BasePropName<TEntity, TProperty>(this Impl.CustomizersImpl.ClassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property, string tableName)
            where TEntity : class
        {
            BasePropNameForPropImpl(property, tableName);
        }

        public static void BasePropName<TEntity, TProperty>(this Impl.CustomizersImpl.ComponentCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property, string tableName)
            where TEntity: class
        {
            BasePropNameForPropImpl(property, tableName);
        }

        public static void BasePropName<TEntity, TProperty>(this Impl.CustomizersImpl.JoinedSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string tableName) where TEntity: class
        {
            BasePropNameForPropImpl(property, tableName);
        }

        public static void BasePropName<TEntity, TProperty>(this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> a, Expression<Func<TEntity, TProperty>> property,
            string tableName) where TEntity: class
        {
            BasePropNameForPropImpl(property, tableName);
        }

        private static void BasePropNameForPropImpl<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> property,
            string tableName) where TEntity : class
        {
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);
            // The value is stored as the member's base column name and used by ColumnPrefix; a
            // duplicate member throws.
            _baseNamesForProp.Add(member, tableName);
        }

        public static void ModuleRegisterTablePrefixByNamespace(Type tp, string prefix)
        {
            // Module types kept in a ".Modularity" namespace register the prefix for the parent
            // namespace; for example "App.Sales.Modularity" becomes "App.Sales". A null type
            // registers under an empty namespace.
            string ns = tp?.Namespace ?? string.Empty;

            if (!string.IsNullOrEmpty(ns) & ns.EndsWith(".Modularity", StringComparison.Ordinal))
            {
                ns = ns.Replace(".Modularity", "");
            }

            // The indexer overwrites any earlier prefix for the namespace, so the last
            // registration wins.
            _tablePrefixByNameSpace[ns] = prefix;
        }

        public static void ModuleRegisterToAuditByNamespace(Type tp, bool doAudit)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }
            string ns = tp.Namespace;

            // Same ".Modularity" stripping as for prefixes, so a module's audit flag covers the
            // namespace of its entities.
            if (ns.EndsWith(".Modularity", StringComparison.Ordinal))
            {
                ns = ns.Replace(".Modularity", "");
            }

            _moduleToAudit[ns] = doAudit;
        }

        public static void ModuleRegisterToAuditEntity(Type tp, bool doAudit)
        {
            // Overwrites any earlier flag for the type; this per-type flag takes precedence over
            // namespace flags in IsEntityAudited.
            _typesToAudit[tp] = doAudit;
        }

        public static IFluentAudit<T> ModuleRegisterToAuditEntity<T>()
        {
            // Recording the type as explicit makes AuditIfNeeded skip it later, since Envers is
            // configured for it right here.
            _typesToAuditExplicitlyDefined.Add(typeof(T));
            ModuleRegisterToAuditEntity(typeof(T), true);
            return ConfigImplicitAudit<T>(IocContainer.
                                                 GetAll<IAuditConfigurationTuner>());
        }

        public static void ModuleRegisterToNOTAuditEntity<T>()
        {
            ModuleRegisterToAuditEntity(typeof(T), false);
        }

        static IFluentAudit<T> ConfigImplicitAudit<T>(IEnumerable<IAuditConfigurationTuner> tuners)
        {
            // Gets the Envers fluent configuration from the IoC container, then lets every tuner
            // adjust the audit for T. RegisterAudits finds this method by name via reflection, so
            // its name, static non-public binding and single parameter must stay as they are.
            var audit = IocContainer.Get<FluentConfiguration>().Audit<T>();

            foreach (var gn in tuners)
            {
                gn.TuneAuditConfig<T>(audit);
            }

            return audit;
        }

        public static IFluentAudit<T> ExcludeProperty<T>(this IFluentAudit<T> fluentAudit,
            Expression<Func<T, object>> property)
        {
            if (fluentAudit == null) throw new ArgumentNullException(nameof(fluentAudit));
            
            // Excludes the property in Envers and also records it locally, so other code can see
            // the exclusion through _typesPropertiesToExcludeFromAudit.
            fluentAudit.Exclude(property);
            AddPropertyExcludedFromAudit(property);
            return fluentAudit;
        }
        public static IFluentAudit<T> ExcludeProperty<T>(this IFluentAudit<T> fluentAudit,
            string property)
        {
            if (fluentAudit == null) throw new ArgumentNullException(nameof(fluentAudit));

            fluentAudit.Exclude(property);
            AddPropertyExcludedFromAudit<T>(property);
            return fluentAudit;
        }

        public static IFluentAudit<T> ExcludePropertyForCombination<T>(this IFluentAudit<T> fluentAudit,
            Expression<Func<T, object>> property)
        {
            // Only the local record is updated; Envers is not told to exclude the property.
            AddPropertyExcludedFromAudit(property);
            return fluentAudit;
        }


        public static IFluentAudit<T> ExcludePropertyForCombination<T>(this IFluentAudit<T> fluentAudit,
            string property)
        {
            AddPropertyExcludedFromAudit<T>(property);
            return fluentAudit;
        }

        public static void AddPropertyExcludedFromAudit(Type tp, string propertyName)
        {
            AddPropertyToDictImpl(tp, propertyName, _typesPropertiesToExcludeFromAudit);
        }

        public static void AddPropertyExcludedFromAudit<T>(string propertyName)
        {
            AddPropertyExcludedFromAudit(typeof(T), propertyName);
        }

        public static void AddPropertyExcludedFromAudit<T>(Expression<Func<T, object>> property)
        {
            // The expression is reduced to a property name by BasePropertyHelper before it is
            // stored.
            AddPropertyExcludedFromAudit<T>(BasePropertyHelper.GetPropertyName(property));
        }

        /// <summary>
        /// When set, this action replaces the default revision entity setup in
        /// RegisterRevisionDataListener; a later registration replaces an earlier one.
        /// </summary>
        private static Action _revisionDataReg = null;
        public static void ModuleRegisterRevisionListener(Action regf)
        {
            _revisionDataReg = regf;
        }

        public static void ExcludePropertyFromSByCheckPath<TEntity, TProperty>(
            this Impl.CustomizersImpl.ClassCustomizer<TEntity> _, Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            ExcludePropertyFromSByCheckPath(property);
        }

        public static void ExcludePropertyFromSByCheckPath<TEntity, TProperty>(
            this Impl.CustomizersImpl.ComponentCustomizer<TEntity> _, Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            ExcludePropertyFromSByCheckPath(property);
        }

        public static void ExcludePropertyFromSByCheckPath<TEntity, TProperty>(
            this Impl.CustomizersImpl.UnionSubclassCustomizer<TEntity> _, Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            ExcludePropertyFromSByCheckPath(property);
        }

        public static void ExcludePropertyFromSByCheckPath<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            var member = TypeExtensions.DecodeMemberAccessExpressionOf(property);
            // Stored under TEntity and the member's simple name, not under the member's declaring
            // type.
            AddPropertyToDictImpl(typeof(TEntity), member.Name, _typesPropertiesToExcludeFromSBy);
        }

        public static void ExcludePropertyFromDirtyCheck(Type entityType, string propertyName)
        {
            AddPropertyToDictImpl(entityType, propertyName, _typesPropertiesToExcludeFromDirtyCheck);
        }

        private static void AddPropertyToDictImpl(Type tp, string propertyName, Dictionary<Type, List<string>> dict)
        {
            List<string> propertiesList;
            // Creates the list on first use; a name already present for the type is not added
            // again.
            if (dict.TryGetValue(tp, out propertiesList))
            {
                if(!propertiesList.Contains(propertyName))
                {
                    propertiesList.Add(propertyName);
                }
            }
            else
            {
                dict.Add(tp, new List<string> { propertyName });
            }
        }

        #endregion

        #region PUBLIC методы извлечения конфигурации для конкретного класса

        public static bool IsEntityAudited(Type tp)
        {
            if (tp == null)
            {
                throw new ArgumentNullException("tp");
            }

            // SByActual types are never audited, whatever the type or namespace flags say.
            if (IsSByActual(tp))
            {
                return false;
            }

            if (_typesToAudit.ContainsKey(tp))
            {
                return _typesToAudit[tp];
            }

            if (_moduleToAudit.ContainsKey(tp.Namespace))
            {
                return _moduleToAudit[tp.Namespace];
            }

            // The prefix match uses ordinal comparison and takes the first key in dictionary
            // enumeration order. For example, "App.Sales" registered true makes "App.Sales.Orders"
            // audited.
            string startsWithNamespace = _moduleToAudit
                .Keys
                .FirstOrDefault(x => tp.Namespace.StartsWith(x, StringComparison.Ordinal));
            if (!string.IsNullOrEmpty(startsWithNamespace))
            {
                return _moduleToAudit[startsWithNamespace];
            }

            return false;
        }

        static readonly List<Type> _toAudit = new List<Type>();

        internal static void AuditIfNeeded(Type t)
        {
            // Only types audited by convention are queued; explicitly registered ones were
            // configured already.
            if (IsEntityAudited(t) && !_typesToAuditExplicitlyDefined.Contains(t))
            {
                _toAudit.Add(t);
            }
        }

        internal static void RegisterAudits()
        {
            // The revision entity or custom listener is set up before any entity is configured for
            // audit.
            RegisterRevisionDataListener();
            var tuners = IocContainer.GetAll<IAuditConfigurationTuner>();
            var configAudit = typeof(MappingConvention).GetMethod(nameof(ConfigImplicitAudit), BindingFlags.NonPublic | BindingFlags.Static);
            foreach (var t in _toAudit)
            {
                // ConfigImplicitAudit is generic, so it is closed over each queued type at run
                // time and called with the shared tuner list.
                configAudit.MakeGenericMethod(t).Invoke(null, new object[] { tuners });
            }
        }

        private static void RegisterRevisionDataListener()
        {
            if (_revisionDataReg == null)
            {
                IocContainer
                              .Get<FluentConfiguration>()
                              .SetRevisionEntity<RevisionDataDef>(e => e.Id, e => e.RevisionDateTime, new RevisionListener());
            }
            else
            {
                _revisionDataReg();
            }
        }

        internal static void RegisterDirtyStateCheck()
        {
            // Only types with an explicit table name are visited; the array is taken once and
            // reused by both loops.
            var types = _tableNames.Select(t => t.Key).ToArray();

            foreach (var tuner in IocContainer.GetAll<IDirtyStateCheckTuner>())
            {
                foreach (var type in types)
                {
                    // Every tuner is initialised for every type before the attribute-based
                    // exclusions are added.
                    tuner.Initialize(type);
                }
            }

            // Properties marked with SkipDirtyStateCheckAttribute are added to the dirty-check
            // exclusions by name.
            foreach (var type in types.Where(e => e.GetProperties().Any(p => p.GetCustomAttribute<SkipDirtyStateCheckAttribute>() != null)))
            {
                foreach (var propertyInfo in type.GetProperties().Where(p => p.GetCustomAttribute<SkipDirtyStateCheckAttribute>() != null))
                {
                    ExcludePropertyFromDirtyCheck(type, propertyInfo.Name);
                }
            }
        }

        internal static string ToColumnNameUnderscore(this PropertyPath ppath)
        {
            // The prefix is the base name registered for the previous path (BasePropName) or its
            // ToColumnName, and only the last member is
            // joined with an underscore.
            return ppath.PreviousPath != null
                       ? ColumnPrefix(ppath.PreviousPath) + "_" + ppath.LocalMember.Name
                       : ppath.LocalMember.Name;
        }

        /// <summary>A component's registered base name follows the prefix of the component holding it
        /// (RINT_RT, INT_RT), so one component type held twice in a table gets distinct columns.</summary>
        private static string ColumnPrefix(PropertyPath ppath) =>
            _baseNamesForProp.TryGetValue(ppath.LocalMember, out var baseName)
                ? (ppath.PreviousPath != null ? ColumnPrefix(ppath.PreviousPath) + "_" : "") + baseName
                : ppath.ToColumnName();

        /// <summary>
        /// The HiLo increment is chosen by identifier type: long gives 100, int gives 50, short
        /// gives 10. Any other type throws NotSupportedException.
        /// </summary>
        public static int GetHiLoIncrementSize(Type type)
        {
            if (typeof(long) == type)
            {
                return 100;
            }
            if (typeof(int) == type)
            {
                return 50;
            }
            if (typeof(short) == type)
            {
                return 10;
            }

            throw new NotSupportedException();
        }
        #endregion
    }
}
