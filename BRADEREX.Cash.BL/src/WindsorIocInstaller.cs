/*
 * Registers the cash module's components in a Castle Windsor container through one Install call.
 * Most components go straight into the container, grouped by service type, and several service
 * types have more than one implementation, so the order of registration decides which one Windsor
 * returns by default. Open generic services are registered with GUID-suffixed names so that
 * repeated registrations never clash. The last steps hand work to MiroLin.BL.Model: a callback run
 * over inspected assembly types that derive from PaymentTransferBase, generalized open-generic
 * registrations, and two convention scans for repositories and cash-flow generator classes.
 */
#region

using System;
using Castle.MicroKernel.Facilities;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.ActionContext;
using MiroLin.OData.Controllers;
using MiroLin.OData.Controllers.Dto;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.ClaimLetters;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Portlets;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.OData.Controllers;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.SCServiceCommunication;
using BRADEREX.Cash.BL.ZBA;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Cash.BL.AutomaticBalancing;
using Castle.Facilities.TypedFactory;
using Guid = System.Guid;

#endregion

namespace BRADEREX.Cash.BL
{
    /// <summary>
    /// Registers the cash module's services, import helpers, validation managers and OData
    /// controllers with Windsor. Some registrations are handed to MiroLin.BL.Model and applied
    /// later by that model.
    /// </summary>
    public class WindsorIocInstaller : IWindsorInstaller
    {
        #region IWindsorInstaller Members

        /// <summary>
        /// Windsor calls this when the installer is passed to container.Install. Many components
        /// carry fixed names, and Windsor rejects a second component with the same name, so this
        /// must run only once per container. The configuration store is never read.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Fails at once on a null container rather than on the first Register call below.
            if (container == null) throw new ArgumentNullException("container");

            // Several of these services have more than one implementation. IImportLookup<object[],
            // BankAccountIdentifierCP>, IImportLookup, IImportHelper and IManualRcnProcess are
            // examples. Windsor, by default, resolves the first component registered for a
            // service, so BankAccountIdentifierCPLookupWithCTPCreation comes before
            // BankAccountIdentifierCPLookup for that lookup, and ManualRcnBreakdownProcess for
            // IManualRcnProcess. The others are reached by name or through collection resolution.
            // Reordering these entries changes which class callers receive. The IServiceFactory<>
            // entry has no implementation: AsFactory turns it into a typed factory, which needs
            // TypedFactoryFacility already added to the container.
            container.Register(
                // services registrations
                Component.For<IImportLookup, IImportLookup<object[], BankAccountIdentifierCP>, BankAccountIdentifierCPLookupWithCTPCreation>()
                    .ImplementedBy<BankAccountIdentifierCPLookupWithCTPCreation>()
                    .LifestyleSingleton()
                    .Named("BankAccountIdentifierCPLookupWithCTPCreation"),
                Component.For<IImportLookup, IImportLookup<object[], BankAccountIdentifierC>, BankAccountIdentifierCLookup>()
                    .ImplementedBy<BankAccountIdentifierCLookup>()
                    .LifestyleSingleton()
                    .Named("BankAccountIdentifierCLookup"),
                Component.For<IImportLookup, IImportLookup<object[], BankAccountIdentifierCP>, BankAccountIdentifierCPLookup>()
                    .ImplementedBy<BankAccountIdentifierCPLookup>()
                    .LifestyleSingleton()
                    .Named("BankAccountIdentifierCPLookup"),
                Component.For<IFileEntryImportHelper, IFileEntryImportHelper<BnkFileStatement, BnkFileStatementEntry>, BnkFileEntry2CashImportHelper>()
                    .ImplementedBy<BnkFileEntry2CashImportHelper>()
                    .PerUsageOperationLifestyle(),

                Component.For<IImportHelper, IImportHelper<CashFlow>, CashFlowImportHelper>()
                    .ImplementedBy<CashFlowImportHelper>()
                    .PerUsageOperationLifestyle()
                    .Named("CashFlowImportHelper"),
                Component.For<IImportHelper, IImportHelper<CounterPartyAccount>, CounterPartyAccountWithCTPImportHelper>()
                    .ImplementedBy<CounterPartyAccountWithCTPImportHelper>()
                    .PerUsageOperationLifestyle()
                    .Named("CounterPartyAccountWithCTPImportHelper"),

                Component.For<IManualRcnProcess>()
                    .ImplementedBy<ManualRcnBreakdownProcess>()
                    .Named("ManualRcnBreakdownProcess")
                    .LifeStyle.Transient,
                Component.For<IManualRcnProcess>()
                    .ImplementedBy<ManualRcnByCreationProcess>()
                    .Named("ManualRcnByCreationProcess")
                    .LifeStyle.Transient,
                Component.For<IManualRcnProcess>()
                    .ImplementedBy<ManualRcnRegularProcess>()
                    .Named("ManualRcnRegularProcess")
                    .LifeStyle.Transient,
                Component.For<IManualRcnProcessBuilderFactory>()
                    .ImplementedBy<ManualRcnProcessBuilderFactory>()
                    .Named("ManualRcnProcessBuilderFactory")
                    .LifeStyle.Transient,
                Component.For<IManualRcnProcessFactory>()
                    .ImplementedBy<ManualRcnProcessFactory>()
                    .Named("ManualRcnProcessFactory")
                    .LifeStyle.Transient,

                Component.For<FeeStepCalculator<GeneralFee, int, FeeStepGF>>()
                    .ImplementedBy<GeneralFeeStepCalculator>()
                    .Named("GeneralFeeStepCalculator")
                    .LifestyleSingleton(),
                Component.For<FeeStepCalculator<Commission, int, RateStep>>()
                    .ImplementedBy<CommissionStepCalculator>()
                    .Named("CommissionStepCalculator")
                    .LifestyleSingleton(),

                Component.For<IFeeBL>()
                    .ImplementedBy<FeeBL>()
                    .PerUsageOperationLifestyle()
                    .Named("FeeBL"),

                Component.For<ITransactionLimitsBL>()
                    .ImplementedBy<TransactionLimitsBL>()
                    .PerUsageOperationLifestyle()
                    .Named("TransactionLimitsBL"),

                Component.For<IInterestCalculator>()
                    .ImplementedBy<InterestCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("InterestCalculator"),

                Component.For<IInterestTermService>()
                    .ImplementedBy<InterestTermService>()
                    .PerUsageOperationLifestyle()
                    .Named("InterestTermService"),

                Component.For<ICalendarService>()
                    .ImplementedBy<CalendarService>()
                    .PerUsageOperationLifestyle()
                    .Named("CalendarService"),
                Component.For<ICommissionService>()
                    .ImplementedBy<CommissionService>()
                    .PerUsageOperationLifestyle()
                    .Named("CommissionService"),
                Component.For<IIntervalService>()
                    .ImplementedBy<IntervalService>()
                    .PerUsageOperationLifestyle()
                    .Named("IntervalService"),
                Component.For<IBankContractTermService>()
                    .ImplementedBy<BankContractTermService>()
                    .PerUsageOperationLifestyle()
                    .Named("BankContractTermService"),

                Component.For(typeof(IServiceFactory<>)).AsFactory(),

                Component.For<IIntervalCalculator>()
                    .ImplementedBy<IntervalCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("IntervalCalculator"),
                Component.For<IAccountManagementFeeCalculator>()
                    .ImplementedBy<AccountManagementFeeCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("AccountManagementFeeCalculator"),
                Component.For<IHighestOverdraftFeeCalculator>()
                    .ImplementedBy<HighestOverdraftFeeCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("HighestOverdraftFeeCalculator"),
                Component.For<INotUsedFeeCalculator>()
                    .ImplementedBy<NotUsedFeeCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("NotUsedFeeCalculator"),
                Component.For<IBankAccountAnalysisCalculatorFactory>()
                    .ImplementedBy<BankAccountAnalysisCalculatorFactory>()
                    .PerUsageOperationLifestyle()
                    .Named("BankAccountAnalysisCalculatorFactory"),
                Component.For<ICommissionNumberCalculator>()
                    .ImplementedBy<CommissionNumberCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("CommissionNumberCalculator"),

                Component.For<IBalancesServiceFactory>()
                    .ImplementedBy<BalancesServiceFactory>()
                    .PerUsageOperationLifestyle()
                    .Named("BalancesServiceFactory"),
                Component.For<ICurrencyRateServiceFactory>()
                    .ImplementedBy<CurrencyRateServiceFactory>()
                    .PerUsageOperationLifestyle()
                    .Named("CurrencyRateServiceFactory"),
                Component.For<IDetailStatementsConverterFactory>()
                    .ImplementedBy<DetailStatementsConverterFactory>()
                    .PerUsageOperationLifestyle()
                    .Named("DetailStatementsConverterFactory"),

                Component.For<IBankAccountAnalysisService>()
                    .ImplementedBy<BankAccountAnalysisService>()
                    .PerUsageOperationLifestyle()
                    .Named("BankAccountAnalysisService"),
                Component.For<IPremiumsService>()
                    .ImplementedBy<PremiumsService>()
                    .PerUsageOperationLifestyle()
                    .Named("PremiumsService"),
                Component.For<IAutomaticBalancingServiceFactory>()
                    .ImplementedBy<AutomaticBalancingServiceFactory>()
                    .PerUsageOperationLifestyle()
                    .Named("AutomaticBalancingServiceFactory"),
                // its rights definition names the interface, which the rights definitions' repository scan does not register; its validator asks for the base interface
                Component.For<IAutomaticCashPoolingTermRepository, GeneralSetup.BL.BMT.IBestMatchTriangleRepository<AutomaticCashPoolingTerm, long, Account2Cash>>()
                    .ImplementedBy<AutomaticCashPoolingTermRepository>()
                    .PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor()
                    .Named("AutomaticCashPoolingTermRepository"),
                // the transfers' cards ask for the interface, the chart's card saves through IRepository<IntercoChart, long> (its links' pairs, its dropped links);
                // the rights definition names IRepositoryExtended<IntercoChart, long>: the chart's repository serves it in place of the plain RepositoryExtended
                Component.For<IIntercoChartRepository, IRepository<IntercoChart, long>, IRepositoryExtended<IntercoChart, long>>()
                    .ImplementedBy<IntercoChartRepository>()
                    .PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor()
                    .Named("IntercoChartRepository"),
                Component.For<IProposalAmountService>()
                    .ImplementedBy<ProposalAmountService>()
                    .PerUsageOperationLifestyle()
                    .Named("ProposalAmountService"),
                Component.For<IProposalAmountCalculator>()
                    .ImplementedBy<ProposalAmountCalculator>()
                    .PerUsageOperationLifestyle()
                    .Named("ProposalAmountCalculator"),
                Component.For<IValueDateDiscrepancyProvider, IDiscrepancyProvider<ValueDateDiscrepancy>>()
                    .ImplementedBy<ValueDateDiscrepancyProvider>()
                    .PerUsageOperationLifestyle()
                    .Named("ValueDateDiscrepancyProvider"),
                Component.For<ICommissionDiscrepancyProvider, IDiscrepancyProvider<CommissionDiscrepancy>>()
                    .ImplementedBy<CommissionDiscrepancyProvider>()
                    .PerUsageOperationLifestyle()
                    .Named("CommissionDiscrepancyProvider"),
                Component.For<IZBAService>()
                    .ImplementedBy<ZBAService>()
                    .Named("ZBAService").LifestyleSingleton(),
                Component.For<IZBAPairsGenerator>()
                    .ImplementedBy<ZBAPairsGenerator>()
                    .PerUsageOperationLifestyle()
                    .Named("ZBAPairsGenerator"),

                Component.For<IIntercoFlowsGenerationService>()
                    .ImplementedBy<IntercoFlowsGenerationService>()
                    .PerUsageOperationLifestyle()
                    .Named("IntercoFlowsGenerationService"),
                Component.For<IIntercoFlowsSynchronizer>()
                    .ImplementedBy<IntercoFlowsSynchronizer>()
                    .PerUsageOperationLifestyle()
                    .Named("IntercoFlowsSynchronizer"),
                Component.For<IFeeService>()
                    .ImplementedBy<FeeService>()
                    .PerUsageOperationLifestyle()
                    .Named("FeeService"),

                Component.For<IImportRejectHelper, IImportRejectHelper<CashFlow>, CashFlowImportRejectSByHelper>()
                    .ImplementedBy<CashFlowImportRejectSByHelper>()
                    .PerUsageOperationLifestyle()
                    .Named("CashFlowImportRejectSByHelper"),
                Component.For<IImportRejectHelper, IImportRejectHelper<PaymentTransfer>, PaymentTransferImportRejectSByHelper>()
                    .ImplementedBy<PaymentTransferImportRejectSByHelper>()
                    .PerUsageOperationLifestyle()
                    .Named("PaymentTransferImportRejectSByHelper"),
                Component.For<IImportRejectHelper, IImportRejectHelper<BankTransaction>, BankTransactionImportRejectSByHelper>()
                    .ImplementedBy<BankTransactionImportRejectSByHelper>()
                    .PerUsageOperationLifestyle()
                    .Named("BankTransactionImportRejectSByHelper"),

                Component.For<IFlowCodeRepository, IRepository<FlowCode, int>, IRepositoryExtended<FlowCode, int>>()
                    .ImplementedBy<FlowCodeRepository>()
                    .PerUsageOperationLifestyle()
                    .Named("FlowCodeRepository"),

                Component.For<IIntercoPaymentBL, ICashFlowsGeneratorBL<IntercoPayment>, IActionObserver<IntercoPayment, long>>()
                    .ImplementedBy<IntercoPaymentBL>()
                    .PerUsageOperationLifestyle().
                    Named("IntercoPaymentBL"),

                Component.For<ICashFlowsGeneratorBL<SpotExchange>, IActionObserver<SpotExchange, long>>()
                    .ImplementedBy<SpotExchangeBL>()
                    .PerUsageOperationLifestyle()
                    .Named("SpotExchangeBL"),

                Component.For<IBaseDataLoader<CashGridFilter, CashBalanceChartDto, CashBalanceChartStructure>>()
                    .ImplementedBy<CashBalanceChartLoader>()
                    .LifestyleTransient()
                    .Named("CashBalanceChartLoader"),
                
                Component.For<IBaseDataLoader<CashRcnResultStatsFilter, CashRcnResultStatsDto, CashRcnResultStatsStructure>>()
                    .ImplementedBy<CashRcnResultStatsLoader>()
                    .LifestyleTransient()
                    .Named("CashRcnResultStatsLoader"),
                Component.For<IBaseDataLoader<CashRcnStatsByDateFilter, CashRcnStatsByDateDto, CashRcnStatsByDateStructure>>()
                    .ImplementedBy<CashRcnStatsByDateDataLoader>()
                    .LifestyleTransient()
                    .Named("CashRcnStatsByDateDataLoader"),
                Component.For<IRegOperationCodes>()
                    .ImplementedBy<RegOperationCodes>()
                    .Named("CS_IRegOperationCodes").LifestyleSingleton(),
                Component.For<NextODataReadonlyController<CashBnkBalanceImpact2I, long>, CashBnkBalanceImpact2IODataController>()
                    .ImplementedBy<CashBnkBalanceImpact2IODataController>()
                    .LifestyleTransient(),
                Component.For<NextODataReadonlyController<CashFlowBalanceImpact2I, long>, CashFlowBalanceImpact2IODataController>()
                    .ImplementedBy<CashFlowBalanceImpact2IODataController>()
                    .LifestyleTransient(),
                Component.For<NextODataController<Account2Cash, long>, Account2CashODataController>()
                    .ImplementedBy<Account2CashODataController>()
                    .LifestyleTransient(),
                Component.For<NextODataDtoController<BalancingTransfer, OData.DTO.TreasuryTransferDTO, long>, TreasuryTransferODataController>()
                    .ImplementedBy<TreasuryTransferODataController>()
                    .LifestyleTransient()
            );

            // The import calculators are each registered in their own Register call, and the order
            // of these calls still matters. CashFlowValueDateImportCalculator is the first
            // IImportCalculator<CashFlow> registered here, so it is the default for that service.
            // Every calculator in this run also serves the non-generic IImportLookup. That service
            // already has a default from the first block, so these are only reachable by name or
            // as part of a collection. Each one is a singleton, so every importer shares one
            // instance for the container's lifetime.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, DateTime>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowValueDateImportCalculator>()
                    .LifestyleSingleton()
                    .Named("ValueDateImportCalculator"));
            
            // Sole registration here for IImportLookup<CashFlow, bool>, so a request for that
            // closed type gets this class.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, bool>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowDirectionImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowDirectionImportCalculator"));

            // First of three calculators registered for IImportLookup<CashFlow, decimal>, so it is
            // the default for that service. The countervalue and transaction amount calculators
            // below share the same service types and are reached by name or through a collection.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, decimal>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowCancellationAmountImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowCancellationAmountImportCalculator"));

            // Second IImportLookup<CashFlow, decimal> implementation. It is picked by its name,
            // not by a plain resolve of that service.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, decimal>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowCountervalueAmountImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowCountervalueAmountImportCalculator"));

            // The only IImportLookup<BalancingTransfer, decimal> and
            // IImportCalculator<BalancingTransfer> registered in this installer. It is resolved
            // for the balancing-transfer import, apart from the CashFlow calculators.
            container.Register(
                Component.For<IImportLookup, IImportLookup<BalancingTransfer, decimal>, IImportCalculator<BalancingTransfer>>()
                    .ImplementedBy<BalancingTransferCountervalueAmountImportCalculator>()
                    .LifestyleSingleton()
                    .Named("BalancingTransferCountervalueAmountImportCalculator"));
            
            // Third IImportLookup<CashFlow, decimal> implementation, after the cancellation and
            // countervalue calculators.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, decimal>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowTransactionAmountImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowTransactionAmountImportCalculator"));
            
            // First of three IImportLookup<CashFlow, string> implementations, so it is that
            // service's default. The quotation place and rate date calculators follow it.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, string>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowTransactionCurrencyImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowTransactionCurrencyImportCalculator"));
            
            // Second IImportLookup<CashFlow, string> implementation, reachable by name.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, string>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowQuotationPlaceImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowQuotationPlaceImportCalculator"));
            
            // Third IImportLookup<CashFlow, string> implementation. It is registered under a
            // string-valued lookup despite its date-like name.
            container.Register(
                Component.For<IImportLookup, IImportLookup<CashFlow, string>, IImportCalculator<CashFlow>>()
                    .ImplementedBy<CashFlowRateDateImportCalculator>()
                    .LifestyleSingleton()
                    .Named("CashFlowRateDateImportCalculator"));

            // Singleton: one converter instance is shared by all components that depend on
            // ICashDirectionConverter.
            container.Register(
                Component.For<ICashDirectionConverter>()
                    .ImplementedBy<CashDirectionConverter>()
                    .LifestyleSingleton()
                    .Named("CashDirectionConverter"));

            // Joins CashFlowImportHelper and CounterPartyAccountWithCTPImportHelper under
            // IImportHelper. Because it is registered after them, a plain IImportHelper resolve
            // still returns CashFlowImportHelper. The typed IImportHelper<PaymentTransfer> has
            // this class as its only implementation here.
            container.Register(Component.For<IImportHelper, IImportHelper<PaymentTransfer>, PaymentTransferImportHelper>()
                .ImplementedBy<PaymentTransferImportHelper>()
                .PerUsageOperationLifestyle()
                .Named("PaymentTransferImportHelper"));

            // Only IImportHelper<BalancingTransfer> registered here. It also adds another entry to
            // the IImportHelper collection.
            container.Register(Component.For<IImportHelper, IImportHelper<BalancingTransfer>, BalancingTransferImportHelper>()
                .ImplementedBy<BalancingTransferImportHelper>()
                .PerUsageOperationLifestyle()
                .Named("BalancingTransferImportHelper"));

            // An open generic whose service and implementation both take three type parameters.
            // Windsor closes the implementation with the same arguments as the requested closed
            // interface. The GUID suffix makes the component name unique, so a name clash with
            // another registration of this type cannot stop the install.
            container.Register(Component.For(typeof(ISCServiceCommunicationHelper<,,>))
                .ImplementedBy(typeof(SCServiceCommunicationHelper<,,>))
                .Named(typeof(SCServiceCommunicationHelper<,,>).Name + Guid.NewGuid().ToString())
                .LifestyleTransient());

            // Unlike its two sibling helpers, this one is named with the bare type name. That name
            // must not already be taken in the container, or registration fails.
            container.Register(Component.For(typeof(ISCServiceTransactionStatusHelper<,,>))
                .ImplementedBy(typeof(SCServiceTransactionStatusHelper<,,>))
                .Named(typeof(SCServiceTransactionStatusHelper<,,>).Name)
                .LifestyleTransient());

            // Registered the same way as the communication helper: the three arguments come from
            // the requested service, under a GUID-suffixed name, with a new instance per resolve.
            container.Register(Component.For(typeof(ISCServiceSendTransactionsHelper<,,>))
                .ImplementedBy(typeof(SCServiceSendTransactionsHelper<,,>))
                .Named(typeof(SCServiceSendTransactionsHelper<,,>).Name + Guid.NewGuid().ToString())
                .LifestyleTransient());

            // Exposing IRepository<CopyScheme, long> as well as the specific interface means code
            // asking for the generic repository of CopyScheme receives this class.
            container.Register(Component.For<ICopySchemeRepository, IRepository<CopyScheme, long>>()
                .ImplementedBy<CopySchemeRepository>()
                .PerUsageOperationLifestyle()
                .Named("CopySchemeRepository"));

            // Same pattern for CopySchemeFieldMatch: the specific interface and the generic
            // repository map to one component.
            container.Register(Component.For<ICopySchemeFieldMatchRepository, IRepository<CopySchemeFieldMatch, long>>()
                .ImplementedBy<CopySchemeFieldMatchRepository>()
                .PerUsageOperationLifestyle()
                .Named("CopySchemeFieldMatchRepository"));

            // These DTS types are registered as their own service with no separate interface, so
            // callers must depend on the concrete open generic. Each call resolves one with its own
            // arguments and disposes it: a new instance each time.
            container.Register(
                Component.For(typeof(DTSalreadySentTrnCheck<>))
                    .LifestyleTransient()
                    .Named(typeof(DTSalreadySentTrnCheck<>).Name + Guid.NewGuid().ToString()));

            // DTSsendTransactions takes three type parameters, all taken from the concrete closed
            // type that a caller asks for.
            container.Register(
                Component.For(typeof(DTSsendTransactions<,,>))
                    .LifestyleTransient()
                    .Named(typeof(DTSsendTransactions<,,>).Name + Guid.NewGuid().ToString()));

            // Single-parameter counterpart of DTSalreadySentTrnCheck, registered the same way.
            container.Register(
                Component.For(typeof(DTSgetBankingStatus<>))
                    .LifestyleTransient()
                    .Named(typeof(DTSgetBankingStatus<>).Name + Guid.NewGuid().ToString()));

            // The first lambda picks concrete, non-generic subclasses of PaymentTransferBase. The
            // second runs once for each of them and registers a validation manager for that exact
            // subclass. Model decides when the inspected types are walked.
            MiroLin.BL.Model.ProcessFilteredInspectedAssemblyTypes(
                t => t.IsClass && !t.IsGenericType && t.IsSubclassOf(typeof(PaymentTransferBase)),
                t =>
                {
                    // Takes the single type argument of the IEntity<> interface the subclass
                    // implements. For example, a subclass T implementing IEntity<long> yields long
                    // here.
                    var entityType = t.GetImplementedGenericInterface(typeof(IEntity<>)).GetGenericArguments()[0];
                    // The pair [T, argument] closes both two-parameter service types below. For
                    // example, it gives IEntityValidationManager<T, long>.
                    var entityTypeGeneric = new[] { t, entityType };

                    // One component serves both closed services, so for subclass T the validation
                    // manager and the action observer for T are the same object within a lifestyle
                    // scope.
                    var services = new[]
                    {
                        typeof(IEntityValidationManager<,>).MakeGenericType(entityTypeGeneric),
                        typeof(IActionObserver<,>).MakeGenericType(entityTypeGeneric),
                    };

                    // The implementation is the open generic
                    // PaymentTransferBaseValidationManager<,,>, which has three parameters while
                    // the services have two. Windsor cannot map those itself, so
                    // ValidationManagerMatchStartegy supplies the implementation's generic
                    // arguments when a service is closed. This call runs once for each matching
                    // subclass; the GUID suffix stops the repeated component names from colliding.
                    container.Register(
                        Component.For(services)
                            .PerUsageOperationLifestyle()
                            .ImplementedBy(
                                typeof(PaymentTransferBaseValidationManager<,,>),
                                new ValidationManagerMatchStartegy())
                            .Named(
                                typeof(PaymentTransferBaseValidationManager<,,>).Name + Guid.NewGuid().ToString()));
                });

            // This is an open-generic fallback for ICashFlowsGeneratorBL<> handed to Model rather
            // than registered here. Because it goes through Model, its registration order relative
            // to the closed IntercoPaymentBL and SpotExchangeBL entries above is not set by this
            // method. The GUID suffix keeps the name unique.
            MiroLin.BL.Model.AddGeneralizedTypeRegistration(
                Component.For(typeof(ICashFlowsGeneratorBL<>))
                    .ImplementedBy(typeof(CashFlowsGeneratorBL<>))
                    .PerUsageOperationLifestyle()
                    .Named(typeof(CashFlowsGeneratorBL<>).Name + Guid.NewGuid().ToString()));

            // IPaymentTransferBaseBL<> has one type parameter but PaymentTransferBaseBL<,,> has
            // three. PaymentTransferBaseMatchingStarategy therefore produces all three
            // implementation arguments from the single service argument. Without the strategy,
            // Windsor could not close this implementation.
            MiroLin.BL.Model.AddGeneralizedTypeRegistration(
                Component.For(typeof(IPaymentTransferBaseBL<>))
                    .ImplementedBy(
                        typeof(PaymentTransferBaseBL<,,>),
                        new PaymentTransferBaseMatchingStarategy())
                    .PerUsageOperationLifestyle()
                    .Named(typeof(PaymentTransferBaseBL<,,>).Name + Guid.NewGuid().ToString()));

            // This convention scan picks classes based on IRepository<,> or IRepositoryExtended<,>
            // that are not generic themselves and are generic subclass-like of
            // CashFlowsGeneratorRepository<,>. Each match is registered under every interface it
            // implements. Each also gets the functional-rights interceptor, as the explicitly
            // registered AutomaticCashPoolingTerm and IntercoChart repositories do.
            MiroLin.BL.Model.AddAllTypesRegistrator(
                reg => reg.BasedOn(typeof(IRepository<,>), typeof(IRepositoryExtended<,>))
                    .WithServiceAllInterfaces()
                    .If(t => !t.IsGenericType &&
                        t.IsGenericSubclassLike(typeof(CashFlowsGeneratorRepository<,>)))
                    .Configure(c => c.PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor()));

            // Concrete, non-generic ICashFlowsGeneratorBL<> implementations are picked up by this
            // scan with all their interfaces and the rights interceptor. The open
            // CashFlowsGeneratorBL<> is generic, so the IsGenericType test excludes it here; it
            // reaches the container only through the generalized registration above.
            MiroLin.BL.Model.AddAllTypesRegistrator(
                reg => reg.BasedOn(typeof(ICashFlowsGeneratorBL<>))
                    .WithServiceAllInterfaces()
                    .If(t => !t.IsGenericType &&
                        t.IsGenericInterfaceImplementation(typeof(ICashFlowsGeneratorBL<>)))
                    .Configure(c => c.PerUsageOperationLifestyle().FunctionalRightsAOPInterceptor()));

        }

        #endregion
    }
}
