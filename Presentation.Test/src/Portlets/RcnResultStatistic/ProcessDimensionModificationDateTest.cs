/*
 * Integration tests for reconciliation result statistics grouped by process and filtered on
 * modification date, run after the base class initialisation has run once for the class. Each test
 * starts from GetBaseFilter, whose window is built from the current UTC time. It may add account,
 * company, bank, branch, statement type, process or rule criteria, then calls the inherited
 * LoadResult and checks the loaded item count and the rows named P1 and P2 against expected DTOs.
 * The expected DTOs come from the ExpectedP1Process and ExpectedP2Process properties, which build
 * a new object on every read, so a test can overwrite counters on its copy without affecting any
 * other test. The date-shift tests move the window away from today and expect rows whose counters
 * all hold their default values.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.RecEngine;

#endregion

namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// Overrides two base members, the filter factory and the list of ignored property names, and
    /// otherwise relies on the base's LoadResult and CompareResultWithExpected helpers for loading
    /// and comparing rows.
    /// </summary>
    [TestClass]
    public class ProcessDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        #region Methods

        /// <summary>
        /// MSTest calls this once before the first test in the class runs; the method must be
        /// public and static and take a TestContext, or the framework rejects it.
        /// </summary>
        [ClassInitialize]
        public static void ProcessDimensionModificationDateTestInit(TestContext testContext)
        {
            // Passing the context on lets the shared base setup finish before any test here
            // queries the repositories.
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Each call builds a new filter object, so tests can add criteria or move its dates
        /// without changing the filter another test receives.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            // Both DateFrom and DateTo are derived from the current UTC time through ToFixedDate,
            // and DateFilterType selects the modification date rather than another date field.
            RcnResultStatsFilter resultStatsFilter = new RcnResultStatsFilter
            {
                DimentionForStats = RcnStatsDimention.Process,
                DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFilterType = RcnStatsDateFilterType.ModifiedDate
            };

            return resultStatsFilter;
        }

        /// <summary>
        /// Adds twelve property names, six with the Bnk_ prefix and six with the Opp_ prefix, to
        /// those the base class returns; the expected DTOs below set only the auto-reconciled and
        /// proposal counters, none of which are in this list.
        /// </summary>
        protected override IEnumerable<string> DimmentionIgnoreProps()
        {
            IList<string> list = new List<string>
            {
                "Bnk_EntriesOnStartCount",
                "Bnk_ImportedCount",
                "Bnk_ManualReconciledCount",
                "Bnk_NonReconciledCount",
                "Bnk_NotRecOnStartCount",
                "Bnk_RecOnStartCount",
                "Opp_EntriesOnStartCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NonReconciledCount",
                "Opp_NotRecOnStartCount",
                "Opp_RecOnStartCount"
            };

            // The base method is called right away, but Union enumerates both sequences only when
            // the result is read, and it yields each name once even if the base list repeats one
            // given here.
            return list.Union(base.DimmentionIgnoreProps());
        }

        /// <summary>
        /// Expression-bodied, so every read constructs a new DTO; the lambdas that read AccountName
        /// from it also get a fresh object on each call. Baseline for P1 under today's window: 9
        /// Bnk_ and 12 Opp_ auto-reconciled, and 2 proposals on each side.
        /// </summary>
        private static RcnResultStatsDto ExpectedP1Process => new RcnResultStatsDto
        {
            AccountName = "P1",
            Bnk_AutoReconciledCount = 9,
            Bnk_ProposalsCount = 2,
            Opp_AutoReconciledCount = 12,
            Opp_ProposalsCount = 2
        };

        /// <summary>
        /// Baseline for P2 under today's window: 4 auto-reconciled and 2 proposals on each of the
        /// Bnk_ and Opp_ sides.
        /// </summary>
        private static RcnResultStatsDto ExpectedP2Process => new RcnResultStatsDto
        {
            AccountName = "P2",
            Bnk_AutoReconciledCount = 4,
            Bnk_ProposalsCount = 2,
            Opp_AutoReconciledCount = 4,
            Opp_ProposalsCount = 2
        };

        /// <summary>
        /// With only the base filter, the loaded count must equal the number of processes, and both
        /// P1 and P2 must match their baselines.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // Counts every process in the repository; the value is the expected item count and is
            // also passed as the last LoadResult argument.
            int rcnProcessCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, rcnProcessCount);

            // The out count filled in by LoadResult must equal the full process total.
            Assert.AreEqual(rcnProcessCount, loadItemCount);

            // First throws InvalidOperationException when no row carries the name, so a missing P1
            // row fails the test at this point; OrdinalIgnoreCase lets a row named "p1" match as
            // well.
            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP1Process, actualP1Process);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Filtering on account CMP1ACC1 must leave the P1 row at its full baseline; the P2 row is
        /// not inspected.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // First throws if no account has master code CMP1ACC1, so the test data must contain
            // that account.
            Account2Rec account = IocContainer.Get<IRepository<Account2Rec, long>>()
                .Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            // This counts every process, not only those tied to the account, so the account filter
            // is expected to leave the loaded count at the full total.
            int accLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Accounts.Add(account);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, accLinkedProcCount);

            Assert.AreEqual(accLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP1Process, actualP1Process);
        }

        /// <summary>
        /// Filtering on account PAEUR01 must leave P2 at its baseline; here only the P2 row is
        /// checked.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountPAEUR01FilterTest()
        {
            Account2Rec account = IocContainer.Get<IRepository<Account2Rec, long>>()
                .Queryable.First(acc => acc.Master.Code == "PAEUR01");

            // As in the other account tests, this is the total of all processes, not a count
            // narrowed by the account.
            int accLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Accounts.Add(account);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, accLinkedProcCount);

            Assert.AreEqual(accLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Both accounts go into one filter: account holds PAEUR01 and account2 holds CMP1ACC1.
        /// Both P1 and P2 rows must keep their baseline counters.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1AndPAEUR01FilterTest()
        {
            Account2Rec account = IocContainer.Get<IRepository<Account2Rec, long>>()
                .Queryable.First(acc => acc.Master.Code == "PAEUR01");

            Account2Rec account2 = IocContainer.Get<IRepository<Account2Rec, long>>()
                .Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            int accLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Accounts.Add(account);
            filter.Accounts.Add(account2);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, accLinkedProcCount);

            Assert.AreEqual(accLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP1Process, actualP1Process);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Company CMP1 as the only extra criterion: the loaded count stays at the process total
        /// and P1 must match its baseline.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // The company repository is keyed by int, whereas the account and process repositories
            // are keyed by long.
            Company2Rec company = IocContainer.Get<IRepository<Company2Rec, int>>()
                .Queryable.First(cmp => cmp.Master.Code == "CMP1");

            int cmpLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Companies.Add(company);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, cmpLinkedProcCount);

            Assert.AreEqual(cmpLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP1Process, actualP1Process);
        }

        /// <summary>
        /// Bank FRB as the extra criterion: both the P1 and P2 rows must match their baselines.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            Bank bank = IocContainer.Get<IRepository<Bank, int>>()
                .Queryable.First(bnk => bnk.Code == "FRB");

            int bnkLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Banks.Add(bank);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, bnkLinkedProcCount);

            Assert.AreEqual(bnkLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP1Process, actualP1Process);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Branch FRBBR1 as the extra criterion: both rows must match their baselines, the same
        /// outcome as the bank filter.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            BankBranch branch = IocContainer.Get<IRepository<BankBranch, int>>()
                .Queryable.First(brnch => brnch.Code == "FRBBR1");

            int brnchLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Branches.Add(branch);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, brnchLinkedProcCount);

            Assert.AreEqual(brnchLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP1Process, actualP1Process);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Statement type 01: only the loaded count is asserted; the returned rows are discarded,
        /// so no counter is checked.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // The statement type repository is keyed by short; First throws if no type has code
            // 01.
            BnkStatementType statementType = IocContainer.Get<IRepository<BnkStatementType, short>>()
                .Queryable.First(btc => btc.Code == "01");

            int btcLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.BTCs.Add(statementType);

            long loadItemCount;
            LoadResult(filter, out loadItemCount, btcLinkedProcCount);

            Assert.AreEqual(btcLinkedProcCount, loadItemCount);
        }

        /// <summary>
        /// Statement type 01ARTST1C: the P1 Bnk_ counters change from the baseline, and the Opp_
        /// counters are named in the list handed to the comparison.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            // Handed to CompareResultWithExpected as its third argument; it holds every Opp_
            // counter from the expected DTO plus Opp_EntriesCount, and no Bnk_ names.
            List<string> ignoredProps = new List<string>
            {
                "Opp_AutoReconciledCount",
                "Opp_EntriesCount",
                "Opp_EntriesOnStartCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NonReconciledCount",
                "Opp_NotRecOnStartCount",
                "Opp_ProposalsCount",
                "Opp_RecOnStartCount"
            };

            BnkStatementType statementType = IocContainer.Get<IRepository<BnkStatementType, short>>()
                .Queryable.First(btc => btc.Code == "01ARTST1C");

            int btcLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.BTCs.Add(statementType);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, btcLinkedProcCount);

            Assert.AreEqual(btcLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // The local is a fresh DTO from the property, so the assignments below change only
            // this test's expectation: Bnk_AutoReconciledCount goes from 9 to 2, and
            // Bnk_ProposalsCount is set to 2, its baseline value.
            RcnResultStatsDto expectedP1Process = ExpectedP1Process;
            expectedP1Process.Bnk_AutoReconciledCount = 2;
            expectedP1Process.Bnk_ProposalsCount = 2;
            CompareResultWithExpected(expectedP1Process, actualP1Process, ignoredProps);
        }

        /// <summary>
        /// Filtering on process P1 alone: exactly one row must come back, and it must equal the
        /// unfiltered P1 baseline.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            RcnProcess process = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.First(val => val.Code == "P1");

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Processes.Add(process);

            // Uses the LoadResult overload that takes a number instead of returning an out count;
            // the row count is then checked directly on the returned collection.
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, 10);
            Assert.AreEqual(1, result.Count);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // No counters are overridden, so narrowing to P1 must not change any of its figures.
            RcnResultStatsDto expectedP1Process = ExpectedP1Process;

            CompareResultWithExpected(expectedP1Process, actualP1Process);
        }

        /// <summary>
        /// Rules TP_AND_CHK and SIMPL_DOC together: the loaded count stays at the total, and both
        /// rows drop below their baselines.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            RcnRule rule = IocContainer.Get<IRepository<RcnRule, long>>()
                .Queryable.First(val => val.Code == "TP_AND_CHK");

            RcnRule rule2 = IocContainer.Get<IRepository<RcnRule, long>>()
                .Queryable.First(val => val.Code == "SIMPL_DOC");

            int rcnProcessCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Rules.Add(rule);
            filter.Rules.Add(rule2);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, rcnProcessCount);

            Assert.AreEqual(rcnProcessCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // P1 after the rule filter: Bnk_ auto-reconciled goes from 9 to 2, Opp_ from 12 to 3,
            // and the proposals on both sides are set to 2, their baseline value.
            RcnResultStatsDto expectedP1Process = ExpectedP1Process;
            expectedP1Process.Bnk_AutoReconciledCount = 2;
            expectedP1Process.Bnk_ProposalsCount = 2;
            expectedP1Process.Opp_AutoReconciledCount = 3;
            expectedP1Process.Opp_ProposalsCount = 2;
            CompareResultWithExpected(expectedP1Process, actualP1Process);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // P2 after the rule filter: auto-reconciled goes from 4 to 3 on each side, and
            // proposals go from 2 to 0 on each side.
            RcnResultStatsDto expectedP2Process = ExpectedP2Process;
            expectedP2Process.Bnk_AutoReconciledCount = 3;
            expectedP2Process.Bnk_ProposalsCount = 0;
            expectedP2Process.Opp_AutoReconciledCount = 3;
            expectedP2Process.Opp_ProposalsCount = 0;
            CompareResultWithExpected(expectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Same first rule as the previous test, with SIMPL_CHK in place of SIMPL_DOC; the P1
        /// expectations are identical to that test, and only P2 differs.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplChkFilterTest()
        {
            RcnRule rule = IocContainer.Get<IRepository<RcnRule, long>>()
                .Queryable.First(val => val.Code == "TP_AND_CHK");

            RcnRule rule2 = IocContainer.Get<IRepository<RcnRule, long>>()
                .Queryable.First(val => val.Code == "SIMPL_CHK");

            int rcnProcessCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.Rules.Add(rule);
            filter.Rules.Add(rule2);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, rcnProcessCount);

            Assert.AreEqual(rcnProcessCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // P1 expectations: 2 and 2 on the Bnk_ side and 3 and 2 on the Opp_ side, matching the
            // SIMPL_DOC test.
            RcnResultStatsDto expectedP1Process = ExpectedP1Process;
            expectedP1Process.Bnk_AutoReconciledCount = 2;
            expectedP1Process.Bnk_ProposalsCount = 2;
            expectedP1Process.Opp_AutoReconciledCount = 3;
            expectedP1Process.Opp_ProposalsCount = 2;
            CompareResultWithExpected(expectedP1Process, actualP1Process);

            RcnResultStatsDto actualP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // P2 with SIMPL_CHK: auto-reconciled goes from 4 to 1 on each side, and proposals are
            // set to 2, their baseline value, instead of 0.
            RcnResultStatsDto expectedP2Process = ExpectedP2Process;
            expectedP2Process.Bnk_AutoReconciledCount = 1;
            expectedP2Process.Bnk_ProposalsCount = 2;
            expectedP2Process.Opp_AutoReconciledCount = 1;
            expectedP2Process.Opp_ProposalsCount = 2;
            CompareResultWithExpected(expectedP2Process, actualP2Process);
        }

        /// <summary>
        /// Combines statement type 01ARTST1C with both rules from the SIMPL_DOC test; P1 must show
        /// the same Bnk_ figures, 2 and 2, as with the statement type alone.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            // The same Opp_ names as the statement-type-only test are handed to the comparison.
            List<string> ignoredProps = new List<string>
            {
                "Opp_AutoReconciledCount",
                "Opp_EntriesCount",
                "Opp_EntriesOnStartCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NonReconciledCount",
                "Opp_NotRecOnStartCount",
                "Opp_ProposalsCount",
                "Opp_RecOnStartCount"
            };

            BnkStatementType statementType = IocContainer.Get<IRepository<BnkStatementType, short>>()
                .Queryable.First(btc => btc.Code == "01ARTST1C");

            RcnRule rule = IocContainer.Get<IRepository<RcnRule, long>>()
                .Queryable.First(val => val.Code == "TP_AND_CHK");

            RcnRule rule2 = IocContainer.Get<IRepository<RcnRule, long>>()
                .Queryable.First(val => val.Code == "SIMPL_DOC");

            int btcLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.BTCs.Add(statementType);
            filter.Rules.Add(rule);
            filter.Rules.Add(rule2);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, btcLinkedProcCount);

            Assert.AreEqual(btcLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));

            // Only the Bnk_ counters are overridden; the Opp_ values keep the baseline 12 and 2,
            // and the comparison receives them together with the names in ignoredProps.
            RcnResultStatsDto expectedP1Process = ExpectedP1Process;
            expectedP1Process.Bnk_AutoReconciledCount = 2;
            expectedP1Process.Bnk_ProposalsCount = 2;
            CompareResultWithExpected(expectedP1Process, actualP1Process, ignoredProps);
        }

        /// <summary>
        /// Statement type 01ARTST1C combined with bank FRB; the P1 Bnk_ expectations again become 2
        /// and 2.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            List<string> ignoredProps = new List<string>
            {
                "Opp_AutoReconciledCount",
                "Opp_EntriesCount",
                "Opp_EntriesOnStartCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NonReconciledCount",
                "Opp_NotRecOnStartCount",
                "Opp_ProposalsCount",
                "Opp_RecOnStartCount"
            };

            BnkStatementType statementType = IocContainer.Get<IRepository<BnkStatementType, short>>()
                .Queryable.First(btc => btc.Code == "01ARTST1C");

            Bank bank = IocContainer.Get<IRepository<Bank, int>>()
                .Queryable.First(bnk => bnk.Code == "FRB");

            // Total of all processes, used as the expected count even though two criteria are set.
            int bnkLinkedProcCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();

            filter.BTCs.Add(statementType);
            filter.Banks.Add(bank);

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, bnkLinkedProcCount);

            Assert.AreEqual(bnkLinkedProcCount, loadItemCount);

            RcnResultStatsDto actualP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));

            RcnResultStatsDto expectedP1Process = ExpectedP1Process;
            expectedP1Process.Bnk_AutoReconciledCount = 2;
            expectedP1Process.Bnk_ProposalsCount = 2;
            CompareResultWithExpected(expectedP1Process, actualP1Process, ignoredProps);
        }

        /// <summary>
        /// Moves the window to the two days after today; all processes must still be loaded, but
        /// the P1 and P2 rows must carry only default counters.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            int rcnProcessCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();
            // DateFrom is one day and DateTo two days ahead of now, each read from a separate
            // UtcNow call before being passed through ToFixedDate.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(2));

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, rcnProcessCount);

            Assert.AreEqual(rcnProcessCount, loadItemCount);

            // A default-constructed DTO whose counters all keep their default values; the one
            // instance serves both comparisons because nothing assigns to it.
            RcnResultStatsDto expectedEmptyDto = new RcnResultStatsDto();
            RcnResultStatsDto actualEmptyP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            // The P1 row must still be present, since First would throw otherwise, but its
            // counters must all be at their defaults.
            CompareResultWithExpected(expectedEmptyDto, actualEmptyP1Process);

            RcnResultStatsDto actualEmptyP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedEmptyDto, actualEmptyP2Process);
        }

        /// <summary>
        /// Mirrors the previous test with the window two days to one day before now; the rows must
        /// still exist with default counters.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            int rcnProcessCount = IocContainer.Get<IRepository<RcnProcess, long>>()
                .Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();
            // Both offsets are negative and DateFrom is the earlier one, so the window ends the
            // day before today.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-2));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1));

            long loadItemCount;
            IReadOnlyCollection<RcnResultStatsDto> result = LoadResult(filter, out loadItemCount, rcnProcessCount);

            Assert.AreEqual(rcnProcessCount, loadItemCount);

            // As in the forward-shifted test, one unmodified default DTO is the expectation for
            // both rows.
            RcnResultStatsDto expectedEmptyDto = new RcnResultStatsDto();
            RcnResultStatsDto actualEmptyP1Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP1Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedEmptyDto, actualEmptyP1Process);

            RcnResultStatsDto actualEmptyP2Process =
                result.First(s => string.Equals(s.AccountName, ExpectedP2Process.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedEmptyDto, actualEmptyP2Process);
        }

        #endregion
    }
}
