/*
 * Sets up the Castle Windsor container for the business layer. The installer first enables typed
 * factories, Lazy<T> resolution and collection injection, then publishes the container and a
 * lazily resolved FactoryContainer through IocContainer, and only then registers services. Many
 * registrations are wrapped by Model lifestyle helpers or handed to Model.AddAllTypesRegistrator
 * and Model.AddGeneralizedTypeRegistration instead of going straight to the container. Two generic
 * service strategies decide from the first generic argument whether an open generic implementation
 * applies. TypedFactoryExtensions lets callers holding only a runtime Type reach a typed factory's
 * generic Create or CreateAll through cached late-bound delegates, and TypedFactorySelector lets a
 * single string argument to create choose a component by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.Core.Logging;
using Castle.MicroKernel;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers;
using Castle.MicroKernel.Resolvers.SpecializedResolvers;
using Castle.Windsor;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.MicroKernel.Handlers;
using MiroLin.BL.ActionContext;
using MiroLin.BL.Config;
using MiroLin.BL.DB;
using MiroLin.BL.Envers;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Filtering;
using MiroLin.BL.Logging;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Queuing;
using MiroLin.BL.Security;
using MiroLin.BL.UDF;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using MiroLin.BL.WindsorTools;
using MiroLin.Tools;
using MiroLin.BL.Modularity;
using Castle.Facilities.AspNet.SystemWeb;
using Microsoft.AspNetCore.Http;
using AutoMapper;
using MiroLin.BL.ShadowCopy;
using AutoMapper.EquivalencyExpression;
using MiroLin.BL.AutoMapper;

namespace MiroLin.BL
  {
  /// <summary>
  /// Windsor installer that performs all the registrations in one Install call.
  /// </summary>
  public class WindsorIocInstaller : IWindsorInstaller
    {
    public void Install(IWindsorContainer container, IConfigurationStore store)
      {
      if (container == null)
        throw new ArgumentNullException(nameof(container));

      // The facility must be added before the AsFactory registration below, because AsFactory
      // relies on it to generate the ITypedFactory proxy.
      container.AddFacility<TypedFactoryFacility>();

      // LazyOfTComponentLoader makes Lazy<T> resolvable for any registered T, and the resolution
      // of Lazy<FactoryContainer> a few lines down depends on this registration being made first.
      container.Register
      (
          Component.For<ILazyComponentLoader>().ImplementedBy<LazyOfTComponentLoader>()
        , Component.For<ITypedFactoryComponentSelector>().ImplementedBy<TypedFactorySelector>()
        , Component.For<ITypedFactory>().AsFactory(x => x.SelectedWith<TypedFactorySelector>())
        , Component.For<FactoryContainer>()
        , Component.For<ILogHelper>().ImplementedBy<LogHelper>().LifestyleTransient()
        , Component.For<Castle.Core.Logging.ILoggerFactory>().ImplementedBy<Logging.Log4NetFactoryEx>().LifestyleSingleton()
      );

      // Array and IEnumerable dependencies are filled with every registered implementation.
      // Passing false means an empty set of implementations does not count as satisfying such a
      // dependency.
      container.Kernel.Resolver.AddSubResolver(new CollectionResolver(container.Kernel, false));

      // The container is published before the other registrations are made. The FactoryContainer
      // is wrapped in Lazy, so it and its ITypedFactory are built only when Value is first read.
      IocContainer.Instance = container;
      IocContainer.FactoryContainer = container.Resolve<Lazy<FactoryContainer>>();


      // ISessionHelper and INHibSessionHelper are served by one SessionHelper registration.
      // Components named with nameof get fixed names that TypedFactorySelector can match when
      // given a string, for example "FilterHqlDataLoader".
      container.Register(
            Model.PerUsageOperationLifestyle<ISessionHelper>(Component.For<ISessionHelper, INHibSessionHelper>().ImplementedBy<SessionHelper>())

            , Component.For<IValidator>().ImplementedBy<Validator>().LifestyleSingleton()
            , Component.For<IValidationMessageLocalizer>().ImplementedBy<Localization.ValidationMessageLocalizer>().Named(nameof(Localization.ValidationMessageLocalizer)).LifestyleSingleton()
            , Component.For<NHibernate.Envers.Configuration.Fluent.FluentConfiguration>().ImplementedBy
            <NHibernate.Envers.Configuration.Fluent.FluentConfiguration>().LifestyleSingleton()
            , Component.For<IModelHelper>().ImplementedBy<ModelHelper>().LifestyleSingleton()
            , Model.PerUsageSesionLifestyle<ILogContextAppSes>(Component.For<ILogContextAppSes>().ImplementedBy
            <LogContextAppSesLog4net>().Named(nameof(LogContextAppSesLog4net)))
            , Model.PerUsageSesionLifestyle<ILogContextAppReq>(Component.For<ILogContextAppReq>().ImplementedBy
            <LogContextAppReqLog4net>().Named(nameof(LogContextAppReqLog4net)))
            , Model.PerUsageOperationLifestyle<TempTablesManager>(Component.For<TempTablesManager>().ImplementedBy
            <TempTablesManager>().Named(nameof(TempTablesManager)))
            , Model.PerUsageOperationLifestyle<IOprnContext>(Component.For<IOprnContext>().ImplementedBy<OpernContext>())
            , Model.PerUsageOperationLifestyle<PerUserInteractionGuard>(Component.For<PerUserInteractionGuard>().ImplementedBy<PerUserInteractionGuard>())
            , Model.PerUsageOperationLifestyle<NoSByFiltersActivator>(Component.For<NoSByFiltersActivator>().ImplementedBy<NoSByFiltersActivator>())
            , Component.For<IFilterHqlDataLoader>().ImplementedBy(typeof(FilterHqlDataLoader)).Named(nameof(FilterHqlDataLoader)).LifestyleTransient()
            , Component.For<IMapperHelper>().ImplementedBy<MapperHelper>().LifestyleSingleton()

            , Component.For<IMvcSessionManager>().ImplementedBy<MvcSessionManager>().Named(nameof(MvcSessionManager)).LifestyleSingleton()

            , Component.For<IActionContextObserver>().ImplementedBy<ActionContextObserver>().LifestyleTransient()

            , Component.For<IBaseConfig>().ImplementedBy(typeof(BaseConfig)).LifestyleSingleton()
            , Model.PerUsageOperationLifestyle<EditabilityHelper>(Component.For<EditabilityHelper>().ImplementedBy<EditabilityHelper>())
            , Model.PerUsageOperationLifestyle<IShadowCopyManager>(Component.For<IShadowCopyManager>().ImplementedBy<ShadowCopyManager>())
            , Model.PerUsageOperationLifestyle<MiroLin.BL.Validation.IValidatorDisabler>(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Validation.IValidatorDisabler>().ImplementedBy<MiroLin.BL.Validation.ValidatorDisabler>().Named(nameof(MiroLin.BL.Validation.ValidatorDisabler)))
            );

      // From here on, each lambda describes a BasedOn scan and is passed to Model rather than
      // applied to the container here. WithServiceFromInterface exposes each found type under its
      // interface derived from the base.
      Model.AddAllTypesRegistrator(reg => reg.BasedOn<Modularity.IBLModuleConfigure>().WithServiceFromInterface()
      .Configure(c => c.LifestyleSingleton()));

      Model.AddAllTypesRegistrator(reg => reg.BasedOn<NhibTune.INhibFilterDefiner>().WithServiceFromInterface()
      .Configure(c => c.LifestyleSingleton()));
      // for ISessionConfigurerNhib
      Model.AddAllTypesRegistrator(reg =>
         reg.BasedOn<ISessionConfigurerNhib>()
          .WithServiceFromInterface()
          .Configure(c => Model.PerUsageSesionLifestyle(c)));

      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IAuditConfigurationTuner>().WithServiceFromInterface()
        .Configure(c => c.LifestyleSingleton()));

      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IDirtyStateCheckTuner>().WithServiceFromInterface()
      .Configure(c => c.LifestyleSingleton()));

      // Each queue reader is named by its implementation's full type name, so several readers can
      // be registered side by side without a name clash.
      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IQueueReader>().WithServiceFromInterface()
        .Configure(c => c.Named(c.Implementation.FullName)).LifestyleTransient());

      Model.AddAllTypesRegistrator(reg => reg.BasedOn<Microsoft.AspNetCore.Http.IHttpContextAccessor>().WithServiceFromInterface()
      .Configure(c => c.LifestyleSingleton()));

      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IHttpContextHelper>().WithServiceFromInterface()
      .Configure(c => c.LifestyleSingleton()));

      // The editability builders EditabilityHelper and EntityEditabilityBuilder<T> look up by their entity or interface;
      // transient, as an interface builder is configured again for each type it is initialised for.
      Model.AddAllTypesRegistrator(reg => reg.BasedOn(typeof(IEntityEditabilityBuilder<>), typeof(IInterfaceEditabilityBuilder<>))
        .If(t => !t.IsAbstract && !t.IsGenericTypeDefinition).WithServiceBase().LifestyleTransient());

      // Categories are exposed under every interface they implement and kept as single instances,
      // while indirect references on the next line get a new instance per resolve.
      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IEntityCategory>().WithServiceAllInterfaces().LifestyleSingleton());
      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IEntityIndirectReference>().WithServiceAllInterfaces().LifestyleTransient());

      // Abstract and generic types are skipped because the container could not instantiate them as
      // they stand.
      Model.AddAllTypesRegistrator(reg => reg.BasedOn<IEntityUDFBase>()
        .If(t => !t.IsAbstract && !t.IsGenericType).WithServiceAllInterfaces().LifestyleTransient());

      // The factory method builds the storage, and the per-thread lifestyle gives each thread its
      // own instance. managedExternally false leaves the instance's release to the container.
      container.Register(
        Component.For<ITransientGenericSessionStorage>()
           .Named("FakeSessionStorage")
           .UsingFactoryMethod(_ => new FakeSessionStorage(), managedExternally: false)
           .LifestylePerThread()
     );


      // Concrete subclasses of the deactivation model are exposed both as their base type and as
      // themselves, so either type resolves them.
      Model.AddAllTypesRegistrator(reg => reg.BasedOn(typeof(BaseDeativationModel<,>))
        .If(t => !t.IsAbstract && !t.IsGenericType).WithServiceBase().WithServiceSelf()
          .Configure(c => c.LifestyleTransient()));

      Model.AddAllTypesRegistrator(reg =>
        reg.BasedOn(typeof(IEntityExtender<>))
          .If(t => !t.IsAbstract && !t.IsGenericType)
          .WithServiceBase().WithServiceAllInterfaces().WithServiceSelf()
          .Configure(c => c.LifestyleTransient()));


      // Every concrete AutoMapper Profile is reachable as Profile, so a collection dependency on
      // Profile receives them all, and it is also reachable as its own type.
      Model.AddAllTypesRegistrator(reg =>
      reg.BasedOn<global::AutoMapper.Profile>().If(t => !t.IsAbstract && !t.IsGenericType)
      .WithServiceBase().WithServiceSelf().Configure(c => c.LifestyleTransient()));


      // The open generic extension is closed only where
      // EntityWithWarningsAutoMapperExtServiceStratagy.Supports accepts the requested service. The
      // appended Guid gives each Install call a distinct component name.
      container.Register(
        Model.PerUsageOperationLifestyle(
        Castle.MicroKernel.Registration.Component.For(typeof(IProfileExtension<,,,>))
        .ImplementedBy(typeof(EntityWithWarningsProfileExtension<,,,>), new EntityWithWarningsAutoMapperExtServiceStratagy())
        .Named(typeof(EntityWithWarningsProfileExtension<,,,>).Name + Guid.NewGuid().ToString())
        )
        );

      // Open generic repository and validation manager mappings are handed to Model instead of
      // being registered here.
      Model.AddGeneralizedTypeRegistration(Component.For(typeof(IRepository<,>)).ImplementedBy(typeof(Repository<,>)).PerUsageOperationLifestyle());
      Model.AddGeneralizedTypeRegistration(Component.For(typeof(IEntityValidationManager<,>)).ImplementedBy(typeof(FieldValidation.EntityValidationManager<,>)).PerUsageOperationLifestyle().Named(typeof(FieldValidation.EntityValidationManager<,>).Name));
      // A deactivation model's activator (ActivableController.DoAction): the entity's repository, and its IDeactivationRepository's steps.
      Model.AddGeneralizedTypeRegistration(Component.For(typeof(IEntityActivatorDeactivator<,,>)).ImplementedBy(typeof(BaseEntityActivatorDeactivator<,,>)).LifestyleTransient());

      }
    }



  /// <summary>
  /// Accepts a generic service only when its first generic argument passes IsImplementInterface for
  /// IEntityWithWarnings. It expects a generic service, because a type without generic arguments
  /// makes the [0] index throw.
  /// </summary>
  class EntityWithWarningsNhibMappingExtensionServiceStrategy : IGenericServiceStrategy
    {
    public bool Supports(Type service, Castle.Core.ComponentModel component)
      {
      return service.GetGenericArguments()[0].IsImplementInterface(typeof(IEntityWithWarnings));
      }
    }

  /// <summary>
  /// Same test as the class above, used by the IProfileExtension registration in Install: for
  /// IProfileExtension&lt;A,B,C,D&gt;, only A is checked.
  /// </summary>
  class EntityWithWarningsAutoMapperExtServiceStratagy : IGenericServiceStrategy
    {
    public bool Supports(Type service, Castle.Core.ComponentModel component)
      {
      return service.GetGenericArguments()[0].IsImplementInterface(typeof(IEntityWithWarnings));
      }
    }



  /// <summary>
  /// Extension methods that call a typed factory's generic parameterless methods when the component
  /// type is known only at run time.
  /// </summary>
  public static class TypedFactoryExtensions
    {
    /// <summary>
    /// One shared empty argument array is passed on every invoke, so no array is allocated per
    /// call.
    /// </summary>
    static readonly Object[] _emtyObjArr = Array.Empty<object>();

    /// <summary>
    /// Кэш методов, чтобы постоянно не собирать через рефлексию и Expression во время выполнения
    /// </summary>
    static readonly SimpleCache<(Type, string), LateBoundMethod> _methodCache = new SimpleCache<(Type, string), LateBoundMethod>("TypedFactoryExtensions#_methodCache", true);


    /// <exception cref="ArgumentNullException">factory</exception>
    /// <exception cref="ArgumentNullException">componentType</exception>
    /// <exception cref="ArgumentNullException">methodName</exception>
    static LateBoundMethod GetMIByTypeCached(ITypedFactory factory, Type componentType, string methodName)
      {
      // Every argument is checked before the cache is touched, so a null never becomes part of a
      // cache key.
      if (factory == null)
        throw new ArgumentNullException(nameof(factory));

      if (componentType == null)
        throw new ArgumentNullException(nameof(componentType));
      if (methodName == null)
        throw new ArgumentNullException(nameof(methodName));

      (Type componentType, string methodName) key = (componentType, methodName);
      // The cache key pairs the component type with the method name, so Create and CreateAll for
      // one type are cached separately.
      LateBoundMethod method;

      // When IocContainer.IsWoCache is true, the lookup is skipped and the delegate is rebuilt,
      // but it is still offered to the cache below.
      if (!IocContainer.IsWoCache && _methodCache.TryGetValue(key, out method))
        return method;

      // The lookup takes the first method on the factory's runtime type whose name contains
      // methodName and that has no parameters, in GetMethods order. It then closes that method
      // over componentType. If no method matches, MakeGenericMethod is called on null and throws.
      method = DelegateFactory.Create(
        Array.Find(factory.GetType().GetMethods(), m => m.Name.Contains(methodName) && m.GetParameters().Length == 0).MakeGenericMethod(componentType)
      );
      _methodCache.TryAdd(key, method);
      return method;
      }

    /// <summary>
    /// Equivalent to calling factory.Create&lt;componentType&gt;() with no arguments and returns
    /// the component as object.
    /// </summary>
    public static Object Create(this ITypedFactory factory, Type componentType)
      {
      return GetMIByTypeCached(factory, componentType, "Create").Invoke(factory, _emtyObjArr);
      }



    /// <summary>
    /// Calls the generic CreateAll closed over componentType and casts its result to a non-generic
    /// IEnumerable.
    /// </summary>
    public static System.Collections.IEnumerable CreateAll(this ITypedFactory factory, Type componentType)
      {
      return (System.Collections.IEnumerable)GetMIByTypeCached(factory, componentType, "CreateAll").Invoke(factory, _emtyObjArr);
      }
    }



  /// <summary>
  /// Component selector used by the ITypedFactory registration in Install.
  /// </summary>
  public class TypedFactorySelector : DefaultTypedFactoryComponentSelector
    {
    protected override string GetComponentName(MethodInfo method, object[] arguments)
      {

      if (method == null)
        throw new ArgumentNullException("method");
      if (arguments == null)
        throw new ArgumentNullException("arguments");

      // Only a method named create, in any letter case, called with exactly one argument can
      // select by name. Every other call, such as CreateAll or a create with two arguments, falls
      // back to the default naming.
      if (arguments.Length != 1 || !method.Name.StartsWith("C", StringComparison.OrdinalIgnoreCase)
      || !string.Equals(method.Name, "create", StringComparison.OrdinalIgnoreCase))
        {
        return base.GetComponentName(method, arguments);
        }

      // A string argument is taken as the component name, so create("MvcSessionManager") resolves
      // the component registered under that name. Any other argument type falls back to the
      // default.
      return arguments[0] as string ?? base.GetComponentName(method, arguments);
      }


    }

  /// <summary>
  /// Holder for the container-built ITypedFactory, registered so that IocContainer.FactoryContainer
  /// can obtain it lazily.
  /// </summary>
  public class FactoryContainer
    {
    /// <summary>
    /// Windsor supplies the factory proxy generated for ITypedFactory.
    /// </summary>
    public FactoryContainer(ITypedFactory factory)
      {
      TypedFactory = factory;
      }


    #region Public Properties

    /// <summary>
    /// Set only in the constructor.
    /// </summary>
    public ITypedFactory TypedFactory
      {
      get;
      }

    #endregion
    }
  }
