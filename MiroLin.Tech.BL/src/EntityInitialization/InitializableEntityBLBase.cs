using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityInitialization
{
    /// <summary>
    /// Base of the entity initializers: works out whether the entity is new and which of its properties changed
    /// (component properties as "Component.Property"), then fills the defaults in InitializeImpl.
    /// </summary>
    public abstract class InitializableEntityBLBase<T, TId> : IInitializableEntityBL<T, TId>
        where T : class, IEntity<TId>
        where TId : IEquatable<TId>
    {
        public virtual void Initialize(T entity, bool? isEntityTransient = default)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            var session = new Lazy<ISessionHelper>(IocContainer.Get<ISessionHelper>);
            var transient = isEntityTransient ?? entity.IsTransient();
            InitializeImpl(entity, transient, InitializableBLHelper.GetDirtyProperties(session, transient, entity));
        }

        protected abstract void InitializeImpl(T entity, bool isEntityTransient, IList<string> dirtyProps);
    }

    /// <summary>
    /// Decides which properties an initializer (re)fills. A property is filled when it holds its default value (or one
    /// of the values that count as unset), or when a property it follows changed while the property itself was left
    /// as it was. Properties listed to skip are never filled.
    /// </summary>
    public static class InitializableBLHelper
    {
        /// <summary>The changed properties of a stored entity (none for a new one: nothing changed yet).</summary>
        public static IList<string> GetDirtyProperties<T>(Lazy<ISessionHelper> session, bool isEntityTransient, T entity) where T : class
        {
            if (isEntityTransient || entity == null)
                return new List<string>();
            return session.Value.GetDirtyPropNames(entity).ToList();
        }

        /// <summary>propNames[0] is the property; the others are properties it follows.</summary>
        public static bool IsPropertyToBeInitialized<TValue>(TValue value, string[] propNames, bool isEntityTransient, IList<string> dirtyProps,
            TValue defaultValue = default, string[] skipInitializationForProps = null) =>
            IsDependentPropertyToBeInitialized(value, propNames, Array.Empty<string>(), isEntityTransient, dirtyProps, new[] { defaultValue }, skipInitializationForProps);

        public static bool IsPropertyToBeInitialized<TValue>(TValue value, string propName, bool isEntityTransient, IList<string> dirtyProps,
            TValue defaultValue = default, string[] skipInitializationForProps = null) =>
            IsPropertyToBeInitialized(value, new[] { propName }, isEntityTransient, dirtyProps, defaultValue, skipInitializationForProps);

        public static bool IsDependentPropertyToBeInitialized<TValue>(TValue value, string propName, string dependsOnProp, bool isEntityTransient,
            IList<string> dirtyProps, TValue defaultValue = default, string[] skipInitializationForProps = null) =>
            IsDependentPropertyToBeInitialized(value, new[] { propName }, new[] { dependsOnProp }, isEntityTransient, dirtyProps, new[] { defaultValue }, skipInitializationForProps);

        /// <summary>propNames[0] is the property; the other names and dependsOnProps are the properties it follows.</summary>
        public static bool IsDependentPropertyToBeInitialized<TValue>(TValue value, string[] propNames, string[] dependsOnProps, bool isEntityTransient,
            IList<string> dirtyProps, TValue[] unsetValues, string[] skipInitializationForProps = null)
        {
            var prop = propNames[0];
            if (skipInitializationForProps != null && skipInitializationForProps.Contains(prop))
                return false;
            if ((unsetValues ?? new[] { default(TValue) }).Any(d => Equals(value, d)))
                return true;
            var dirty = dirtyProps ?? Array.Empty<string>();
            return !isEntityTransient && !dirty.Contains(prop) && propNames.Skip(1).Concat(dependsOnProps).Any(dirty.Contains);
        }
    }
}
