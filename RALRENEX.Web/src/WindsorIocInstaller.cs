/*
 * Registers this module's web components in a Castle Windsor container through two installers. The
 * first computes the module area once. It registers read-only controllers for setup entities and
 * file-store controllers for transactions, naming both by entity type and that area. It then adds
 * grid cell configurations, predefined filters and views for portlets, and an audit controller.
 * The second installer scans this assembly by convention and registers every non-generic
 * controller helper it finds. Neither installer depends on the other, and each registration is
 * independent of the order of the others.
 */
using System;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModelConfiguration;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Account;
using BRADEREX.GeneralSetup.Web.Models.Bank;
using BRADEREX.GeneralSetup.Web.Models.BankBranch;
using BRADEREX.GeneralSetup.Web.Models.Company;
using BRADEREX.GeneralSetup.Web.Models.CounterParty;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Accounts;
using RALRENEX.Web.Models.CounterParties.Bank;
using RALRENEX.Web.Models.CounterParties.BankBranch;
using RALRENEX.Web.Models.CounterParties.Company;
using RALRENEX.Web.Models.CounterParties.CounterParty;
using RALRENEX.Web.Models.Portlets;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace RALRENEX.Web
{
    /// <summary>
    /// Installer for controllers and portlet components. It only registers components; nothing is
    /// resolved or created while Install runs.
    /// </summary>
    public class WindsorIocInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Performs all registrations in one pass. The store argument is not read, so all
        /// configuration comes from the types and strings written here.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Fails before any Register call, so a null container never leaves a partial set of
            // registrations behind.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The area is derived from this installer's own type and is computed once. The same
            // value feeds every GetModuleControllerComponentName call below, so all entity
            // controllers here are named for one module area.
            string area = ModuleDataAttribute.GetCurrentModuleAreaName(GetType());

            // The pattern for the seven setup entities: one transient component serves both
            // IIxnedorBaseController and IFluentSecurityConfigurator through Forward. The generic
            // arguments fix the entity, key type, index model, card model configurator and rights
            // class. Company uses an int key.
            container.Register(Component.For<IIxnedorBaseController>()
                    .Forward<IFluentSecurityConfigurator>()
                    .ImplementedBy<BaseReadOnlyWithExtentionsController<Company2DI, int, Company2DIIndexModel,
                        ConfiguredCardModel<CompanyViewModelConfigurator>, CompanyRights>>()
                    .Named(typeof(Company2DI).GetModuleControllerComponentName(area))
                    .LifestyleTransient());

            // Same shape as the Company registration, with counterparty models and rights and an
            // int key.
            container.Register(Component.For<IIxnedorBaseController>()
                    .Forward<IFluentSecurityConfigurator>()
                    .ImplementedBy<BaseReadOnlyWithExtentionsController<CounterParty2DI, int, CounterParty2DIIndexModel,
                        ConfiguredCardModel<CounterPartyViewModelConfigurator>, CounterPartyRights>>()
                    .Named(typeof(CounterParty2DI).GetModuleControllerComponentName(area))
                    .LifestyleTransient());

            // Same shape for bank branches, also keyed by int.
            container.Register(Component.For<IIxnedorBaseController>()
                    .Forward<IFluentSecurityConfigurator>()
                    .ImplementedBy<BaseReadOnlyWithExtentionsController<BankBranch2DI, int, BankBranch2DIIndexModel,
                        ConfiguredCardModel<BankBranchViewModelConfigurator>, BankBranchRights>>()
                    .Named(typeof(BankBranch2DI).GetModuleControllerComponentName(area))
                    .LifestyleTransient());

            // Same shape for banks, also keyed by int.
            container.Register(Component.For<IIxnedorBaseController>()
                    .Forward<IFluentSecurityConfigurator>()
                    .ImplementedBy<BaseReadOnlyWithExtentionsController<Bank2DI, int, Bank2DIIndexModel,
                        ConfiguredCardModel<BankViewModelConfigurator>, BankRights>>()
                    .Named(typeof(Bank2DI).GetModuleControllerComponentName(area))
                    .LifestyleTransient());

            // Account entities use a long key, unlike the int-keyed company, counterparty, bank
            // and bank branch controllers above.
            container.Register(Component.For<IIxnedorBaseController>()
                .Forward<IFluentSecurityConfigurator>()
                .ImplementedBy<BaseReadOnlyWithExtentionsController<AccountCP2DI, long,
                            AccountCounterParty2DIIndexModel,
                            ConfiguredCardModel<CounterPartyAccountViewModelConfigurator>,
                            CounterPartyAccountRights>>()
                .Named(typeof(AccountCP2DI).GetModuleControllerComponentName(area))
                .LifestyleTransient());

            // Only the two account controllers attach OnCreate. Because the lifestyle is
            // transient, the callback runs on every resolve, not once. It passes the concrete
            // runtime type of the new controller to ControllersMetadata with a HiddenCategory and
            // the "*" argument.
            container.Register(Component.For<IIxnedorBaseController>()
                    .Forward<IFluentSecurityConfigurator>()
                    .ImplementedBy<BaseReadOnlyWithExtentionsController<
                        AccountBB2DI, long, AccountBankBranch2DIIndexModel,
                        ConfiguredCardModel<BankBranchAccountViewModelConfigurator>, BankBranchAccountRights>>()
                    .Named(typeof(AccountBB2DI).GetModuleControllerComponentName(area))
                    .OnCreate(c => ControllersMetadata.AddTypeTaskCategory(c.GetType(), new HiddenCategory(), null, "*", false))
                .LifestyleTransient());

            // Mirrors the bank branch account registration, with bank account models and rights
            // and the same OnCreate callback on every creation.
            container.Register(Component.For<IIxnedorBaseController>()
                    .Forward<IFluentSecurityConfigurator>()
                    .ImplementedBy<BaseReadOnlyWithExtentionsController<
                        AccountB2DI, long, AccountBank2DIIndexModel,
                        ConfiguredCardModel<BankAccountViewModelConfigurator>, BankAccountRights>>()
                    .Named(typeof(AccountB2DI).GetModuleControllerComponentName(area))
                    .OnCreate(c => ControllersMetadata.AddTypeTaskCategory(c.GetType(), new HiddenCategory(), null, "*", false))
                .LifestyleTransient());

            #region DI Request For Service

            // File-store controllers pair a file-store type with its transaction entity. They are
            // registered only as IIxnedorBaseController, without the IFluentSecurityConfigurator
            // forward used above. They are named by the file-store type and area.
            container.Register(Component.For<IIxnedorBaseController>()
                   .ImplementedBy<BaseFileStoreController<BondCreditFileStore, BondCredit>>()
                   .Named(typeof(BondCreditFileStore).GetModuleControllerComponentName(area))
                   .LifestyleTransient());
            // Same file-store pattern for discounts.
            container.Register(Component.For<IIxnedorBaseController>()
               .ImplementedBy<BaseFileStoreController<DiscountFileStore, Discount>>()
               .Named(typeof(DiscountFileStore).GetModuleControllerComponentName(area))
               .LifestyleTransient());
            // Same file-store pattern for straight loans.
            container.Register(Component.For<IIxnedorBaseController>()
                .ImplementedBy<BaseFileStoreController<StraightLoanFileStore, StraightLoan>>()
                .Named(typeof(StraightLoanFileStore).GetModuleControllerComponentName(area))
                .LifestyleTransient());
            // Same file-store pattern for term deposits.
            container.Register(Component.For<IIxnedorBaseController>()
                .ImplementedBy<BaseFileStoreController<TermDepositFileStore, TermDeposit>>()
                    .Named(typeof(TermDepositFileStore).GetModuleControllerComponentName(area))
                    .LifestyleTransient());
            // Same file-store pattern for term borrowings.
            container.Register(Component.For<IIxnedorBaseController>()
                .ImplementedBy<BaseFileStoreController<TermBorrowingFileStore, TermBorrowing>>()
                    .Named(typeof(TermBorrowingFileStore).GetModuleControllerComponentName(area))
                    .LifestyleTransient());
            // Same file-store pattern for term loans.
            container.Register(Component.For<IIxnedorBaseController>()
                .ImplementedBy<BaseFileStoreController<TermLoanFileStore, TermLoan>>()
                    .Named(typeof(TermLoanFileStore).GetModuleControllerComponentName(area))
                    .LifestyleTransient());
            // Same file-store pattern for movable leasing.
            container.Register(Component.For<IIxnedorBaseController>()
                .ImplementedBy<BaseFileStoreController<MovableLeasingFileStore, MovableLeasing>>()
                .Named(typeof(MovableLeasingFileStore).GetModuleControllerComponentName(area))
                .LifestyleTransient());

            #endregion

            #region Portlet CustomCell

            // Custom-cell configurations are exposed both as the non-generic interface and as the
            // generic interface closed over their model and DTO pair. Names come from nameof, not
            // from the area. The outstanding and treasury configurations are singletons, so one
            // instance is shared by every resolve.
            container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<DiOutstandingModel, DiOutstandingDto>>()
                .ImplementedBy<DiOutstandingCustomCellsConfiguration>()
                .LifestyleSingleton()
                .Named(nameof(DiOutstandingCustomCellsConfiguration)));

            // Treasury cell configuration, also a singleton shared across resolves.
            container.Register(Component.For<IPredefinedCustomCellGridConfig,
                    IPredefinedCustomCellGridConfig<DiTreasuryModel, DiTreasuryDto>>()
                .ImplementedBy<DiTreasuryCustomCellsConfiguration>()
                .LifestyleSingleton()
                .Named(nameof(DiTreasuryCustomCellsConfiguration)));

            // Balance sheet notes and credit lines are transient, so each resolve gets a fresh
            // configuration, unlike the two singletons above.
            container.Register(Component.For<IPredefinedCustomCellGridConfig,
                    IPredefinedCustomCellGridConfig<BalanceSheetNotesModel, BalanceSheetNotesDto>>()
                .ImplementedBy<BalanceSheetNotesCustomCellsConfiguration>()
                .LifestyleTransient()
                .Named(nameof(BalanceSheetNotesCustomCellsConfiguration)));

            // Credit line cell configuration, transient like balance sheet notes.
            container.Register(Component.For<IPredefinedCustomCellGridConfig, IPredefinedCustomCellGridConfig<CreditLinesPortletModel, DiCreditLineDto>>()
                .ImplementedBy<CreditLinesCustomCellsConfiguration>()
                .LifestyleTransient()
                .Named(nameof(CreditLinesCustomCellsConfiguration)));

            #endregion Portlet CustomCell

            #region Portlet PredefinedFilter

            // RegisterPredefinedFilter takes the unnamed registration, the container and a portlet
            // key string, and returns what is passed to Register. Entries that pass the same key
            // are grouped under one portlet. For example, "OutstandingPortler" receives two
            // filters here and two views below, all over PaymentScheduleBase.
            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component.For<BasePredefinedFilter<PaymentScheduleBase, DiOutstandingFilter>>()
                .ImplementedBy<DiOutstandingPredefinedFilterByRateType>(),
                container, "OutstandingPortler"));

            // Credit line filter under its own portlet key "DiCreditLinePortlet".
            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component.For<BasePredefinedFilter<PaymentScheduleBase, CreditLineReportFilter>>()
                .ImplementedBy<CreditLineReportPredefinedFilter>(),
                container, "DiCreditLinePortlet"));

            // Second outstanding filter with the same service type and key as the rate-type filter
            // above. The two differ only in implementation.
            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component.For<BasePredefinedFilter<PaymentScheduleBase, DiOutstandingFilter>>()
                .ImplementedBy<DiOutstandingPredefinedFilterBySubCategories>(),
                container, "OutstandingPortler"));

            #endregion Portlet PredefinedFilter

            // RegisterPredefinedView follows the same shape as the filter helper, with views
            // instead of filters. The two outstanding views share one service type and key, like
            // the two outstanding filters.
            container.Register(RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<PaymentScheduleBase, DiOutstandingStructure>>()
                .ImplementedBy<DiOutstandingPredefinedViewForOutstandingSerie>(),
                container, "OutstandingPortler"));

            // Credit line view under "DiCreditLinePortlet", matching the credit line filter's key.
            container.Register(RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<PaymentScheduleBase, CreditLineReportStructure>>()
                .ImplementedBy<CreditLineReportPredefinedView>(),
                container, "DiCreditLinePortlet"));

            // Balance sheet notes gets a view but no predefined filter in this installer.
            container.Register(RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<PaymentScheduleBase, BalanceSheetNotesStructure>>()
                .ImplementedBy<BalanceSheetNotesReportPredefinedView>(),
                container, "BalanceSheetNotesPortler"));

            // Second outstanding view, same service type and key as the outstanding serie view
            // above.
            container.Register(RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<PaymentScheduleBase, DiOutstandingStructure>>()
                .ImplementedBy<DiOutstandingPredefinedViewForAvgRateSerie>(),
                container, "OutstandingPortler"));

            // Treasury portlet: one filter here and two views below, all under
            // "DiTreasuryPortler".
            container.Register(RegistrationExtensions.RegisterPredefinedFilter(Component.For<BasePredefinedFilter<PaymentScheduleBase, DiTreasuryFilter>>()
                .ImplementedBy<DiTreasuryPredefinedFilter>(),
                container, "DiTreasuryPortler"));

            // First treasury view.
            container.Register(RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<PaymentScheduleBase, DiTreasuryStructure>>()
                .ImplementedBy<DiTreasuryPredefinedView>(),
                container, "DiTreasuryPortler"));

            // Second treasury view, same service type and key as the first.
            container.Register(RegistrationExtensions.RegisterPredefinedView(Component.For<BasePredefinedView<PaymentScheduleBase, DiTreasuryStructure>>()
                .ImplementedBy<DiTreasuryPredefinedExtendedView>(),
                container, "DiTreasuryPortler"));

            // The audit controller is registered under three services: the base controller
            // interface, the closed BaseExtentionController type and IAuditController with a long
            // key. It uses a fixed literal name instead of an area-derived one.
            container.Register(Component.For<IIxnedorBaseController,
                    BaseExtentionController<BaseTransactionDI, long, BaseTransactionDIRights, BaseTransactionDIIndexModel,
                        ConfiguredCardModel<VMConfigurator<BaseTransactionDI, long>>>,
                    IAuditController<long>>()
                .ImplementedBy<RALRENEX.Web.Controllers.BaseTransactionDIAuditController>()
                .LifestyleTransient()
                .Named("BaseTransactionDIAuditController"));
        }
    }

    /// <summary>
    /// Convention-based installer for controller helpers in this web assembly.
    /// </summary>
    public class ControllersHelpersWindsorIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Fails before the assembly scan starts if no container is given.
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }
            // Scans only the assembly that holds this installer. It keeps types based on
            // IControllerHelper and exposes each one under the interfaces it implements. Generic
            // types are skipped. Each component is named by the class's simple name and is
            // transient; for example, a class FooHelper is registered as "FooHelper". Component
            // names must be unique in the container, so two helper classes with the same simple
            // name in different namespaces would clash at registration.
            container.Register(
            Classes.FromAssembly(GetType().Assembly)
                .BasedOn(typeof(IControllerHelper))
                .WithService.FromInterface()
                .Unless((type => type.IsGenericType))
                .Configure(comp => comp.Named(comp.Implementation.Name).LifestyleTransient()));

        }
    }
}
