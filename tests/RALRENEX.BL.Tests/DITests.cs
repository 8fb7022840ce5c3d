/*
 * Runs the DI business layer's calculations and checks against the container the programs build.
 * Init builds that container once for the class and loads its configuration. Each test then opens
 * its own container scope, and the two schedule recalculation tests also switch off
 * functional-right checks for that scope. Transactions are built in memory, from NewDeposit or
 * from inline initializers, and passed to the repositories or validated; the discount and period
 * tests call the calculation classes directly, without the container. The two security and context
 * classes replace request-bound services, since no test runs inside a web request.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Left null unless a caller sets it, so anything reading the current HTTP context through
        /// this accessor finds none.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>Like the batch host's security manager: no SBy filters in the tests.</summary>
    public class NoSBySecurityManager : MiroLin.BL.Security.SecurityManager
    {
        /// <summary>
        /// Does nothing, so reinitializing the security manager sets up no SBy filter.
        /// </summary>
        public override void ReInitializeSBy() { }
        /// <summary>
        /// Any call fails with NotSupportedException, so a path that asks for a token for the
        /// current context shows up as a test failure.
        /// </summary>
        public override int GetTokenForCurrentContext() => throw new NotSupportedException();
    }

    /// <summary>
    /// Windsor installer that registers NoSBySecurityManager as the single ISecurityManager of
    /// whatever container installs it.
    /// </summary>
    public class TestIocInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBySecurityManager>().LifestyleSingleton());
    }

    /// <summary>The DI module as the programs load it; needs PostgreSQL on 127.0.0.1:55432 (App.config).</summary>
    [TestClass]
    public class DITests
    {
        /// <summary>
        /// Runs once before the class's tests; the container is static and shared by every test, so
        /// it is built here and not per test.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // The thread lifestyle and the assembly filter are configured first, then the
            // container is built.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // Name parts are comma-separated; only assemblies matching one of these five are
            // inspected, so the general setup and Cash components are registered alongside the DI
            // ones.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,BRADEREX.GeneralSetup.BL,BRADEREX.Cash.BL,RALRENEX.BL");
            Model.InitializeContainer();
            // InitCfg runs inside a scope of its own, closed once the configuration is loaded.
            using (IocContainer.BeginScope())
                IocContainer.Get<IModelHelper>().InitCfg();
        }

        /// <summary>
        /// Unsaved deposit of 1000 EUR at a fixed 12 %, with quarterly interest dates from three
        /// months after start on the 30/360 basis; the caller chooses start and end.
        /// </summary>
        private static TermDeposit NewDeposit(DateTime start, DateTime end) => new TermDeposit
        {
            Properties = { TrnCcy = new Currency { Id = "EUR", DecimalsNumber = 2 }, TrnAmount = 1000m, TrnDate = start, StartDate = start, EndDate = end },
            Interests = { Rates = { RateType = RateType.Fixed, FixedRate = 12m }, MaturityDates = { Periodicity = TrnPeriodicity.Quarter, FirstDate = start.AddMonths(3), CalcBasis = DayCountBasis.Days30_360 } },
        };

        /// <summary>A one-year deposit paying quarterly gets four interest rows and its principal back at the end.</summary>
        [TestMethod]
        public void TermDeposit_ScheduleIsGenerated()
        {
            // The scope and the functional-right switch-off both end when their using blocks
            // close.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var trn = NewDeposit(new DateTime(2024, 1, 1), new DateTime(2025, 1, 1));

                // With true the whole schedule is recalculated, while the term loan test passes
                // false for the save's partial recalculation; rows are written into trn.Schedule,
                // not returned.
                IocContainer.Get<IDITransactionBaseRepository<TermDeposit>>().RecalculateSchedule(trn, true);

                // Sorted by maturity so that First and Last mean the earliest and the latest
                // dates.
                var rows = trn.Schedule.OrderBy(x => x.MaturityDate).ToList();
                Assert.AreEqual(4, rows.Count(x => x.Interest != 0));
                // Worked: on 30/360 each quarter is 90/360 = 0.25 year, so 1000 × 12 % × 0.25 =
                // 30, and the same for each of the four quarters.
                Assert.AreEqual(30m, rows.First(x => x.Interest != 0).Interest);
                // The principal comes back on the latest row, the end date.
                Assert.AreEqual(1000m, rows.Last().Amortization);
            }
        }

        /// <summary>A new term loan's schedule is built by the save's partial recalculation (not recalculating all): its drawdown, its quarterly rows, the principal paid back at the end.</summary>
        [TestMethod]
        public void TermLoan_NewScheduleIsGeneratedByPartialRecalculation()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var start = new DateTime(2024, 1, 1);
                // Interest is quarterly but principal is yearly, its only date being the end date.
                var trn = new TermLoan
                {
                    Properties = { TrnCcy = new Currency { Id = "EUR", DecimalsNumber = 2 }, TrnAmount = 1000m, TrnDate = start, StartDate = start, EndDate = start.AddYears(1) },
                    Interests = { Rates = { RateType = RateType.Fixed, FixedRate = 12m }, MaturityDates = { Periodicity = TrnPeriodicity.Quarter, FirstDate = start.AddMonths(3), CalcBasis = DayCountBasis.Days30_360 } },
                    Amortizations = { MaturityDates = { Periodicity = TrnPeriodicity.Year, FirstDate = start.AddYears(1) } },
                };
                // A single drawdown of the whole 1000 on the start date, the amount the first
                // row's Initial is expected to show.
                trn.Setup.Payments.Add(new TermLoanPayment { PayDate = start, Amount = 1000m });

                IocContainer.Get<IDITransactionBaseRepository<TermLoan>>().RecalculateSchedule(trn, false);

                var rows = trn.Schedule.OrderBy(x => x.MaturityDate).ToList();
                // Five rows: the drawdown on the start date and four quarterly dates, the yearly
                // amortization expected on the last of these rather than on a sixth row.
                Assert.AreEqual(5, rows.Count);
                Assert.AreEqual(1000m, rows.First().Initial);
                Assert.AreEqual(1000m, rows.Last().Amortization);
            }
        }

        /// <summary>A term loan drawn in three parts owes, a month in, only its first drawdown.</summary>
        [TestMethod]
        public void TermLoan_OutstandingPrincipalBeforeAnIntermediateDrawdownIsTheDrawnPart()
        {
            // No functional-right switch-off here: the outstanding amount is only read, nothing is
            // recalculated.
            using (IocContainer.BeginScope())
            {
                var start = new DateTime(2024, 1, 1);
                var trn = new TermLoan { Properties = { TrnAmount = 1000m, StartDate = start, EndDate = start.AddYears(1) } };
                trn.Setup.Payments.Add(new TermLoanPayment { PayDate = start, Amount = 300m });
                trn.Setup.Payments.Add(new TermLoanPayment { PayDate = start.AddMonths(2), Amount = 300m });
                // Drawdowns 300 + 300 + 400 = 1000, on 1 January, 1 March and 1 May.
                trn.Setup.Payments.Add(new TermLoanPayment { PayDate = start.AddMonths(4), Amount = 400m });

                // On 1 February only the first drawdown has been paid out, so 300 is owed, not the
                // 1000 of the contract.
                Assert.AreEqual(300m, IocContainer.Get<IDITransactionBaseRepository<TermLoan>>().GetOutstandingPrincipalOnDate(trn, start.AddMonths(1)));
            }
        }

        /// <summary>The rate worked back from a discount's interest in arrears, gross (predetermined), is the rate that gave it: 10 %.</summary>
        [TestMethod]
        public void Discount_RateFromGrossInterestAmountIsTheRate()
        {
            // Built with null dependencies and no container, so the two calculations used here
            // work from their arguments alone.
            var bl = new DiscountBL(null, null, null);
            DateTime start = new DateTime(2024, 1, 1), end = new DateTime(2025, 1, 1);
            // The rate goes in as a fraction, 0.1; the out value is not needed.
            var interest = bl.CalcInterest(start, end, 1000m, InterestsCalculationMode.Standard, DayCountBasis.Days30_360, false, 0.1m, true, out _);

            // The reverse calculation answers in percent, so 0.1 comes back as 10; rounding to six
            // places absorbs any decimal residue from dividing back.
            Assert.AreEqual(10m, decimal.Round(bl.CalcInterestRateByInterestAmount(start, end, 1000m, DayCountBasis.Days30_360, false, true, interest, out _), 6));
        }

        /// <summary>A bullet period (a financial line fee without periodicity) is paid once, at the end.</summary>
        [TestMethod, Timeout(20000)]
        public void BulletPeriods_PayOnceAtTheEnd()
        {
            // The 20000 ms timeout on this test turns a period loop that never finishes into a
            // failure instead of a hung run.
            DateTime start = new DateTime(2024, 1, 1), end = new DateTime(2024, 12, 31);

            // Bullet periodicity must yield one period whose start and end are both the end date,
            // not a period running from start to end.
            var periods = TrnCalculationHelper.GetPeriodsDates(start, end, start, TrnPeriodicity.Bullet, false, false, TrnPaymentDeferment.None, null);

            CollectionAssert.AreEqual(new[] { (end, end) }, periods.ToArray());
        }

        /// <summary>An interco deal checked against the interco chart, its counterparty left empty, is refused with the interco counterparty's message.</summary>
        [TestMethod]
        public void TermDeposit_IntercoChartWithoutCounterpartyIsRefused()
        {
            using (IocContainer.BeginScope())
            {
                var trn = NewDeposit(new DateTime(2024, 1, 1), new DateTime(2025, 1, 1));
                // The deal gets a company but no counterparty.
                trn.Participants.Company = new Company2DI { Master = new Company { Code = "C1" } };
                trn.Setup.IntercoAccounts = true;
                // With both interco switches on, the deal is checked against the interco chart,
                // which needs an interco counterparty.
                trn.Setup.IntercoChart = true;

                // Validation answers a list of results instead of throwing; only this one message
                // is looked for among them.
                Assert.IsTrue(trn.ValidationResults().Any(r => r.Message == SR.ErrorIncorrectCounterpartyForIntercoTrn));
            }
        }

        /// <summary>A term loan is checked against the term durability's forbidden periodicities, which forbid none.</summary>
        [TestMethod]
        public void TermLoan_QuarterlyScheduleIsNotRefusedForItsPeriodicity()
        {
            using (IocContainer.BeginScope())
            {
                var start = new DateTime(2024, 1, 1);
                // Minimal loan with quarterly interest dates and no rate or amortization, so other
                // messages may come up; only the periodicity message must be absent.
                var trn = new TermLoan
                {
                    Properties = { TrnCcy = new Currency { Id = "EUR", DecimalsNumber = 2 }, TrnAmount = 1000m, TrnDate = start, StartDate = start, EndDate = start.AddYears(1) },
                    Interests = { MaturityDates = { Periodicity = TrnPeriodicity.Quarter, FirstDate = start.AddMonths(3) } },
                };

                Assert.IsFalse(trn.ValidationResults().Any(r => r.Message == SR.ErrorInvalidPeriodicityForTermTrn));
            }
        }

        /// <summary>A transaction type whose sub-category belongs to the other category is refused.</summary>
        [TestMethod]
        public void TransactionType_SubCategoryOfAnotherCategoryIsRefused()
        {
            using (IocContainer.BeginScope())
            {
                // Same code and StraightLoan sub-category each time; only the category varies.
                bool PairRefused(DITransactionCategory category) =>
                    new DITransactionType { Code = "T", Category = category, SubCategory = DITransactionSubCategory.StraightLoan }
                        .ValidationResults().Any(r => r.Message == SR.ErrorInvalidCategoryAndSubcategoryPair);

                // StraightLoan paired with Investment must be refused, while paired with Financing
                // it must pass.
                Assert.IsTrue(PairRefused(DITransactionCategory.Investment));
                Assert.IsFalse(PairRefused(DITransactionCategory.Financing));
            }
        }
    }
}
