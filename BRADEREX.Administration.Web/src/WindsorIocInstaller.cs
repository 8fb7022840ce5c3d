/*
 * Registers components with a Castle Windsor container in one Install pass. The area name read
 * through the installer's own type comes first because both read-only controller registrations use
 * it to build their component names. Then come three singleton grid cell configurations and the
 * predefined views and filters for the heavy job and import status portlets, each passed to
 * RegistrationExtensions with the container and a string key. A JSON export/import model and a
 * dashboard URL helper follow, and the two open generic types at the end go to
 * Model.AddGeneralizedTypeRegistration, not to the container.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Dashboards.BaseLogsPortlet;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Logging;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.MicroKernel.SubSystems.Configuration;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.UserActivity;
using BRADEREX.Administration.Web.Models;
using BRADEREX.Administration.Web.Models.Log;
using BRADEREX.Administration.Web.Models.HeavyJobPortlet;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using BRADEREX.Administration.Web.Models.UserProfile;

namespace BRADEREX.Administration.Web
{
    /// <summary>
    /// Windsor calls Install with the container and its configuration store; the store is not read
    /// here.
    /// </summary>
    public class WindsorIocInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Each Register call adds its components as it runs, so an exception partway through, such
        /// as a repeated component name that Windsor rejects, leaves the earlier registrations in
        /// place.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The check runs before the container is used, so a null argument fails with
            // ArgumentNullException rather than failing on the first Register call.
            if (container == null)
                throw new ArgumentNullException(nameof(container));

            // GetType() returns the runtime type, so a subclass of this installer would pass its
            // own type here.
            var moduleName = ModuleDataAttribute.GetCurrentModuleAreaName(GetType());


            // Register IIxnedorController for LogController 
            container.Register(
                Component
                .For<IIxnedorBaseController>()
                .Forward<IFluentSecurityConfigurator>()
                .ImplementedBy<BaseReadOnlyController<Log,
                                                       int,
                                                       LogIndexModel,
                                                       LogCardModel,
                                                       LogRights>>()
                .Named(typeof(Log).GetModuleControllerComponentName(moduleName))
                .LifestyleTransient()
                );

            // This registration has the same shape as the Log controller above but uses the
            // WithExtentions base class. One transient instance per resolve serves both
            // IIxnedorBaseController and IFluentSecurityConfigurator. Its name is built from the
            // entity type and the module name.
            container.Register(
                Component
                .For<IIxnedorBaseController>()
                .Forward<IFluentSecurityConfigurator>()
                .ImplementedBy<BaseReadOnlyWithExtentionsController<UserActivityLog,
                                                       int,
                                                       UserActivityLogIndexModel,
                                                       UserActivityLogCardModel,
                                                       UserActivityLogRights>>()
                .Named(typeof(UserActivityLog).GetModuleControllerComponentName(moduleName))
                .LifestyleTransient()
                );

            // Listing both interfaces lets one singleton answer both the non-generic
            // IPredefinedCustomCellGridConfig and its typed form for ImportStatusPortletModel and
            // ImportStatusDto. Every resolve gets that same instance, so any state it keeps is
            // shared across requests.
            container.Register(
                Component
                .For<IPredefinedCustomCellGridConfig,
                IPredefinedCustomCellGridConfig<ImportStatusPortletModel, ImportStatusDto>>()
                .ImplementedBy<ImportStatusPortletGridCellsConfiguration>()
                .Named("ImportStatusPortletGridCellsConfiguration").LifestyleSingleton()
                );

            // Same pattern for BaseLogsPortletModel rows. The explicit name must stay unique,
            // because Windsor refuses a second component with a name that is already registered.
            container.Register(
                Component
                .For<IPredefinedCustomCellGridConfig,
                IPredefinedCustomCellGridConfig<BaseLogsPortletModel, BaseLogsDto>>()
                .ImplementedBy<BaseLogsPortletGridCellsConfiguration>()
                .Named("BaseLogsPortletGridCellsConfiguration").LifestyleSingleton()
                );

            // Same pattern for HeavyJobPortletModel rows. The three configurations share the
            // non-generic interface and are told apart by their names and typed interfaces.
            container.Register(
                Component
                .For<IPredefinedCustomCellGridConfig,
                IPredefinedCustomCellGridConfig<HeavyJobPortletModel, HeavyJobDto>>()
                .ImplementedBy<HeavyJobPortletGridCellsConfiguration>()
                .Named("HeavyJobPortletGridCellsConfiguration").LifestyleSingleton()
                );

            //Heavy Job
            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<HeavyJob, HeavyJobPortletStructure>>()
                .ImplementedBy<HeavyJobPredefinedStructureForTaskToday>()
                , container, "Batch_Task"));

            // Each loop pass makes one registration, using the non-generic ImplementedBy(Type) so
            // that the types can be listed in an array. All three share the same service and the
            // "Batch_Task" key, so adding a type to the array registers another filter alongside
            // them.
            foreach (var filter in new[] { typeof(FilterHeavyJobPortletScheduled), typeof(FilterHeavyJobPortletNonScheduled), typeof(FilterHeavyJobMyToday) })
                container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                    .For<BasePredefinedFilter<HeavyJob, HeavyJobPortletFilter>>()
                    .ImplementedBy(filter)
                    , container, "Batch_Task"));

            //Import Status
            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                .For<BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>>()
                .ImplementedBy<ImportStatusPortletPredefinedFilterImportToday>()
                , container, "IMPORT_STATS_PT"));

            // This filter and the import status filters around it, six in all, serve
            // BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter> under
            // "IMPORT_STATS_PT". They are written out one by one, but each makes the same call as
            // a pass of the heavy job loop.
            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                .For<BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>>()
                .ImplementedBy<ImportStatusPortletPredefinedFilterImportBankToday>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                .For<BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>>()
                .ImplementedBy<ImportStatusPortletPredefinedFilterImportBankTodayCash>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                .For<BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>>()
                .ImplementedBy<ImportStatusPortletPredefinedFilterImportBankTodayRec>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                .For<BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>>()
                .ImplementedBy<ImportStatusPortletPredefinedFilterImportGLToday>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component
                .For<BasePredefinedFilter<IncomingFile, ImportStatusPortletFilter>>()
                .ImplementedBy<ImportStatusPortletPredefinedFilterImportCFToday>()
                , container, "IMPORT_STATS_PT"));

            // The import status views start here: six implementations of
            // BasePredefinedView<IncomingFile, ImportStatusPortletStructure>, all under the same
            // "IMPORT_STATS_PT" key as the filters above.
            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<IncomingFile, ImportStatusPortletStructure>>()
                .ImplementedBy<ImportStatusPortletPredefinedViewForDashboard>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<IncomingFile, ImportStatusPortletStructure>>()
                .ImplementedBy<ImportStatusPortletPredefinedViewBank>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<IncomingFile, ImportStatusPortletStructure>>()
                .ImplementedBy<ImportStatusPortletPredefinedViewBankCash>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<IncomingFile, ImportStatusPortletStructure>>()
                .ImplementedBy<ImportStatusPortletPredefinedViewBankRec>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<IncomingFile, ImportStatusPortletStructure>>()
                .ImplementedBy<ImportStatusPortletPredefinedViewNotBank>()
                , container, "IMPORT_STATS_PT"));

            container.Register(RegistrationExtensions.RegisterPredefinedView(
                Component
                .For<BasePredefinedView<IncomingFile, ImportStatusPortletStructure>>()
                .ImplementedBy<ImportStatusPortletPredefinedViewForBnkAreaDashboard>()
                , container, "IMPORT_STATS_PT"));

            // The lifestyle is transient, so each resolve of IJSONExportImportModel<UserProfile>
            // gets a new UserProfileJSONExportImportModel.
            container.Register(Component
                .For<IJSONExportImportModel<UserProfile>>()
                .ImplementedBy<UserProfileJSONExportImportModel>()
                .Named("UserProfileJSONExportImportModel").LifestyleTransient()
                );
            
            // The fully qualified type selects the DashboardURLHelper in this module's Controllers
            // namespace. The name "DashboardURLHelper" must not be used by any other component in
            // the container.
            container.Register(
                Component
                .For<IDashboardURLHelper>()
                .ImplementedBy<BRADEREX.Administration.Web.Controllers.DashboardURLHelper>()
                .Named("DashboardURLHelper").LifestyleTransient()
                );

            // This open generic registration covers every closed IPolicyControllerHelper<,,> with
            // one entry. Its name comes from the generic type definition, so it is
            // "PolicyControllerHelper`3", because Type.Name includes the backtick and the arity.
            Model.AddGeneralizedTypeRegistration(
                Component
                .For(typeof(IPolicyControllerHelper<,,>))
                .ImplementedBy(typeof(PolicyControllerHelper<,,>))
                .Named(typeof(PolicyControllerHelper<,,>).Name)
                .LifestyleTransient()
            );
            // The files' calculated fields (FileFieldsConfig<IncomingFile>, <OutgoingFile>): the scan of the calculated fields
            // configurations registers no open generic one.
            Model.AddGeneralizedTypeRegistration(Component.For(typeof(Models.ExportImport.FileFieldsConfig<>)).LifestyleTransient());
        }
    }
}
