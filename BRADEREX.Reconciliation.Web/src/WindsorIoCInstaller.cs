/*
 * Registers the reconciliation module's components in a Castle Windsor container. These are
 * generic grid and edit helpers limited by a generic-argument strategy, module controllers,
 * scanned controller helpers, a validator provider, view models, an intercepted result helper,
 * portlet cell configurators and predefined account views. Controllers share the
 * IIxnedorBaseController service and are told apart by names built from the entity type and the
 * module area read once from this installer's type. Configurators and the validator provider are
 * singletons; helpers, controllers and view models are transient.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Controllers.Base;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet;
using BRADEREX.Reconciliation.Web.Models.Reports;
using BRADEREX.Reconciliation.Web.Models.Setup;
using BRADEREX.Reconciliation.Web.Validation;
using BRADEREX.Cash.Web.Models;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Handlers;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Reporting;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.Validation;
using System;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Reconciliation.Web
{
	public class WindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// Fails before any registration, so a null container leaves nothing half registered.
			if (container == null)
			{
				throw new ArgumentNullException(nameof(container));
			}
			// One strategy instance, built from the module assembly names found for the executing
			// assembly, is shared by both open-generic helper registrations. It is Windsor's
			// generic implementation matching strategy, consulted when an open implementation is
			// closed for a requested service.
			var reconStrategy = new OnlyFromAssemblyGenericArgStrategy(OnlyFromAssemblyGenericArgStrategy.GetModuleAssemblyNames(System.Reflection.Assembly.GetExecutingAssembly()));

			// Open-generic registration: a request for IBaseGridControllerHelper closed over two
			// type arguments resolves to RecModuleGridControllerHelper closed over matching
			// arguments. The component name is the generic definition's Name, which carries the
			// arity suffix, e.g. RecModuleGridControllerHelper`2.
			container.Register(
				Component.For(typeof(IBaseGridControllerHelper<,>)).ImplementedBy(typeof(RecModuleGridControllerHelper<,>), reconStrategy).Named(typeof(RecModuleGridControllerHelper<,>).Name).LifestyleTransient()
			);
			// Same pattern with three type parameters, so this component is named
			// RecModuleEditControllerHelper`3 and cannot clash with the grid helper's name.
			container.Register(
				Component.For(typeof(IBaseEditControllerHelper<,,>)).ImplementedBy(typeof(RecModuleEditControllerHelper<,,>), reconStrategy).Named(typeof(RecModuleEditControllerHelper<,,>).Name).LifestyleTransient()
			);

			// Computed once and reused for every controller name below, so all controllers
			// registered here are named within the same area.
			var reconModuleAreaName = ModuleDataAttribute.GetCurrentModuleAreaName(GetType());
			// A closed BaseEditController serves DiscrepancyLimit with DiscrepancyLimit as both
			// entity types and a short key. Forward makes one component answer both
			// IIxnedorBaseController and IFluentSecurityConfigurator. The name from
			// GetModuleControllerComponentName separates it from the other controllers on the same
			// service.
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>()
				.ImplementedBy<BaseEditController<DiscrepancyLimit, DiscrepancyLimit, short, DiscrepancyLimitIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<DiscrepancyLimitViewModelConfigurator>, DiscrepancyLimitRights>>().Named(typeof(DiscrepancyLimit).GetModuleControllerComponentName(reconModuleAreaName))
				.LifestyleTransient());
			// Scans this assembly for classes based on IControllerHelper and registers each for
			// the interfaces it implements that derive from IControllerHelper, named by class
			// name. Generic classes are skipped, leaving the two generic helpers to the explicit
			// registrations above that apply the matching strategy.
			container.Register(Classes.FromAssembly(GetType().Assembly)
				 .BasedOn(typeof(IControllerHelper))
				 .WithService.FromInterface()
				 .Unless(type => type.IsGenericType)
				 .Configure(comp => comp.Named(comp.Implementation.Name).LifestyleTransient()));

			//Add specific recon validator provider
			container.Register(Component.For<ICustomValidatorProvider>().ImplementedBy<RcnRuleCustomValidatorProvider>().Named(nameof(RcnRuleCustomValidatorProvider)).LifestyleSingleton()
			);

			//Add RcnEngineStat controller
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<RcnEngineStatController>().Named(typeof(RcnEngineStat).GetModuleControllerComponentName(reconModuleAreaName))
				.LifestyleTransient());

			//Add BSD report Controller
			container.Register(Component.For<IIxnedorBaseController>().Forward<IFluentSecurityConfigurator>().ImplementedBy<BaseBsdReportController<RcnBsdReport,RcnBsdReport, long,
				RcnBsdReportIndexModel, RcnBsdReportsCardModel, RcnBsdReportFileStore, RcnBsdReportRights>>().Named(typeof(RcnBsdReport).GetModuleControllerComponentName(reconModuleAreaName)).LifestyleTransient());

			//Add RcnBsdReport Attachment Controller
			container.Register(
				Component.For<IIxnedorBaseController>().ImplementedBy<BaseFileStoreController<RcnBsdReportFileStore, RcnBsdReport>>()
					.Named(typeof(RcnBsdReportFileStore).GetModuleControllerComponentName(reconModuleAreaName)).LifestyleTransient());

			//Add BnkFileEntryLink2RecVm
			container.Register(Component.For<IViewModel<BnkFileEntryLink2Rec>>().ImplementedBy<BnkFileEntryLink2RecVm>().Named(nameof(BnkFileEntryLink2RecVm)).LifestyleTransient());

			//Add BnkFileStatementLink2RecVm
			container.Register(Component.For<IViewModel<BnkFileStatementLink2Rec>>().ImplementedBy<BnkFileStatementLink2RecVm>().Named(nameof(BnkFileStatementLink2RecVm)).LifestyleTransient());

			// Named by the view model's class name like the two view models above, and transient,
			// so each resolution builds a new instance.
			container.Register(Component.For<IViewModel<Company2Rec>>().ImplementedBy<Company2RecVm>().Named(nameof(Company2RecVm)).LifestyleTransient());

			// This is the only registration here that attaches FunctionalRightsAOPInterceptor. It
			// has no Named call, so Windsor falls back to its default name, the implementation
			// type's full name. The service is the interface closed over all nine type arguments,
			// so only that exact closed type resolves to this helper.
			container.Register(Component.For<IRcnABResultControllerHelper<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnRule, RcnProcess>>()
				.ImplementedBy(typeof(RcnBnkGlResultControllerHelper))
				.LifestyleTransient().FunctionalRightsAOPInterceptor());

			//Add Recon Result Stat portlet configurator
			container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<RcnResultStatsModel, RcnResultStatsDto>>()
				.ImplementedBy<RcnResStatsCustomCellsConfiguration>().Named("RcnResStatsCustomCellsConfiguration").LifestyleSingleton());

			//Add RcnStatsByDatePortlet portlet configurator
			container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<RcnStatsByDateModel, RcnStatsByDateDto>>().ImplementedBy<RcnStatsByDateCustomCellsConfiguration>()
				.Named("RcnStatsByDateCustomCellsConfiguration").LifestyleSingleton());

			//Add RecSummaryPortlet portlet configurator
			container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<RecSummaryPortletModel, RecSummaryPortletDto>>().ImplementedBy<RecSummaryPortletCustomCellsConfiguration>()
				.Named("RecSummaryPortletCustomCellsConfiguration").LifestyleSingleton());

			// The accounts' views defined in code, offered by their list (the grid's default key "*").
			foreach (var view in new[] { typeof(ViewAccount2RecIndexModel), typeof(ViewAccount2RecBalance), typeof(ViewAccount2RecTheoreticalBalance),
				typeof(ViewAccount2RecCurrentByBank), typeof(ViewAccount2RecCurrentByCompany), typeof(ViewAccount2RecAccountWithBalances), typeof(ViewAccount2RecReconciledPercentage) })
				container.Register(RegistrationExtensions.RegisterPredefinedView(
					Component.For<MiroLin.Tech.BL.EntityProjectionSettings.BasePredefinedView<Account2Rec, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>>().ImplementedBy(view), container, "*"));
		}
	}
}
