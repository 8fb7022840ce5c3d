/*
 * Changes an entity's navigation properties by name through reflection. The property is found by
 * exact, case-sensitive name. The referenced entity is fetched as a proxy from the repository for
 * the property's type, or for its first generic argument when the property is a collection. That
 * repository is created through the typed factory and released right afterwards. Collections are
 * edited by invoking their own Add or Remove method, while single-valued properties are assigned
 * directly, or set to null when deleting.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.OData.Controllers.Helpers
{
    public class ReferenceManager : IReferenceManager
    {
        private readonly ITypedFactory _factory;

        public ReferenceManager(ITypedFactory factory)
        {
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        public void CreateRef<TEntity, TId>(TEntity entity, string navigationProperty, object key)
            where TEntity : IEntity<TId>
        {
            var propInfo = GetPropertyInfo<TEntity>(navigationProperty);
            // Any property type implementing IEnumerable counts as a collection, and its first
            // generic type argument is then taken as the element type.
            var isEnumerable = typeof(IEnumerable).IsAssignableFrom(propInfo.PropertyType);
            var dependentEntityProxy = GetDependentEntityProxy(key, propInfo, isEnumerable);
            if (isEnumerable)
                EditCollection(entity, propInfo, dependentEntityProxy, EditCollectionOperation.Add);
            else
                SetPropertyValue(entity, propInfo, dependentEntityProxy);
        }

        private object GetDependentEntityProxy(object key, PropertyInfo propInfo, bool isEnumerable)
        {
            object result;
            var repositoryType = TypeExtentions.GetRepositoryType(isEnumerable
                ? propInfo.PropertyType.GenericTypeArguments[0]
                : propInfo.PropertyType);
            object repository = null;
            // The finally releases the repository even if GetProxy throws; the null check skips
            // the release when Create itself failed.
            try
            {
                repository = _factory.Create(repositoryType);
                // GetProxy is looked up by name on the repository type and invoked with the key
                // object exactly as received.
                result = repositoryType.GetMethodOrRaise("GetProxy").Invoke(repository, new object[] { key });
            }
            finally
            {
                if (repository != null)
                    _factory.Release(repository);
            }
            return result;
        }

        public void DeleteCollectionRef<TEntity, TId>(TEntity entity, string navigationProperty, object key)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            var propInfo = GetPropertyInfo<TEntity>(navigationProperty);
            var dependentEntityProxy = GetDependentEntityProxy(key, propInfo, true);
            EditCollection(entity, propInfo, dependentEntityProxy, EditCollectionOperation.Remove);
        }

        public void DeletePropertyRef<TEntity, TId>(TEntity entity, string navigationProperty)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            var propInfo = GetPropertyInfo<TEntity>(navigationProperty);
            SetPropertyValue(entity, propInfo, null);
        }

        private static void SetPropertyValue<TEntity>(TEntity entity, PropertyInfo propInfo,
            object dependentEntity)
        {
            propInfo.SetValue(entity, dependentEntity);
        }

        private static void EditCollection<TEntity>(TEntity entity, PropertyInfo propInfo,
            object dependentEntity, EditCollectionOperation operation)
        {
            var collection = propInfo.GetValue(entity);
            // A null collection is not created here; the caller gets an exception instead.
            if (collection == null)
                throw new InvalidOperationException($"Collection property \"{propInfo.Name}\" cannot be null");
            var type = propInfo.PropertyType;
            string methodName;
            switch (operation)
            {
                case EditCollectionOperation.Add:
                    methodName = "Add";
                    break;
                case EditCollectionOperation.Remove:
                    methodName = "Remove";
                    break;
                default:
                    throw new InvalidOperationException($"EditCollection operation is not supported");
            }
            // Interface types go through a helper that searches inherited interfaces, because
            // Type.GetMethod on an interface does not return members of its base interfaces. For
            // an IList<T> property, for example, Add is declared on ICollection<T>.
            var method = type.IsInterface
                    ? type.GetInterfaceMethodFlattenHierarchy(methodName)
                    : type.GetMethod(methodName,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)
                ;
            if (method == null)
                throw new InvalidOperationException($"Method {methodName} was not found in type {type}");
            method.Invoke(collection, new[] { dependentEntity });
        }

        private static PropertyInfo GetPropertyInfo<TEntity>(string navigationProperty)
        {
            return typeof(TEntity)
                .GetPublicInstanceProperties()
                .Single(e => string.Equals(e.Name, navigationProperty, StringComparison.Ordinal))
            ;
        }

        private enum EditCollectionOperation : byte
        {
            Add,
            Remove,
        }
    }
}
