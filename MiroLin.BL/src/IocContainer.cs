/*
 * Wraps a Castle Windsor container in static methods so business code can resolve, enumerate and
 * release components without holding the container. Instance and FactoryContainer are assigned
 * internally and must be set before use, and every resolution goes through the typed factory taken
 * from FactoryContainer. The type-based Get overloads check each type's lifestyle, and when every
 * handler is bound to a web request or thread they return instances through PerUsageOperationCache
 * instead of the factory. The other helpers inspect Windsor's call-context scope by reflection,
 * unwrap DynamicProxy objects and collect action observers for an entity type.
 */
using MiroLin.BL.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using Castle.DynamicProxy;
using Castle.Windsor;
using System.Web;
using MiroLin.Tools;
using System.Reflection;
using Castle.Facilities.AspNet.SystemWeb;
using Castle.MicroKernel;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Lifestyle.Scoped;
using MiroLin.BL.ActionContext;

namespace MiroLin.BL
{
    /// <summary>
    /// Обеспечивает получение объектов из DI-контейнера BL.
    /// </summary>
    public static class IocContainer
    {
        /// <summary>
        /// Per-thread switch, false by default on each thread. When it is true, both type-based Get
        /// overloads skip PerUsageOperationCache and call the factory directly.
        /// </summary>
        [ThreadStatic]
        internal static bool IsWoCache;

        /// <summary>
        /// Holds the factory taken from FactoryContainer, or the one assigned through the Factory
        /// setter.
        /// </summary>
        static private ITypedFactory _factory;

        public static IWindsorContainer Instance { get; internal set; }

        /// <summary>
        /// Dereferences Instance, so this throws NullReferenceException until Instance has been
        /// assigned.
        /// </summary>
        public static IKernel Kernel { get { return Instance.Kernel; } }

        public static IDisposable BeginScope()
        {
            return Instance.BeginScope();
        }

        public static IDisposable RequireScope()
        {
            return Instance.RequireScope();
        }
        public static bool IsScopeActive()
        {
            // Reads the private cache field of the current call-context scope, then that object's
            // own cache field. With no current scope, or a null outer field, GetCacheField returns
            // null, so the result is false. It is true only when the inner value is non-null.
            return GetCacheField(GetCacheField(CallContextLifetimeScope.ObtainCurrentScope())) != null;
        }

        public static Lazy<FactoryContainer> FactoryContainer { get; internal set; }

        public static ITypedFactory Factory
        {
            get
            {
                // The first read forces the Lazy FactoryContainer, and later reads reuse the
                // stored factory. If TypedFactory is null, null is stored and the next read asks
                // FactoryContainer again.
                var res = _factory ?? FactoryContainer.Value.TypedFactory;
                _factory = res;
                return res;
            }
            internal set
            {
                // Replaces the factory for all later resolutions without touching
                // FactoryContainer.
                _factory = value;
            }
        }


        public static IUserLocalization GetUserLocalization()
        {
            // Resolves the component registered under the name UserSession and returns it typed as
            // IUserLocalization.
            return Get<IUserLocalization>("UserSession");
        }

        /// <summary>
        /// Определяет, есть ли в контейнере зарегистрированный сервис/компонент с указанным типом.
        /// </summary>
        /// <param name="componentType">Тип сервиса/компонента.</param>
        /// <returns></returns>
        public static bool HasImplementationFor(Type componentType)
        {
            return Kernel.HasComponent(componentType);
        }

        /// <summary>
        /// Определяет, есть ли в контейнере зарегистрированный сервис/компонент с указанным именем.
        /// </summary>
        /// <param name="componentName">Имя сервиса/компонента.</param>
        /// <returns></returns>
        public static bool HasImplementationWithName(string componentName)
        {
            return Kernel.HasComponent(componentName);
        }

        /// <summary>
        /// Метод для получения сервисов по имени.
        /// </summary>
        /// <param name="componentName">Имя сервиса/компонента.</param>

        public static T Get<T>(string componentName)
        {
            // Name-based resolution never goes through PerUsageOperationCache, whatever IsWoCache
            // or the lifestyle is.
            return Factory.Create<T>(componentName);
        }


        /// <summary>
        /// Метод для получения сервисов по типу.
        /// </summary>
        /// <param name="componentType">Тип сервиса/компонента.</param>
        public static object Get(Type componentType)
        {
            if (componentType == null)
                throw new ArgumentNullException("componentType");

            // The thread flag is checked first, then the lifestyle check. Cached instances are
            // stored under the type's FullName.
            if (IsWoCache || !_canCacheImplBePerUsageOperation(componentType))
                return Factory.Create(componentType);
            else
                return PerUsageOperationCache.GetValueCached<object>(componentType.FullName, () => Factory.Create(componentType));
        }

        /// <summary>
        /// True only when every handler registered for the type has a lifestyle bound to a web
        /// request or a thread, so caching per usage operation cannot outlive that lifestyle. The
        /// lambda is passed to CacheHelper.MemoizeGlobal under the key
        /// IocContainer#_canCacheImplBePerUsageOperation.
        /// </summary>
        private static readonly Func<Type, bool> _canCacheImplBePerUsageOperation = CacheHelper.MemoizeGlobal<Type, bool>((tp) =>
        {
            // Equals compares exact types, so a subclass of ThreadLifeStyleConfigurer does not
            // count as the thread configurer.
            var isThreadLS = LifeStyleConfigurer.Instance != null && LifeStyleConfigurer.Instance.GetType().Equals(typeof(ThreadLifeStyleConfigurer));

            var kernelHandlers = Kernel.GetHandlers(tp);
            // A type with no handlers is an error here, so type-based Get on an unregistered type
            // throws BLException.
            if (kernelHandlers.Length == 0)
                throw new BLException("Container type " + tp.FullName + " doesn't have any handler");

            // Each handler must pass one of three tests. The first is a custom lifestyle whose
            // name contains HybridPerWebRequestPerThreadLifestyleManager. The second, without the
            // thread configurer, is Scoped with WebRequestScopeAccessor. The third, with the
            // thread configurer, is Thread. For example, one transient handler fails all three, so
            // that type is never cached.
            return kernelHandlers.All(x =>
                x.ComponentModel.LifestyleType == LifestyleType.Custom &&
                x.ComponentModel.CustomLifestyle.Name.Contains("HybridPerWebRequestPerThreadLifestyleManager")
                ||
                !isThreadLS && x.ComponentModel.LifestyleType == LifestyleType.Scoped && (Type)x.ComponentModel.ExtendedProperties["castle.scope-accessor-type"] == typeof(WebRequestScopeAccessor)
                ||
                isThreadLS && x.ComponentModel.LifestyleType == LifestyleType.Thread
            );
        }, "IocContainer#" + nameof(_canCacheImplBePerUsageOperation), true);

        /// <summary>
        /// Метод для получения сервисов по типу.
        /// </summary>
        public static T Get<T>()
        {
            // Same choice as Get(Type). The cached path goes through
            // PerUsageOperationCache.GetImpl<T>, and the uncached path goes through GetImpl below.
            if (IsWoCache || !_canCacheImplBePerUsageOperation(typeof(T)))
                return GetImpl<T>();
            else
                return PerUsageOperationCache.GetImpl<T>();
        }

        /// <summary>
        /// Always resolves straight through the factory, with no cache check.
        /// </summary>
        internal static T GetImpl<T>()
        {
            return Factory.Create<T>();
        }

        /// <summary>
        /// Метод для получения всех сервисов указанного типа.
        /// </summary>
        public static IEnumerable<T> GetAll<T>()
        {
            return Factory.CreateAll<T>();
        }

        public static IEnumerable GetAll(Type componentType)
        {
            return Factory.CreateAll(componentType);
        }
        

        /// <summary>
        /// Метод для освобождения сервиса из контейнера. Вызов необходим только для
        /// типов с атрибутом Transient (временные типы), в прочих случаях контейнер
        /// сам освобождает сервисы.
        /// </summary>
        /// <param name="obj">Объект для освобождения ресурсов.</param>
        /// <remarks></remarks>
        public static void Release(object obj)
        {
            Factory.Release(obj);
        }

        /// <summary>
        /// Метод для безопасного использования сервиса из контейнера (сервис автоматически освобождается после выполнения метода).
        /// </summary>
        /// <param name="action">Выполняемый метод.</param>
        public static void UseObjectOfType<T>(Action<T> action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            // The instance comes from Get<T>, so it may be a per-usage cached one. Release in
            // finally runs even when the action throws.
            var obj = Get<T>();
            try
            {
                action(obj);
            }
            finally
            {
                Release(obj);
            }
        }

        /// <summary>
        /// Метод для безопасного использования сервиса из контейнера (сервис автоматически освобождается после выполнения метода).
        /// </summary>
        /// <param name="action">Выполняемый метод.</param>
        public static void UseObjectOfType<T, TP>(Action<T, TP> action, TP prm)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            var obj = Get<T>();
            try
            {
                action(obj, prm);
            }
            finally
            {
                Release(obj);
            }
        }

        /// <summary>
        /// Метод для безопасного использования сервиса из контейнера (сервис автоматически освобождается после выполнения метода).
        /// </summary>
        /// <param name="func">Выполняемая функция.</param>
        /// <returns>Результат выполнения функции.</returns>
        public static TResult UseObjectOfType<T, TResult>(Func<T, TResult> func)
        {
            if (func == null)
                throw new ArgumentNullException("func");

            var obj = Get<T>();
            try
            {
                // Release in finally runs before the result reaches the caller, and it also runs
                // when func throws.
                return func(obj);
            }
            finally
            {
                Release(obj);
            }
        }
        /// <summary>
        /// Метод для безопасного использования сервиса из контейнера (сервис автоматически освобождается после выполнения метода).
        /// </summary>
        /// <param name="func">Выполняемая функция.</param>
        /// <returns>Результат выполнения функции.</returns>
        public static TResult UseObjectOfType<T, TP, TResult>(Func<T, TP, TResult> func, TP prm)
        {
            if (func == null)
                throw new ArgumentNullException("func");

            var obj = Get<T>();
            try
            {
                return func(obj, prm);
            }
            finally
            {
                Release(obj);
            }
        }


        public static IEnumerable<IHandler> GetAssignableHandlers(Type service)
        {
            return Kernel.GetAssignableHandlers(service);
        }

        public static object UnProxy(object proxy)
        {
            var accessor = proxy as IProxyTargetAccessor;
            // Castle DynamicProxy objects expose their target through IProxyTargetAccessor.
            // Anything else, null included, is returned unchanged.
            return accessor == null ? proxy : accessor.DynProxyGetTarget();
        }
        
        /// <summary>
        /// Возвращает список наблюдателей действий для указанного типа сущности.
        /// </summary>
        public static IList<object> GetActionContextObserver(Type entityType)
        {
            if (entityType == null) throw new ArgumentNullException(nameof(entityType));
            // TKey, the single argument of the IEntity<TKey> that entityType implements, is taken
            // as the key type. For Order implementing IEntity<int>, the closed interface below is
            // IActionObserver<Order,int>.
            var primaryKeyType = entityType.GetImplementedGenericInterface(typeof(IEntity<>)).GetGenericArguments()[0];

            var observerInterface = typeof(IActionObserver<,>);
            var closedObserverInterface = observerInterface.MakeGenericType(entityType, primaryKeyType);
            var list = new List<object>();
            // Each assignable handler contributes at most one object. Its services are tried in
            // order, and the first that resolves to a non-null item is kept.
            foreach (var inputHandler in GetAssignableHandlers(closedObserverInterface))
            {

                foreach (var serviceType in inputHandler.ComponentModel.Services)
                {
                    Type implement = null;

                    if (serviceType.IsInterface && serviceType.IsGenericType)
                    {
                        var argsTypes = serviceType.GetGenericArguments();
                        // A null FullName means the argument is still a type parameter, so the
                        // service is an open generic type.
                        if (argsTypes[0].FullName == null)
                        {
                            // The open IActionObserver<,> service itself is skipped, and the
                            // handler's next service is tried.
                            if (serviceType.GetGenericTypeDefinition() == observerInterface)
                                continue;


                            foreach (var l in list)
                            {
                                l.GetType().IsGenericInterfaceImplementation(serviceType);
                            }

                            // Only two-parameter services are closed over the entity and key
                            // types. For other arities, implement stays null and the open service
                            // type itself is passed to Get.
                            switch (argsTypes.Length)
                            {
                                case 2:
                                    //check args type for compliance to action
                                    if (!IsCorrectGenericArgumentType(serviceType, entityType, 0) || !IsCorrectGenericArgumentType(serviceType, primaryKeyType, 1))
                                        continue;
                                    // For example, an open service IFoo<,> with entity Order and
                                    // key int becomes IFoo<Order,int>.
                                    implement = serviceType.MakeGenericType(entityType, primaryKeyType);
                                    break;
                            }
                        }
                    }

                    object item = null;
                    try
                    {
                        // Both branches go through Get(Type), so the lifestyle check and per-usage
                        // cache apply. Any exception from resolution is swallowed and leaves item
                        // null, and the loop moves on to the next service.
                        item = implement == null ? Get(serviceType) : Get(implement);

                    }
                    catch (Exception)
                    {}

                    
                    if (item != null)
                    {
                        list.Add(item);
                        // Leaving after the first resolved service keeps a handler from being
                        // added twice under different service types.
                        break;
                    }
                }
            }

            // The list is empty when no handler matched or every resolution failed.
            return list;
        }

        /// <summary>
        /// Checks argType against every constraint on the generic parameter at argIndex of type. A
        /// parameter with no constraints accepts any argument.
        /// </summary>
        private static bool IsCorrectGenericArgumentType(Type type, Type argType, int argIndex)
        {
            var constraints = type.GetGenericArguments()[argIndex].GetGenericParameterConstraints();
            bool foundCorrectAction = constraints.Length == 0;

            foreach (var generic in constraints)
            {
                // An interface constraint needs argType to implement it, or for a generic
                // interface its definition. A class constraint needs argType to derive from it, or
                // for a generic class its definition. A constraint that is neither an interface
                // nor a class fails.
                foundCorrectAction =
                generic.IsInterface &&
                    (!generic.IsGenericType && argType.IsImplementInterface(generic) || generic.IsGenericType && argType.IsGenericInterfaceImplementation(generic.GetGenericTypeDefinition())) ||
                    generic.IsClass &&
                    (!generic.IsGenericType && argType.IsSubclassOf(generic) || generic.IsGenericType && argType.IsGenericSubclassLike(generic.GetGenericTypeDefinition()));
                // The first failing constraint ends the loop with false. For example, TEntity :
                // IEntity, IAudited with an argType implementing only IEntity returns false at
                // IAudited.
                if (!foundCorrectAction)
                    break;
            }

            return foundCorrectAction;
        }

        internal static object GetCacheField(object owner)
        {
            if (owner == null)
                return null;

            // A null owner returns null without reflection. Otherwise the non-public instance
            // field named cache is read from the owner's runtime type.
            return TypeReflection.GetFieldOrRaise(owner.GetType(), "cache", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
