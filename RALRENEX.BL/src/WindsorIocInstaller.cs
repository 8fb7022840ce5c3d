/*
 * Registers this assembly's components in a Castle Windsor container. One Register call adds a
 * singleton RegOperationCodes, four dashboard data loaders keyed by their filter, DTO and
 * structure types, seven transaction business classes each exposed as both a cash-flow generator
 * and an action observer, and Account2DIBL. All except the singleton use the per-usage-operation
 * lifestyle. Two convention registrators then pick up the transaction and financial-line business
 * classes by base interface, which is how types such as AuthorizationLineBL get registered without
 * appearing here.
 */
using System;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using MiroLin.Tech.BL.RecEngine;
using RALRENEX.BL.Data.Portlets.Outstanding;
using MiroLin.Tech.BL.Dashboards;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using MiroLin.BL;
using MiroLin.BL.ActionContext;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL
{
    /// <summary>
    /// Windsor discovers and runs this installer through IWindsorInstaller; it adds to the
    /// container and holds no state of its own.
    /// </summary>
    public class WindsorIocInstaller : IWindsorInstaller
    {
        #region IWindsorInstaller Members
        /// <summary>
        /// The store argument is never read; only the container is used.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            
            // The check runs before any registration, so a null container fails without leaving
            // some components registered and others not.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // Each component gets an explicit name, and Windsor rejects a second registration
            // under a name already taken. The two AddAllTypesRegistrator calls after this block
            // register every non-generic implementation of IDITransactionBaseBL<,> or
            // IFinLineBaseBL<> under all of its interfaces. The IsGenericType filter drops generic
            // bases such as FinLineBaseBL<,>, so only concrete subclasses like AuthorizationLineBL
            // are picked up.
            container.Register(
                Component.For<IRegOperationCodes>().ImplementedBy<RegOperationCodes>().Named("DI_IRegOperationCodes").LifestyleSingleton(),
                Component.For(typeof(IBaseDataLoader<DiOutstandingFilter, DiOutstandingDto, DiOutstandingStructure>))
                    .ImplementedBy(typeof(DiOutstandingLoader))
                    .Named("DiOutstandingLoader").PerUsageOperationLifestyle(),

                Component.For(typeof(IBaseDataLoader<DiTreasuryFilter, DiTreasuryDto, DiTreasuryStructure>))
                    .ImplementedBy(typeof(DiTreasuryLoader)) 
                    .Named("DiTreasuryLoader").PerUsageOperationLifestyle(),

                Component.For(typeof(IBaseDataLoader<BalanceSheetNotesFilter,BalanceSheetNotesDto,BalanceSheetNotesStructure>))
                    .ImplementedBy(typeof(BalanceSheetNotesLoader))
                    .Named("BalanceSheetNotesLoader").PerUsageOperationLifestyle(),


                Component.For(typeof(IBaseDataLoader<CreditLineReportFilter,DiCreditLineDto,CreditLineReportStructure>))
                    .ImplementedBy(typeof(CreditLineReportLoader))
                    .Named("CreditLineReportLoader").PerUsageOperationLifestyle(),

                Component.For(typeof(ICashFlowsGeneratorBL<StraightLoan>), typeof(IActionObserver<StraightLoan, long>))
                    .ImplementedBy(typeof(StraightLoanBL))
                    .Named("StraightLoanBL").PerUsageOperationLifestyle(),
                Component.For(typeof(ICashFlowsGeneratorBL<BondCredit>), typeof(IActionObserver<BondCredit, long>))
                    .ImplementedBy(typeof(BondCreditBL))
                    .Named("BondCreditBL").PerUsageOperationLifestyle(),
                Component.For(typeof(ICashFlowsGeneratorBL<Discount>), typeof(IActionObserver<Discount, long>))
                    .ImplementedBy(typeof(DiscountBL))
                    .Named("DiscountBL").PerUsageOperationLifestyle(),
                Component.For(typeof(ICashFlowsGeneratorBL<TermDeposit>), typeof(IActionObserver<TermDeposit, long>))
                    .ImplementedBy(typeof(TermDepositBL))
                    .Named("TermDepositBL").PerUsageOperationLifestyle(),
                Component.For(typeof(ICashFlowsGeneratorBL<TermBorrowing>), typeof(IActionObserver<TermBorrowing, long>))
                    .ImplementedBy(typeof(TermBorrowingBL))
                    .Named("TermBorrowingBL").PerUsageOperationLifestyle(),
                Component.For(typeof(ICashFlowsGeneratorBL<TermLoan>), typeof(IActionObserver<TermLoan, long>))
                    .ImplementedBy(typeof(TermLoanBL))
                    .Named("TermLoanBL").PerUsageOperationLifestyle(),

                Component.For(typeof(ICashFlowsGeneratorBL<MovableLeasing>), typeof(IActionObserver<MovableLeasing, long>))
                    .ImplementedBy(typeof(MovableLeasingBL))
                    .Named("MovableLeasingBL").PerUsageOperationLifestyle(),

                Component.For(typeof(Account2DIBL)).ImplementedBy(typeof(Account2DIBL)).Named("Account2DIBL").PerUsageOperationLifestyle()
            );
         
            // Register transaction business logic found in DI.BL assembly
            // ReSharper disable once InvokeAsExtensionMethod
            Model.AddAllTypesRegistrator(reg => reg
                .BasedOn(typeof (IDITransactionBaseBL <,>))
                .WithServiceAllInterfaces()
                .If(t => !t.IsGenericType)
                .Configure(c => c.PerUsageOperationLifestyle())
            );

            // Register business logic for financial lines in DI.BL assembly
            // ReSharper disable once InvokeAsExtensionMethod  
            Model.AddAllTypesRegistrator(reg => reg
                .BasedOn(typeof(IFinLineBaseBL<>))
                .WithServiceAllInterfaces()
                .If(t => !t.IsGenericType)
                .Configure(c => c.PerUsageOperationLifestyle())
            );
        }
        #endregion
    }
}
