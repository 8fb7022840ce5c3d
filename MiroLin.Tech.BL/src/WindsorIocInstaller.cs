/*
 * Wires this module's services into the Windsor container and hands assembly-wide registrations to
 * Model. Install first registers fixed components with their lifestyles, then one legend item per
 * relation type, then gives open-generic mappings and per-type registrators to Model. Which
 * repositories get the functional-rights interceptor is decided by RightDefRepositories, the set
 * of repository types named as the third type argument of the modules'
 * RepositoryFunctionalRightDef<,,,> subclasses. Closed generic repositories in that set, which the
 * non-generic type filter skips, get explicit registrations in two loops, the IRepositoryExtended
 * ones only as fallbacks.
 */
using System.Linq;
using System.Reflection;
using AutoMapper;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Licenses;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL
{
    /// <summary>Registers the user session, rights, licence, user repositories, settings and the rights definers of every module.</summary>
    public class WindsorIocInstaller : IWindsorInstaller
    {
        /// <summary>
        /// In Windsor the first component registered for a service is its default, so a later
        /// registration of a service already listed here does not replace it; the
        /// IRepositoryExtended loop instead marks its own registrations IsFallback, so that a
        /// module's own component for that service wins over it.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // IUserSession and IUserLocalization share one component, as do ILicense with
            // SXALicense and IUserRepository with IRepository<User, int>, so both services of each
            // pair are served by one registration and one lifestyle. Transient components are
            // built anew on every resolve, singletons once per container. The last entry scans
            // only this assembly for AutoMapper Profile subclasses, skipping open generic ones,
            // which cannot be instantiated, and registers each under Profile, so resolving all
            // Profile services returns them.
            container.Register(
                Component.For<IUserSession, MiroLin.BL.Localization.IUserLocalization>().ImplementedBy<UserSession>().Named("UserSession").PerUsageSesionLifestyle(),
                Component.For<IFunctionalRightProcessor>().ImplementedBy<FunctionalRightProcessor>().PerUsageOperationLifestyle(),
                Component.For<FunctionalRightsInterceptor>().LifestyleTransient(),
                Component.For<ILicense, SXALicense>().ImplementedBy<SXALicense>().LifestyleSingleton(),
                Component.For<IBaseModuleContainer>().ImplementedBy<BaseModuleContainer>().LifestyleSingleton(),
                Component.For<Modularity.IDefaultDirectionConverter>().ImplementedBy<Modularity.DefaultDirectionConverter>().LifestyleSingleton(),
                Component.For<MiroLin.BL.Validation.CustomValidation.UserValidation.IUserValidatorExcecutor>().ImplementedBy<Validation.UserValidationExcecutor>().LifestyleSingleton(),
                Component.For<IUserRepository, IRepository<User, int>>().ImplementedBy<UserRepository>().LifestyleTransient(), // the cards save users through IRepository<User, int>
                Component.For<IUserProfileRepository>().ImplementedBy<UserProfileRepository>().LifestyleTransient(),
                Component.For<IRepository<UserRole, int>>().ImplementedBy<UserRoleRepository>().LifestyleTransient(), // the role card's users
                Component.For<IRepository<Alerts.AlertDefinition, int>>().ImplementedBy<Alerts.AlertDefinitionRepository>().LifestyleTransient(), // an alert's job follows its schedule and goes with it
                Component.For<ISecurityPoliciesRepository>().ImplementedBy<SecurityPoliciesRepository>().LifestyleTransient(),
                Component.For<IFunctionalRightRepository>().ImplementedBy<FunctionalRightRepository>().LifestyleTransient(),
                Component.For<FullText.ISearchConfigurationRepository>().ImplementedBy<FullText.SearchConfigurationRepository>().LifestyleTransient(),
                Component.For<Comments.ICommentRepository>().ImplementedBy<Comments.CommentRepository>().LifestyleTransient(),
                Component.For<XEye.IXEyeTicketRepository>().ImplementedBy<XEye.XEyeTicketRepository>().PerUsageOperationLifestyle(),
                Component.For<XEye.IXEyeTicketNotificationHelper>().ImplementedBy<XEye.XEyeTicketNotificationHelper>().LifestyleTransient(),
                Component.For<Security.ICryptoAPI>().ImplementedBy<Security.CryptoAPIService>().LifestyleTransient(),
                // The file store's helper (files by id, roles, types, the key): none of its members depends on the linking entity.
                Component.For<IFileAttachmentHelper>().ImplementedBy<EntityWithAttachmentsHelper<Reporting.ReportExecutionResult>>().LifestyleTransient(),
                Component.For<Warnings.IEntityWarningsRepository>().ImplementedBy<Warnings.EntityWarningsRepository>().PerUsageOperationLifestyle(),
                Component.For<Notifications.INotificationRepository>().ImplementedBy<Notifications.NotificationRepository>().PerUsageOperationLifestyle(),
                Component.For<IDefSecurityPoliciesContainer>().ImplementedBy<DefSecurityPoliciesContainer>().PerUsageOperationLifestyle(),
                Component.For<MiroLin.BL.UDF.IUDFManager, UDF.IUDFManagerEx>().ImplementedBy<UDF.UDFManager>().LifestyleSingleton(),
                Component.For<UDF.IUDFDictionaryRepository>().ImplementedBy<UDF.UDFDictionaryRepository>().LifestyleTransient(),
                Component.For<Reporting.IReportManager>().ImplementedBy<Reporting.CrystalReportManager>().LifestyleSingleton(),
                // The Administration portlets' rows (the batch tasks, import status and logs portlets' controllers read them).
                Component.For<Dashboards.IBaseDataLoader<Dashboards.BaseLogsPortlet.BaseLogsPortletFilter, Dashboards.BaseLogsPortlet.BaseLogsDto, Dashboards.BaseLogsPortlet.BaseLogsPortletStructure>>()
                    .ImplementedBy<Dashboards.BaseLogsPortlet.BaseLogsPortletDataLoader>().Named("BaseLogsPortletDataLoader").LifestyleTransient(),
                Component.For<Dashboards.IBaseDataLoader<Dashboards.HeavyJobPortlet.HeavyJobPortletFilter, Dashboards.HeavyJobDto, Dashboards.HeavyJobPortlet.HeavyJobPortletStructure>>()
                    .ImplementedBy<Dashboards.HeavyJobPortlet.HeavyJobPortletDataLoader>().Named("HeavyJobPortletDataLoader").LifestyleTransient(),
                Component.For<Dashboards.IBaseDataLoader<Dashboards.ImportStatusPortlet.ImportStatusPortletFilter, Dashboards.ImportStatusDto, Dashboards.ImportStatusPortlet.ImportStatusPortletStructure>>()
                    .ImplementedBy<Dashboards.ImportStatusPortlet.ImportStatusPortletDataLoader>().Named("ImportStatusPortletDataLoader").LifestyleTransient(),
                Component.For<MiroLin.BL.DB.ISqlInMaxSizeSetting>().ImplementedBy<Settings.SqlInMaxSizeSetting>().Named(nameof(MiroLin.BL.DB.ISqlInMaxSizeSetting)).LifestyleSingleton(),
                Classes.FromAssembly(typeof(WindsorIocInstaller).Assembly).BasedOn<Profile>().If(t => !t.IsGenericTypeDefinition).WithServiceBase());
            // The property tree's legend: an item per relation type (ViewHelper.GetRelationIconByType reads the icons from it).
            foreach (EntityTree.EntityTreeItemRelationType type in System.Enum.GetValues(typeof(EntityTree.EntityTreeItemRelationType)))
                container.Register(Component.For<EntityTree.Legend.ILegendItem>().Instance(new EntityTree.Legend.LegendItem(type)).Named("LegendItem." + type));
            // Open generic mapping: a request for IEntityProjectionSettingsRepository<X>, for any
            // X, is served by EntityProjectionSettingsRepository<X>, a new instance each time; it
            // is given to Model rather than registered on the container here.
            Model.AddGeneralizedTypeRegistration(Component.For(typeof(IEntityProjectionSettingsRepository<>))
                .ImplementedBy(typeof(EntityProjectionSettingsRepository<>)).LifestyleTransient());
            // Every closed IRepositoryExtended<T, Id> gets RepositoryExtended<T, Id>, one per
            // usage operation, with no rights interceptor; in this installer only the repositories
            // named by rights definitions get FunctionalRightsAOPInterceptor, through the
            // registrations below.
            Model.AddGeneralizedTypeRegistration(Component.For(typeof(IRepositoryExtended<,>)).ImplementedBy(typeof(RepositoryExtended<,>)).PerUsageOperationLifestyle());
            // Component.For without ImplementedBy makes the type its own service:
            // DataProcessing<A, B> is resolved as itself, a new instance each time.
            Model.AddGeneralizedTypeRegistration(Component.For(typeof(Data.DataProcessing<,>)).LifestyleTransient());
            // The same self-registration for ReportsFilterDataProcessing<T>; the IDataProcessing
            // scan below skips every generic type, so these two mappings are what cover these
            // generic processors.
            Model.AddGeneralizedTypeRegistration(Component.For(typeof(Reporting.ReportsFilterDataProcessing<>)).LifestyleTransient());
            // Concrete, non-generic IDataProcessing types are resolved by their own class, not by
            // the interface, so callers ask for the exact processor; abstract classes are excluded
            // since they cannot be built.
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<Data.IDataProcessing>().If(t => !t.IsAbstract && !t.IsGenericType).WithServiceSelf().LifestyleTransient());
            // Each functional-right definer becomes one shared instance; open generic definers are
            // skipped because Windsor cannot build them without type arguments, while closed
            // generic subclasses still pass the filter.
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<IFunctionalRightDefiner>().If(t => !t.IsGenericTypeDefinition)
                .WithServiceFromInterface().Configure(c => c.LifestyleSingleton()));
            // The repositories the modules' rights definitions name are the repositories of their entities (all their interfaces).
            Model.AddAllTypesRegistrator(reg => reg.BasedOn(typeof(IRepository<,>)).If(t => !t.IsAbstract && !t.IsGenericType && RightDefRepositories.Value.Contains(t))
                .WithServiceAllInterfaces().Configure(c => c.PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor()));
            // The entity comment repositories the rights definitions name are closed generic types no assembly scan lists.
            foreach (var repo in RightDefRepositories.Value.Where(r => r.IsConstructedGenericType && r.GetGenericTypeDefinition() == typeof(Comments.EntityCommentRepository<,,>)))
                container.Register(Component.For(repo.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(Comments.IEntityCommentRepository<,>)))
                    .ImplementedBy(repo).Named(repo.FullName).PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor());
            // A rights definition that names IRepositoryExtended<T, Id> gets RepositoryExtended<T, Id> (for it and IRepository<T, Id>), unless a module registers its own.
            foreach (var repo in RightDefRepositories.Value.Where(r => r.IsConstructedGenericType && r.GetGenericTypeDefinition() == typeof(IRepositoryExtended<,>)))
                container.Register(Component.For(repo, typeof(IRepository<,>).MakeGenericType(repo.GetGenericArguments()))
                    .ImplementedBy(typeof(RepositoryExtended<,>).MakeGenericType(repo.GetGenericArguments())).IsFallback().PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor());
            // Concrete default security policy initializers are registered through their interface
            // and built anew on each resolve, so any state they hold lasts only for that use.
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<IDefSecurityPolicyInitializer>().If(t => !t.IsAbstract)
                .WithServiceFromInterface().Configure(c => c.LifestyleTransient()));
            // The modules' entity initializers (the cash flow's, the transfers'), read by their entity: IInitializableEntityBL<T, TId>.
            Model.AddAllTypesRegistrator(reg => reg.BasedOn(typeof(EntityInitialization.IInitializableEntityBL<,>)).If(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
                .WithServiceBase().Configure(c => c.PerUsageOperationLifestyle()));
            // The grids' calculated fields configurations are read by their type (BaseReadOnlyModel.GetCalcFieldsConfig).
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<CalcFields.ICalcFieldsConfig>().If(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
                .WithServiceSelf().Configure(c => c.LifestyleTransient()));
            // The settings are read by their type, and all of them as IAppSetting (the settings pages list them).
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<IAppSetting>().If(t => !t.IsGenericTypeDefinition)
                .WithServiceSelf().WithServiceBase().Configure(c => c.LifestyleSingleton()));
            // Filter validators are read by name: "IFilterValidator:" + the class id of the filter's entity (BaseEntityFilterParameters.GetValidatorName).
            Model.AddAllTypesRegistrator(reg => reg.BasedOn<IFilterValidator>()
                .If(t => !t.IsAbstract && t.GetCustomAttribute<FilterValidatorApplicabilityAttribute>() != null)
                .WithServiceBase().Configure(c => c.Named(nameof(IFilterValidator) + ":"
                    + c.Implementation.GetCustomAttribute<FilterValidatorApplicabilityAttribute>().EntityId).LifestyleSingleton()));
        }

        /// <summary>
        /// Built once, on the first read of Value, from the types Model lists for inspection: each
        /// type that is neither abstract nor open generic and whose
        /// RepositoryFunctionalRightDef&lt;,,,&gt; base GetGenericSubclassLike finds contributes
        /// that base's third type argument. For example, a definition deriving from
        /// RepositoryFunctionalRightDef&lt;A, B, FooRepository, C&gt; adds FooRepository, and two
        /// definitions naming it add it once. Non-generic repository types in the set are matched
        /// by the IRepository&lt;,&gt; scan; closed EntityCommentRepository&lt;,,&gt; and
        /// IRepositoryExtended&lt;,&gt; types are registered by the two loops in Install.
        /// </summary>
        private static readonly System.Lazy<System.Collections.Generic.HashSet<System.Type>> RightDefRepositories = new System.Lazy<System.Collections.Generic.HashSet<System.Type>>(() =>
            new System.Collections.Generic.HashSet<System.Type>(Model.GetAssemblyTypesToInspectDef(t => !t.IsAbstract && !t.IsGenericTypeDefinition)
                .Select(t => MiroLin.Tools.TypeExts.GetGenericSubclassLike(t, typeof(RepositoryFunctionalRightDef<,,,>)))
                .Where(d => d != null).Select(d => d.GetGenericArguments()[2])));
    }
}
