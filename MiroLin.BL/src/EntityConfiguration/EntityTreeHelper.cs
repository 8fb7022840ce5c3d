/*
 * Keeps static registries of entity properties to leave out when entity trees are walked, and
 * answers queries against them. The Exclude methods extend NHibernate's ClassCustomizer (one
 * extends Type). They take a lambda such as x => x.Prop and turn it into a key: a (type, member
 * name) pair, a root-id#path string, or a type/flag pair. Each key is added once, so the first
 * registration wins. The Is methods look keys up, mostly for both ReflectedType and DeclaringType,
 * through the shared IsExcludedFromTree; IsExcludedAsInverseTrue asks NHibernate collection
 * metadata instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Persister.Collection;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace MiroLin.BL.EntityConfiguration
{
    public static class EntityTreeHelper
    {
        /// <summary>
        /// True only when NHibernate has an inverse one-to-many collection under the role
        /// PropertyRealEntityType.FullName + "." + PropertyName of the parent path, and property's
        /// type equals that PropertyRealEntityType. Example: an inverse role Order.Lines and a
        /// property typed Order gives true; a non-inverse collection, or a property of another
        /// type, gives false.
        /// </summary>
        public static bool IsExcludedAsInverseTrue(PropertyPathInfo parentPropertyPathInfo, PropertyInfo property)
        {
            if (parentPropertyPathInfo is null || property is null)
            {
                return false;
            }

            var parentP = parentPropertyPathInfo;

            // A parent whose type fails the IEnumerable check returns false before the session
            // factory is asked.
            if (!parentP.PropertyType.IsImplementInterface(typeof(IEnumerable)))
            {
                return false;
            }

            // The role name follows NHibernate's EntityFullName.PropertyName convention; metadata
            // that is not a OneToManyPersister, including null, returns false.
            var accessor = IocContainer.Get<ISessionHelper>().SessionFactory
                .GetCollectionMetadata(parentP.PropertyRealEntityType.FullName + "." + parentP.PropertyName);
            if (!(accessor is OneToManyPersister collection))
            {
                return false;
            }

            // Exclude for collection of THIS entity
            var isInverse = collection.IsInverse;
            var isSameType = parentP.PropertyRealEntityType == property.PropertyType;

            return isInverse && isSameType;
        }

        #region Exclude From Tree Conditional

        private static readonly Dictionary<(Type type, string propertyName), EntityTreeRootCategory>
            _excludedFromTreeConditional = new();

        /// <summary>
        /// Excluded only when every requested flag is among the registered flags. With QueryTree
        /// registered, a query for QueryTree matches, but the default QueryTree|EntityLoad does
        /// not, since (QueryTree|EntityLoad) &amp; QueryTree != QueryTree. A rootCategory of zero
        /// matches any registered entry. Unlike most lookups here, a null property throws.
        /// </summary>
        public static bool IsExcludedFromTreeConditional(
            PropertyInfo property,
            string propertyName,
            EntityTreeRootCategory rootCategory = EntityTreeRootCategory.QueryTree |
                                                  EntityTreeRootCategory.EntityLoad)
        {
            bool IsExcluded(Type type)
            {
                var isExcluded = IsExcludedFromTree(type, propertyName, _excludedFromTreeConditional,
                    out EntityTreeRootCategory excludedRootCategory);

                return isExcluded && (rootCategory & excludedRootCategory) == rootCategory;
            }

            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // ReflectedType is checked before DeclaringType, so an entry for either the type the
            // property was obtained from or the type declaring it matches; propertyName, not
            // property.Name, forms the key.
            return IsExcluded(property.ReflectedType) || IsExcluded(property.DeclaringType);
        }

        private static void ExcludedFromTreeConditionalImpl<T, TProperty>(
            Expression<Func<T, TProperty>> propertyExpr,
            EntityTreeRootCategory rootCategory)
            where T : class
        {
            // Only a direct member access is accepted; for x => x.A.B the member is B and its
            // object type is the type of A.
            if (!(propertyExpr.Body is MemberExpression memberExpr))
            {
                throw new ArgumentException($"{nameof(propertyExpr)}.Body is NOT MemberExpression",
                    nameof(propertyExpr));
            }

            // Unlike the other registrations, this key uses the declaring type of the resolved
            // property, falling back to the expression's object type when DeclaringType is null.
            // Registering through a derived type therefore still keys the base type that declares
            // the property.
            var mappingType = TypeReflection.GetPropertyFromExpression(propertyExpr).DeclaringType
                              ?? memberExpr.Expression.Type;

            var key = (mappingType, memberExpr.Member.Name);

            // First registration wins: a later call for the same key with other categories is
            // ignored, not merged.
            if (!_excludedFromTreeConditional.ContainsKey(key))
            {
                _excludedFromTreeConditional.Add(key, rootCategory);
            }
        }

        public static void ExcludeFromTreeConditional<T, TProperty>(
            this Type _,
            Expression<Func<T, TProperty>> property,
            EntityTreeRootCategory rootCategory = EntityTreeRootCategory.QueryTree | EntityTreeRootCategory.EntityLoad)
            where T : class
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            ExcludedFromTreeConditionalImpl(property, rootCategory);
        }

        #endregion

        #region Exclude Alway From Tree for some usages

        private static readonly Dictionary<(Type type, string propertyName), EntityTreeUsageCategory>
            _excludedFromTreeUsage = new();

        public static void ExcludeFromTreeAlwaysForUsage<TEntity, TProperty>(
            this ClassCustomizer<TEntity> _,
            Expression<Func<TEntity, TProperty>> property,
            EntityTreeUsageCategory usage)
            where TEntity : class
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            ExcludeFromTreeAlwaysForUsageImpl(property, usage);
        }

        private static void ExcludeFromTreeAlwaysForUsageImpl<TEntity, TProperty>(
            Expression<Func<TEntity, TProperty>> property,
            EntityTreeUsageCategory usage)
        {
            if (!(property.Body is MemberExpression memberExpr))
            {
                throw new ArgumentException($"{nameof(property)}.Body is NOT MemberExpression",
                    nameof(property));
            }

            // The key uses the object type in the expression: x => x.Name on a
            // ClassCustomizer<Derived> keys (Derived, "Name") even when Name is declared on a base
            // type.
            var key = (memberExpr.Expression.Type, memberExpr.Member.Name);

            if (!_excludedFromTreeUsage.ContainsKey(key))
            {
                _excludedFromTreeUsage.Add(key, usage);
            }
        }

        public static bool IsExcludedFromTreeAlwaysForUsage(PropertyInfo property, string propertyName,
            EntityTreeUsageCategory usage)
        {
            bool IsExcluded(Type type)
            {
                var isExcluded = IsExcludedFromTree(type, propertyName, _excludedFromTreeUsage,
                    out EntityTreeUsageCategory excludedUsage);

                // HasFlag needs all requested usage bits among the registered ones; a zero usage
                // matches any registered entry.
                return isExcluded && excludedUsage.HasFlag(usage);
            }

            if (property == null || string.IsNullOrEmpty(propertyName))
            {
                return false;
            }

            return IsExcluded(property.ReflectedType) || IsExcluded(property.DeclaringType);
        }

        #endregion

        #region ExcludeFromTreeAlways

        private static readonly Dictionary<(Type type, string propertyName), bool> _excludedFromTreeAlways =
            new();

        public static void ExcludeFromTreeAlways<TEntity, TProperty>(
            this ClassCustomizer<TEntity> _,
            Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            ExcludedFromTreeAlwaysImpl(property);
        }

        private static void ExcludedFromTreeAlwaysImpl<TEntity, TProperty>(
            Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            if (!(property.Body is MemberExpression memberExpr))
            {
                throw new ArgumentException($"{nameof(property)}.Body is NOT MemberExpression",
                    nameof(property));
            }


            // The stored value is always true, so the presence of the key alone means excluded.
            var key = (memberExpr.Expression.Type, memberExpr.Member.Name);

            if (!_excludedFromTreeAlways.ContainsKey(key))
            {
                _excludedFromTreeAlways.Add(key, true);
            }
        }

        public static bool IsExcludedFromTreeAlways(PropertyInfo property, string propertyName)
        {
            bool IsExcluded(Type type)
            {
                var isExcluded = IsExcludedFromTree(type, propertyName, _excludedFromTreeAlways,
                    out bool excludedOnAllRoots);
                return isExcluded && excludedOnAllRoots;
            }

            if (property == null || string.IsNullOrEmpty(propertyName))
            {
                return false;
            }

            return IsExcluded(property.ReflectedType) || IsExcluded(property.DeclaringType);
        }

        #endregion

        #region ExcludeFromTreeByRoot

        private static readonly Dictionary<string, bool> _excludedFromTreeRoot = new();

        public static void ExcludeFromTreeByRoot<TEntity, TProperty>(
            this ClassCustomizer<TEntity> _,
            Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            ExcludedFromTreeByRootImpl(property);
        }

        private static void ExcludedFromTreeByRootImpl<TEntity, TProperty>(
            Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            if (!(property.Body is MemberExpression _))
            {
                throw new ArgumentException($"{nameof(property)}.Body is NOT MemberExpression",
                    nameof(property));
            }

            // The key is "<root type id>#<property path>", with the id taken from
            // ClassesByIdRegistry, so the same path under another root entity is not excluded.
            var rootEntityType = ClassesByIdRegistry.GetIdByTypeAsStr(property.Parameters[0].Type);
            var path = property.GetPropertyPathString();
            var parentFullPath = rootEntityType + "#" + path;

            if (!_excludedFromTreeRoot.ContainsKey(parentFullPath))
            {
                _excludedFromTreeRoot.Add(parentFullPath, true);
            }
        }

        public static bool IsExcludedFromTreeWhenRootMatched(string path, string curMemberName)
        {
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(curMemberName))
            {
                return false;
            }

            // The caller's path must already carry the root id prefix, because the lookup is an
            // exact string match of path + "." + curMemberName against the stored keys.
            var parentFullPath = path + "." + curMemberName;

            var isExcludedFromTree = _excludedFromTreeRoot.TryGetValue(parentFullPath, out bool excludedFromTreeResult) &&
                                     excludedFromTreeResult;

            return isExcludedFromTree;
        }

        #endregion

        #region ExcludeFromBackRefTree

        internal static readonly ISet<BackRefTreePair> _excludedFromBackRefTree = new HashSet<BackRefTreePair>();

        /// <summary>
        /// Linear scan over the registered pairs with exact type equality, so base types do not
        /// match. A pair registered with All excludes every query, even None. Otherwise the query
        /// must be non-None and have all its flags present in the pair; the non-None test matters
        /// because HasFlag(None) would be true for any pair.
        /// </summary>
        public static bool IsExcludedFromBackRefTree(Type type, BackReferenceTree backRefTree) =>
            _excludedFromBackRefTree.Any(p =>
                p.EntityType == type &&
                (p.BackRefTree == BackReferenceTree.All ||
                 backRefTree != BackReferenceTree.None && p.BackRefTree.HasFlag(backRefTree)));

        /// <summary>
        /// Duplicate pairs collapse in the set because BackRefTreePair compares by value; a second
        /// pair with other flags for the same type is kept beside the first.
        /// </summary>
        public static void ExcludeFromBackRefTree<TEntity>(
            this ClassCustomizer<TEntity> c,
            BackReferenceTree backRefTree = BackReferenceTree.All) where TEntity : class =>
            _excludedFromBackRefTree.Add(new BackRefTreePair(typeof(TEntity), backRefTree));

        #endregion

        #region ExcludeAlwaysExceptRoot

        private static readonly Dictionary<(Type type, string propertyName), bool>
            _excludedFromTreeExpeptRoot = new();

        public static void ExcludeAlwaysExceptRoot<TEntity, TProperty>(
            this ClassCustomizer<TEntity> _,
            Expression<Func<TEntity, TProperty>> property)
            where TEntity : class
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (!(property.Body is MemberExpression memberExpr))
            {
                throw new ArgumentException($"{nameof(property)}.Body is NOT MemberExpression",
                    nameof(property));
            }

            var key = (memberExpr.Expression.Type, memberExpr.Member.Name);

            if (!_excludedFromTreeExpeptRoot.ContainsKey(key))
            {
                _excludedFromTreeExpeptRoot.Add(key, true);
            }
        }

        /// <summary>
        /// Exclude always in all nested objects, but not in root entity     
        /// </summary>
        public static bool IsExcludedFromTreeAlwaysExceptRoot(PropertyInfo property, string propertyName, int depth)
        {
            // Depth 0 is the root entity and is never excluded; at any deeper depth, a registered
            // key excludes the property.
            bool IsExcluded(Type type) =>
                !(depth == 0) &&
                IsExcludedFromTree(type, propertyName, _excludedFromTreeExpeptRoot, out bool result) && result;

            if (property == null || string.IsNullOrEmpty(propertyName))
            {
                return false;
            }

            return IsExcluded(property.ReflectedType) || IsExcluded(property.DeclaringType);
        }

        #endregion

        #region ExcludeFromTreeSearch

        private static readonly Dictionary<(Type type, string propertyName), bool> _excludedFromTreeSearch = new();

        public static void ExcludeFromTreeSearch<TEntity, TProperty>(
            this ClassCustomizer<TEntity> c,
            Expression<Func<TEntity, TProperty>> property) where TEntity : class
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            if (!(property.Body is MemberExpression memberExpr))
            {
                throw new ArgumentException($"{nameof(property)}.Body is NOT MemberExpression",
                    nameof(property));
            }

            var key = (memberExpr.Expression.Type, memberExpr.Member.Name);

            if (!_excludedFromTreeSearch.ContainsKey(key))
            {
                _excludedFromTreeSearch.Add(key, true);
            }
        }

        /// <summary>
        /// Only the given type is checked, not a ReflectedType/DeclaringType pair as in the other
        /// lookups.
        /// </summary>
        public static bool IsExcludedFromTreeSearch(Type propertyMasterType, string propertyName)
        {
            if (propertyMasterType == null || string.IsNullOrEmpty(propertyName))
            {
                return false;
            }

            var isExcludedFromTree = IsExcludedFromTree(propertyMasterType, propertyName, _excludedFromTreeSearch,
                out bool excludedFromTreeResult);

            return isExcludedFromTree && excludedFromTreeResult;
        }

        #endregion

        /// <summary>
        /// Shared lookup for the (type, name) dictionaries. For a generic type, the key with its
        /// direct base type is tried first and wins if found; then the type itself is tried. Only
        /// one base level is examined. On a miss, excludedCondition is default (false or zero
        /// flags) and false is returned.
        /// </summary>
        private static bool IsExcludedFromTree<TExcluded>(Type propertyType, string propertyName,
            IDictionary<(Type type, string propertyName), TExcluded> dic, out TExcluded excludedCondition)
        {
            excludedCondition = default;

            if (propertyType == null || dic == null || string.IsNullOrEmpty(propertyName))
            {
                return false;
            }

            (Type type, string propertyName) key;
            if (propertyType.IsGenericType)
            {
                key = (type: propertyType.BaseType, propertyName);
                if (dic.TryGetValue(key, out excludedCondition))
                {
                    return true;
                }
            }

            key = (propertyType, propertyName);
            return dic.TryGetValue(key, out excludedCondition);
        }
    }

    /// <summary>
    /// Key for back-reference exclusions. As a struct without its own equality, it compares by
    /// field values, which is what lets the HashSet drop exact duplicates.
    /// </summary>
    internal readonly struct BackRefTreePair
    {
        public Type EntityType { get; }
        public BackReferenceTree BackRefTree { get; }

        public BackRefTreePair(Type entityType, BackReferenceTree backRefTree)
        {
            EntityType = entityType;
            BackRefTree = backRefTree;
        }
    }
}
