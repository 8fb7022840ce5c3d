/*
 * Registers the cash module's web components in a Castle Windsor container: controllers, view
 * models, helpers, predefined grid filters and views, custom-cell grid configurations, open
 * generic calculated-field configurations and two open generic profile extensions. Install
 * computes the module area name once and uses it to name each controller component. Most
 * components are transient, while the custom-cell grid configurations are singletons. The four
 * small strategy classes at the end serve only the two IProfileExtension<,,,> registrations. For
 * each requested closed type, the service strategies decide whether an implementation may serve
 * it, and the matching strategies derive that implementation's generic arguments from the
 * requested ones.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Handlers;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using System;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL.AutoMapper;
using static MiroLin.BL.Model;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;
using Core = MiroLin;
using Main = ALRIMEX.Web.Main;

namespace BRADEREX.Cash.Web
{
    /// <summary>
    /// Windsor calls Install when this installer is passed to the container's Install method. Every
    /// registration happens in that single call, so nothing here is resolvable before it.
    /// </summary>
    public class WindsorIocInstaller: IWindsorInstaller
    {
        /// <summary>
        /// Only the container argument is used; the configuration store is neither checked nor
        /// read.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The container is checked first because every following step dereferences it. A null
            // container ends the call before anything is registered.
            if (container == null)
                throw new ArgumentNullException("container");
            // The area name is derived from this installer's own type and passed to every
            // GetModuleControllerComponentName call below, so all controller names in this install
            // share one area.
            var moduleAreaName = MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(GetType());

            // Each controller follows the same pattern: one component serves
            // IIxnedorBaseController and is forwarded to IFluentSecurityConfigurator, so resolving
            // either service yields the same implementation. The four BalanceImpact controllers
            // are named after their own controller types, while most later controllers are named
            // after the entity or model type they handle.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof (Web.Controllers.BalanceImpactCfVFController))
                .Named((typeof (Web.Controllers.BalanceImpactCfVFController)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof (Web.Controllers.BalanceImpactCfVBController))
                .Named((typeof (Web.Controllers.BalanceImpactCfVBController)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof (Web.Controllers.BalanceImpactCfTBController))
                .Named((typeof (Web.Controllers.BalanceImpactCfTBController)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof (Web.Controllers.BalanceImpactCfTFController))
                .Named((typeof (Web.Controllers.BalanceImpactCfTFController)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // The generic edit controller is closed over six type arguments, and its component
            // name comes from the first one, FlowCode. Windsor rejects a second component
            // registered under an existing name, so two controllers named after the same type in
            // this area would collide.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<FlowCode, FlowCode, int, Web.Models.FlowCodeIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.FlowCodeVmConfigurator>, FlowCodeRights>))
                .Named((typeof(FlowCode)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // Same shape as FlowCode, with FlowSubcategory as both the first and second type
            // argument and int as the third.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<FlowSubcategory, FlowSubcategory, int, Web.Models.FlowSubcategoryIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.FlowSubcategoryViewModelConfigurator>, FlowSubcategoryRights>))
                .Named((typeof(FlowSubcategory)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // Same shape again for FlowCategory. Only the entity, index model, configurator and
            // rights types change.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<FlowCategory, FlowCategory, int, Web.Models.FlowCategoryIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.FlowCategoryViewModelConfigurator>, FlowCategoryRights>))
                .Named((typeof(FlowCategory)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // This custom controller is named after the CashFlow entity, not after its own type. A
            // name lookup for CashFlow in this area therefore finds CashFlowController.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Web.Controllers.CashFlowController))
                .Named((typeof(BL.Data.CashFlow)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // Same naming rule for BankTransactionController, which is named after the
            // BankTransaction entity.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Web.Controllers.BankTransactionController))
                .Named((typeof(BL.Data.BankTransaction)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());
            // The bank transactions' grids read their calculated fields configuration closed over their entity or view model.
            MiroLin.BL.Model.AddGeneralizedTypeRegistration(Component.For(typeof(BL.Data.BankTransactionCalcFieldsConfig<>)).LifestyleTransient());

            // The helper's registration is first passed to FunctionalRightsAOPInterceptor, and its
            // result is what gets registered. The closed interface fixes the result, bank
            // transaction, cash flow and link types, with long as the second and sixth arguments.
            // The component carries the fixed name "CSRcnBnkFlowResultControllerHelper", which
            // must stay unique in the container.
            container.Register(FunctionalRightsInterceptorExtensions.FunctionalRightsAOPInterceptor<MiroLin.Tech.BL.RecEngine.IRcnABResultControllerHelper<BL.Data.RcnBnkFlowResult, BL.Data.BankTransaction, long,BL.Data.RcnBnkFlow2Bnk, BL.Data.CashFlow, long,BL.Data.RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>>
                (Component.For<MiroLin.Tech.BL.RecEngine.IRcnABResultControllerHelper<BL.Data.RcnBnkFlowResult, BL.Data.BankTransaction, long, BL.Data.RcnBnkFlow2Bnk, BL.Data.CashFlow, long, BL.Data.RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>>().ImplementedBy(typeof(Web.Helpers.RcnBnkFlowResultControllerHelper)).Named("CSRcnBnkFlowResultControllerHelper").LifestyleTransient()));



            // Unlike the int-based edit controllers above, CashGridCode passes string as the third
            // type argument.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<CashGridCode, CashGridCode, string, Web.Models.CashGridCodeIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.CashGridCodeViewModelConfigurator>, BL.Setup.CashGridCodeRights>))
                .Named((typeof(CashGridCode)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // The statistics controller is named after the CashRcnEngineStat type rather than its
            // own controller type.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Web.Controllers.CashRcnEngineStatController))
                .Named((typeof(CashRcnEngineStat)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // Resolving IViewModel<BnkFileEntryLink2Cash> yields this view model. Its fixed name
            // must be unique across the container, not just within this module.
            container.Register(Component.For<MiroLin.Web.ViewModels.IViewModel<BL.Data.BnkFileEntryLink2Cash>>()
                .ImplementedBy<Web.Models.BnkFileEntryLink2CashVm>()
                .Named("BnkFileEntryLink2CashVm").LifestyleTransient());
            // Same arrangement for the statement link entity, also under a fixed, literal name.
            container.Register(Component.For<MiroLin.Web.ViewModels.IViewModel<BL.Data.BnkFileStatementLink2Cash>>()
                .ImplementedBy<Web.Models.BnkFileStatementLink2CashVm>()
                .Named("BnkFileStatementLink2CashVm").LifestyleTransient());

            // Same edit-controller shape, with short as the third type argument.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<CashDiscrepancyLimit, CashDiscrepancyLimit, short, Web.Models.CashDiscrepancyLimitIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.CashDiscrepancyLimitViewModelConfigurator>, CashDiscrepancyLimitRights>))
                .Named((typeof(CashDiscrepancyLimit)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // The first and second type arguments differ here, TransactionLimits and
            // TransactionLimitsVM, whereas the earlier edit controllers repeat the entity type in
            // both places.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<BL.Setup.Payment.TransactionLimits, Web.Models.Setup.Payment.TransactionLimitsVM, short, Web.Models.Setup.Payment.TransactionLimitsIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.Setup.Payment.TransactionLimitsVMconfigurator>, BL.Setup.Payment.TransactionLimitsRights>))
                .Named((typeof(BL.Setup.Payment.TransactionLimits)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // The credit and debit interest registrations share the same generic index model and
            // configurator. They differ only in the entity type (CreditInt or DebitInt), the step
            // type (InterestRateStepC or InterestRateStepD) and the rights class.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<CreditInt, CreditInt, long, Web.Models.InterestTermsBaseIndexModel<CreditInt, InterestRateStepC>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.InterestTermsBaseViewModelConfigurator<CreditInt, InterestRateStepC>>, CreditInterestTermRights>))
                .Named((typeof(CreditInt)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());
            // This is the debit counterpart of the preceding registration, named after DebitInt so
            // the two names stay distinct.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<DebitInt, DebitInt, long, Web.Models.InterestTermsBaseIndexModel<DebitInt, InterestRateStepD>, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.InterestTermsBaseViewModelConfigurator<DebitInt, InterestRateStepD>>, DebitInterestTermRights>))
                .Named((typeof(DebitInt)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // As with TransactionLimits, a separate VM type is passed as the second type argument.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<GeneralFeeIdentificationRule, Web.Models.GeneralFeeIdentificationRuleVM, int, Web.Models.GeneralFeeIdentificationRuleIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.GeneralFeeIdentificationRuleViewModelConfigurator>, GeneralFeeIdentificationRuleRights>))
                .Named((typeof(GeneralFeeIdentificationRule)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // CommissionRule also passes a separate VM, but takes its index model and configurator
            // from the Setup models namespace.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.EditController.BaseEditController<CommissionRule, Web.Models.CommissionRuleVM, int, Web.Models.Setup.CommissionRuleIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.Setup.CommissionRuleViewModelConfigurator>, CommissionRuleRights>))
                .Named((typeof(CommissionRule)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // One Register call adds two components. The report controller is forwarded to
            // IFluentSecurityConfigurator. The file-store controller that follows is not
            // forwarded, so it resolves only as IIxnedorBaseController. Each is named after its
            // own type argument: CashBsdReport for the report controller and
            // CashBsdReportFileStore for the file store.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.Reporting.BaseBsdReportController<CashBsdReport, CashBsdReport, long, Web.Models.Reports.CashBsdReportIndexModel, Web.Models.Reports.CashBsdReportsCardModel, CashBsdReportFileStore, global::BRADEREX.Cash.BL.Reporting.CashBsdReportRights>))
                .Named((typeof(CashBsdReport)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient(),
                Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>()
                .ImplementedBy(typeof(Main.Controllers.AttachmentController.BaseFileStoreController<CashBsdReportFileStore, CashBsdReport>))
                .Named((typeof(CashBsdReportFileStore)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // The three predefined filters share one service type, BasePredefinedFilter<CashFlow,
            // CashGridFilter>. The key string passed to RegisterPredefinedFilter, together with
            // the container, is the only thing that separates them, so each key must differ.
            container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedFilter<BasePredefinedFilter<BL.Data.CashFlow, BL.Setup.CashGridFilter>>(
                Component.For<BasePredefinedFilter<BL.Data.CashFlow, BL.Setup.CashGridFilter>>()
                .ImplementedBy<Web.Models.CashGrid.FilterCashFlowWith1Currency>(), container, "CASH_GRID"));

            // The key "CASH_BALANCE_GRID" ties this default filter to the balance grid.
            container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedFilter<BasePredefinedFilter<BL.Data.CashFlow, BL.Setup.CashGridFilter>>(
                Component.For<BasePredefinedFilter<BL.Data.CashFlow, BL.Setup.CashGridFilter>>()
                .ImplementedBy<Web.Models.Balances.CashBalanceGridFilterDefault>(), container, "CASH_BALANCE_GRID"));

            // The key "CASH_BALANCE_CHART" ties this filter to the chart, and its implementation
            // comes from the Controllers namespace rather than the Models namespace.
            container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedFilter<BasePredefinedFilter<BL.Data.CashFlow, BL.Setup.CashGridFilter>>(
                Component.For<BasePredefinedFilter<BL.Data.CashFlow, BL.Setup.CashGridFilter>>()
                .ImplementedBy<Web.Controllers.CashBalancePredefinedFilter>(), container, "CASH_BALANCE_CHART"));

            // The cash flows' and the cash accounts' views defined in code, offered by their lists (the grids' default key "*").
            foreach (var view in new[] { typeof(Web.Models.CashFlowModels.ViewCashFlowForExcel), typeof(Web.Models.CashFlowModels.ViewCashFlowCashStatisticInLine),
                typeof(Web.Models.CashFlowModels.ViewCashFlowCashStatisticInColumn), typeof(Web.Models.CashFlowModels.ViewCashFlowCashStatisticInColumnInUsd),
                typeof(Web.Models.CashFlowModels.ViewCashFlowCashStatisticCombinedDetails), typeof(Web.Models.CashFlowModels.ViewCashFlowCashStatisticSeria),
                typeof(Web.Models.CashFlowModels.ViewCashFlowCashStatisticCalculatedSeria), typeof(Web.Models.CashFlowModels.ViewCashFlowDefViewWithLifeCycleStatus),
                typeof(Web.Models.CashFlowModels.ViewCashFlowDefViewWithOriginInfo), typeof(Web.Models.CashFlowModels.ViewMnlRcnCashFlowScrollableRec),
                typeof(Web.Models.CashFlowModels.ViewCashFlowDefaultDI), typeof(Web.Models.CashFlowModels.ViewCashFlowDefaultGenerated) })
                container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedView(
                    Component.For<BasePredefinedView<BL.Data.CashFlow, EntityViewParameters>>().ImplementedBy(view), container, "*"));
            // Each type in the array becomes its own registration under
            // BasePredefinedView<Account2Cash, EntityViewParameters>, all with the same key "*".
            // To offer another Account2Cash view, add its type to this array.
            foreach (var view in new[] { typeof(Web.Models.Setup.ViewAccount2CashIndexModel), typeof(Web.Models.Setup.ViewAccount2CashInterco),
                typeof(Web.Models.Setup.ViewAccount2CashDiscrByTrnDate), typeof(Web.Models.Setup.ViewAccount2CashDiscrByValDate),
                typeof(Web.Models.Setup.ViewAccount2CashCashBalanceChartByCompany), typeof(Web.Models.Setup.ViewAccount2CashCashBalanceChartByBank) })
                container.Register(MiroLin.Web.RegistrationExtensions.RegisterPredefinedView(
                    Component.For<BasePredefinedView<Account2Cash, EntityViewParameters>>().ImplementedBy(view), container, "*"));

            // The helper is registered through the non-generic Component.For(Type) overload under
            // a fixed, literal name.
            container.Register(Component.For(typeof (Helpers.IAutomaticBalancingControllerHelper))
                .ImplementedBy(typeof (Helpers.AutomaticBalancingControllerHelper))
                .Named("AutomaticBalancingControllerHelper").LifestyleTransient());
            // left out: Models.AutomaticBalancing.IAutomaticBalancingGridModelHelper / AutomaticBalancingGridModelHelper are not in the sources and nothing calls them
            // container.Register(Component.For(typeof (Models.AutomaticBalancing.IAutomaticBalancingGridModelHelper))
            //     .ImplementedBy(typeof (Models.AutomaticBalancing.AutomaticBalancingGridModelHelper))
            //     .Named("AutomaticBalancingGridModelHelper").LifestyleTransient());

            container.Register(Component.For(typeof (Helpers.IZBASettingsHelper))
                .ImplementedBy(typeof (Helpers.ZBASettingsHelper))
                .Named("ZBASettingsHelper").LifestyleTransient());

            // This configuration is registered for both the non-generic
            // IPredefinedCustomCellGridConfig and its generic form closed over the balance model
            // and chart DTO. Because it is a singleton, every resolution shares one instance, and
            // any state it keeps is shared too.
            container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<Web.Models.CashBalancePortlet.CashBalanceModel, BL.Data.Portlets.CashBalanceChartDto>>()
                .ImplementedBy<Web.Controllers.CashBalanceCustomCellsConfiguration>()
                .Named("CashBalanceCustomCellsConfiguration").LifestyleSingleton());

            // The read-only controller takes no separate entity type argument, so the
            // BankingFileVM view model type supplies its component name.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.ReadOnlyController.BaseReadOnlyController<Web.Models.Payment.BankingFileVM, long, Web.Models.Payment.BankingFileIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<Web.Models.Payment.BankingFileViewModelConfigurator>, BankingFileRights>))
                .Named((typeof(Web.Models.Payment.BankingFileVM)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // The card configurator and rights types come from the GeneralSetup namespaces, while
            // the component is named after AccountCounterParty2Cash.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>().Forward<MiroLin.Web.FunctionalRights.IFluentSecurityConfigurator>()
                .ImplementedBy(typeof(Main.Controllers.ReadOnlyController.BaseReadOnlyWithExtentionsController<AccountCounterParty2Cash, long, Web.Models.Accounts.AccountCounterParty2CashIndexModel,
                                               MiroLin.Web.Models.CardModel.ConfiguredCardModel<GeneralSetup.Web.Models.Account.CounterPartyAccountViewModelConfigurator>, GeneralSetup.BL.CounterPartyAccountRights>))
                .Named((typeof(AccountCounterParty2Cash)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());



            // Like the report file store, this controller is not forwarded to
            // IFluentSecurityConfigurator and resolves only as IIxnedorBaseController.
            container.Register(Component.For<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>()
                .ImplementedBy(typeof(Main.Controllers.AttachmentController.BaseFileStoreController<BL.Data.Exchange.SpotExchangeFileStore, BL.Data.Exchange.SpotExchange>))
                .Named((typeof(BL.Data.Exchange.SpotExchangeFileStore)).GetModuleControllerComponentName(moduleAreaName)).LifestyleTransient());

            // Unlike the three other custom-cell configurations, this one is registered only under
            // the non-generic interface, so it cannot be resolved by a model and DTO pair.
            container.Register(Component.For<IPredefinedCustomCellGridConfig>()
                .ImplementedBy<Web.Controllers.BankAccountAnalysisCustomCellsConfiguration>()
                .Named("BankAccountAnalysisCustomCellsConfiguration").LifestyleSingleton());

            // This configuration is registered under both the non-generic interface and the
            // generic one closed over the reconciliation statistics model and DTO. As a singleton
            // it is shared by every resolution.
            container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<Web.Models.CashRcnResultStatsPortlet.CashRcnResultStatsModel, BL.Data.Portlets.Reconciliation.CashRcnResultStatsDto>>()
                .ImplementedBy<Web.Controllers.CashRcnResStatsCustomCellsConfiguration>()
                .Named("CashRcnResStatsCustomCellsConfiguration").LifestyleSingleton());

            // Same dual registration for the statistics-by-date configuration, whose DTO comes
            // from the Reconciliation BL assembly.
            container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<Web.Models.CashRcnStatsByDatePortlet.CashRcnStatsByDateModel, global::BRADEREX.Reconciliation.BL.Data.CashRcnStatsByDateDto>>()
                .ImplementedBy<Web.Controllers.CashRcnStatsByDateCustomCellsConfiguration>()
                .Named("CashRcnStatsByDateCustomCellsConfiguration").LifestyleSingleton());

            // The payment transfers' calculated columns, read by their closed type (one per kind of transfer) by the grids.
            container.Register(Component.For(typeof(Web.Models.Payment.PaymentCalcFieldsConfig<>)).LifestyleTransient());
            // Likewise the templates' (their grids, TemplateIndexModelBase).
            container.Register(Component.For(typeof(BL.Data.Payment.TemplateCalcFieldConfigBase<>)).LifestyleTransient());

            //Register model profile extensions
            container.Register(Component.For(typeof(IProfileExtension<,,,>))
                .ImplementedBy(typeof(Web.Models.Intercompany.IntercoVMProfileExtension<,,,>), new IntercoVMProfileExtMatchingStrategy(), new IntercoVMProfileExtServiceStratagy())
                .Named(typeof(Web.Models.Intercompany.IntercoVMProfileExtension<,,,>).Name + Guid.NewGuid())
                .PerUsageOperationLifestyle());

            // The service has four generic parameters, but this implementation has three.
            // Four2ThreeProfileExtMatchingStrategy bridges the gap by passing on the first three
            // requested arguments. Example: a request for IProfileExtension<A, B, C, D>, where A
            // implements IEntityTemplate, resolves to EntityTemplateVMProfileExtension<A, B, C>,
            // and D is dropped. Appending a new Guid to the name keeps it unique even when both
            // extensions serve the same open service, but it also means the name differs on every
            // run and cannot be used for lookup.
            container.Register(Component.For(typeof(IProfileExtension<,,,>))
                .ImplementedBy(typeof(Web.Models.Payment.EntityTemplateVMProfileExtension<,,>), new Four2ThreeProfileExtMatchingStrategy(), new EntityTemplateVMProfileExtServiceStratagy())
                .Named(typeof(Web.Models.Payment.EntityTemplateVMProfileExtension<,,>).Name + Guid.NewGuid())
                .PerUsageOperationLifestyle());
        }
    }

    /// <summary>
    /// Windsor asks this strategy whether the Interco profile extension may serve a requested
    /// closed IProfileExtension type. Requests for which it returns false are left to other
    /// registered implementations.
    /// </summary>
    class IntercoVMProfileExtServiceStratagy : IGenericServiceStrategy
    {
        /// <summary>
        /// The result comes from two checks on the requested type's generic arguments. The third
        /// argument must implement IIntercoVM, and the first must derive from CashFlowsGenerator.
        /// </summary>
        public bool Supports(Type service, Castle.Core.ComponentModel component)
        {
            var genericArgs = service.GetGenericArguments();
            // IsSubclassOf is strict, so a request whose first argument is CashFlowsGenerator
            // itself returns false. Only types that derive from it are supported.
            return genericArgs[2].IsImplementInterface(typeof(Web.Models.Intercompany.IIntercoVM))
                && genericArgs[0].IsSubclassOf(typeof(BL.Data.CashFlowsGeneration.CashFlowsGenerator));
        }
    }

    /// <summary>
    /// This strategy supplies the four type arguments used to close
    /// IntercoVMProfileExtension&lt;,,,&gt; for a given request.
    /// </summary>
    class IntercoVMProfileExtMatchingStrategy : IGenericImplementationMatchingStrategy
    {
        /// <summary>
        /// The first three arguments are copied from the request. The fourth is not the request's
        /// fourth but a type derived from the first argument.
        /// </summary>
        public Type[] GetGenericArguments(Castle.Core.ComponentModel model, Castle.MicroKernel.Context.CreationContext context)
        {
            var requestGenericArgs = context.RequestedType.GetGenericArguments();
            // The fourth argument is found in the IBaseTransactionProperties<> interface
            // implemented by the first requested argument. Example: a request for
            // IProfileExtension<G, X, V, Y>, where G implements IBaseTransactionProperties<T1>,
            // closes the implementation as IntercoVMProfileExtension<G, X, V, T1>, and Y is
            // ignored.
            var transactionType = requestGenericArgs[0].GetImplementedGenericInterface(typeof(BL.Data.Transaction.IBaseTransactionProperties<>)).GetGenericArguments()[0];
            // The returned order must match the implementation's generic parameter order, because
            // Windsor closes the open type positionally.
            return new[]{requestGenericArgs[0], requestGenericArgs[1], requestGenericArgs[2], transactionType};
        }
    }

    /// <summary>
    /// This strategy limits the entity-template profile extension to requests whose first generic
    /// argument implements IEntityTemplate.
    /// </summary>
    class EntityTemplateVMProfileExtServiceStratagy : IGenericServiceStrategy
    {
        /// <summary>
        /// Only the first of the four requested arguments is inspected. The other three are
        /// accepted whatever they are.
        /// </summary>
        public bool Supports(Type service, Castle.Core.ComponentModel component)
        {
            var genericArgs = service.GetGenericArguments();
            return genericArgs[0].IsImplementInterface(typeof(MiroLin.Tech.BL.EntityTemplates.IEntityTemplate));
        }
    }

    /// <summary>
    /// This strategy adapts a four-argument service request to the three-parameter
    /// EntityTemplateVMProfileExtension&lt;,,&gt;.
    /// </summary>
    class Four2ThreeProfileExtMatchingStrategy : IGenericImplementationMatchingStrategy
    {
        /// <summary>
        /// Closing the implementation needs exactly three types, so this method returns a new array
        /// rather than the request's four arguments.
        /// </summary>
        public Type[] GetGenericArguments(Castle.Core.ComponentModel model, Castle.MicroKernel.Context.CreationContext context)
        {
            var requestGenericArgs = context.RequestedType.GetGenericArguments();
            // The first three requested arguments are kept in order and the fourth is discarded.
            return new[] { requestGenericArgs[0], requestGenericArgs[1], requestGenericArgs[2] };
        }
    }
}
