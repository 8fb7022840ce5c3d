/*
 * Nightly MSTest checks of the reconciliation result statistics grouped by bank branch and
 * filtered by modification date, run against state set up once by the inherited class initialiser.
 * Each test starts from GetBaseFilter, which covers today only. It then narrows the filter by
 * accounts, companies, banks, branches, statement types, processes, rules or a shifted date
 * window, and passes it to the inherited LoadResult. It checks either the returned row count or
 * the total count, and compares the FRBBR1 row with an expected DTO derived from the two
 * per-account baselines. Expected DTOs come from expression-bodied properties, so a test can
 * change the instance it receives without affecting any other test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;

// ReSharper disable InconsistentNaming
namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// LoadResult, CompareResultWithExpected and BaseRcnStaticticResultInit come from
    /// ModificationDateRcnResultStatistic; this class supplies the branch-dimension base filter and
    /// the expected numbers.
    /// </summary>
    [TestClass]
    public class BranchDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        /// <summary>
        /// MSTest runs this public static method once, before any test in the class, and it only
        /// forwards the TestContext to the base initialiser, so every test here shares whatever
        /// state that initialiser sets up.
        /// </summary>
        [ClassInitialize]
        public static void BranchDimensionModificationDateTestTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Builds a new filter on every call, so a test can add to its collections without touching
        /// other tests. DateFrom and DateTo are both today's UTC date passed through ToFixedDate,
        /// giving a one-day window; the date tests overwrite both ends.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            return new RcnResultStatsFilter
            {
                DimentionForStats = RcnStatsDimention.Branch,
                DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFilterType = RcnStatsDateFilterType.Modification,
            };
        }

        /// <summary>
        /// Expected FRBBR1 figures when only account CMP1ACC1 is selected, and also for the CMP1
        /// company test. The property is expression-bodied, so each read returns a fresh DTO. All
        /// entry and on-start counts are zero; only imported, reconciled, proposal and
        /// non-reconciled counts carry values.
        /// </summary>
        private static RcnResultStatsDto ExpectedCMP1Account => new RcnResultStatsDto
        {
            AccountName = "CMP1",
            Bnk_EntriesCount = 0,
            Bnk_AutoReconciledCount = 9,
            Bnk_ImportedCount = 18,
            Bnk_EntriesOnStartCount = 0,
            Bnk_RecOnStartCount = 0,
            Bnk_NotRecOnStartCount = 0,
            Bnk_ManualReconciledCount = 3,
            Bnk_ProposalsCount = 2,
            Bnk_NonReconciledCount = 6,
            Opp_EntriesCount = 0,
            Opp_ImportedCount = 16,
            Opp_EntriesOnStartCount = 0,
            Opp_RecOnStartCount = 0,
            Opp_NotRecOnStartCount = 0,
            Opp_AutoReconciledCount = 9,
            Opp_ManualReconciledCount = 1,
            Opp_ProposalsCount = 2,
            Opp_NonReconciledCount = 6,
        };

        /// <summary>
        /// Expected FRBBR1 figures for account PAEUR01 alone, again a fresh DTO per read. Its
        /// AccountName is not the name the tests search for: every lookup uses
        /// ExpectedFRBBank.AccountName.
        /// </summary>
        private static RcnResultStatsDto ExpectedPAEUR01Account => new RcnResultStatsDto
        {
            AccountName = "ParisCo",
            Bnk_EntriesCount = 0,
            Bnk_AutoReconciledCount = 4,
            Bnk_ImportedCount = 12,
            Bnk_EntriesOnStartCount = 0,
            Bnk_RecOnStartCount = 0,
            Bnk_NotRecOnStartCount = 0,
            Bnk_ManualReconciledCount = 2,
            Bnk_ProposalsCount = 2,
            Bnk_NonReconciledCount = 6,
            Opp_EntriesCount = 0,
            Opp_ImportedCount = 14,
            Opp_EntriesOnStartCount = 0,
            Opp_RecOnStartCount = 0,
            Opp_NotRecOnStartCount = 0,
            Opp_AutoReconciledCount = 4,
            Opp_ManualReconciledCount = 3,
            Opp_ProposalsCount = 2,
            Opp_NonReconciledCount = 7,
        };

        /// <summary>
        /// Branch totals as the field-by-field sum of the two account baselines, so editing either
        /// baseline changes this one too. For example, Bnk_ImportedCount is 18 + 12 = 30,
        /// Bnk_AutoReconciledCount is 9 + 4 = 13, Opp_ManualReconciledCount is 1 + 3 = 4 and
        /// Opp_NonReconciledCount is 6 + 7 = 13. Each of the 18 sums reads both baseline
        /// properties, so one access here builds 36 temporary DTOs.
        /// </summary>
        private static RcnResultStatsDto ExpectedFRBBank => new RcnResultStatsDto
        {
            AccountName = "FRBBR1",
            Bnk_EntriesCount = ExpectedCMP1Account.Bnk_EntriesCount
                               + ExpectedPAEUR01Account.Bnk_EntriesCount,
            Bnk_AutoReconciledCount = ExpectedCMP1Account.Bnk_AutoReconciledCount
                                      + ExpectedPAEUR01Account.Bnk_AutoReconciledCount,
            Bnk_ImportedCount = ExpectedCMP1Account.Bnk_ImportedCount
                                + ExpectedPAEUR01Account.Bnk_ImportedCount,
            Bnk_EntriesOnStartCount = ExpectedCMP1Account.Bnk_EntriesOnStartCount
                                      + ExpectedPAEUR01Account.Bnk_EntriesOnStartCount,
            Bnk_RecOnStartCount = ExpectedCMP1Account.Bnk_RecOnStartCount
                                  + ExpectedPAEUR01Account.Bnk_RecOnStartCount,
            Bnk_NotRecOnStartCount = ExpectedCMP1Account.Bnk_NotRecOnStartCount
                                     + ExpectedPAEUR01Account.Bnk_NotRecOnStartCount,
            Bnk_ManualReconciledCount = ExpectedCMP1Account.Bnk_ManualReconciledCount
                                        + ExpectedPAEUR01Account.Bnk_ManualReconciledCount,
            Bnk_ProposalsCount = ExpectedCMP1Account.Bnk_ProposalsCount
                                 + ExpectedPAEUR01Account.Bnk_ProposalsCount,
            Bnk_NonReconciledCount = ExpectedCMP1Account.Bnk_NonReconciledCount
                                     + ExpectedPAEUR01Account.Bnk_NonReconciledCount,
            Opp_EntriesCount = ExpectedCMP1Account.Opp_EntriesCount
                               + ExpectedPAEUR01Account.Opp_EntriesCount,
            Opp_ImportedCount = ExpectedCMP1Account.Opp_ImportedCount
                                + ExpectedPAEUR01Account.Opp_ImportedCount,
            Opp_EntriesOnStartCount = ExpectedCMP1Account.Opp_EntriesOnStartCount
                                      + ExpectedPAEUR01Account.Opp_EntriesOnStartCount,
            Opp_RecOnStartCount = ExpectedCMP1Account.Opp_RecOnStartCount
                                  + ExpectedPAEUR01Account.Opp_RecOnStartCount,
            Opp_NotRecOnStartCount = ExpectedCMP1Account.Opp_NotRecOnStartCount
                                     + ExpectedPAEUR01Account.Opp_NotRecOnStartCount,
            Opp_AutoReconciledCount = ExpectedCMP1Account.Opp_AutoReconciledCount
                                      + ExpectedPAEUR01Account.Opp_AutoReconciledCount,
            Opp_ManualReconciledCount = ExpectedCMP1Account.Opp_ManualReconciledCount
                                        + ExpectedPAEUR01Account.Opp_ManualReconciledCount,
            Opp_ProposalsCount = ExpectedCMP1Account.Opp_ProposalsCount
                                 + ExpectedPAEUR01Account.Opp_ProposalsCount,
            Opp_NonReconciledCount = ExpectedCMP1Account.Opp_NonReconciledCount
                                     + ExpectedPAEUR01Account.Opp_NonReconciledCount
        };


        /// <summary>
        /// Every test in the class carries the Nightly category, so a run can select or skip them
        /// together by that category.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // The assertion below expects the unfiltered total to equal the number of BankBranch
            // records, that is, one row per branch.
            var expectedResCount = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Count();

            var filter = GetBaseFilter();
            // This overload also yields totalCount; the assertion uses it rather than
            // resultsData.Count.
            var resultsData = LoadResult(filter, out var totalCount);
            Assert.AreEqual(expectedResCount, totalCount);
            // First throws if no row is named FRBBR1 in any casing, which fails the test before
            // the comparison runs.
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            // With no narrowing, the branch row must equal the full two-account sum. Null is the
            // third argument here, as in every test except the three that use statement type
            // 01ARTST1C.
            CompareResultWithExpected(ExpectedFRBBank, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // First throws and fails the test if no account with master code CMP1ACC1 exists in
            // the repository.
            var expectedAccount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            var filter = GetBaseFilter();
            filter.Accounts.Add(expectedAccount);
            var resultsData = LoadResult(filter);
            // One selected account must leave exactly one branch row, whose figures equal the CMP1
            // baseline alone rather than the branch sum.
            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void AccountPAEUR01FilterTest()
        {
            var expectedAccount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");

            var filter = GetBaseFilter();
            filter.Accounts.Add(expectedAccount);
            var resultsData = LoadResult(filter);

            Assert.AreEqual(1, resultsData.Count);
            // The row is still looked up under the FRBBR1 name, but it is compared with the
            // PAEUR01 baseline.
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void AccountCMP1ACC1AndPAEUR01FilterTest()
        {
            var expectedAccount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
            var expectedAccountCMP1 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            var filter = GetBaseFilter();
            // With both accounts selected, the single row must match the full branch total, which
            // is exactly the sum of these two baselines.
            filter.Accounts.Add(expectedAccount);
            filter.Accounts.Add(expectedAccountCMP1);

            var resultsData = LoadResult(filter);
            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedFRBBank, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // Companies are matched on Master.Code, the same way accounts are.
            var expectedCmp = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
            var filter = GetBaseFilter();
            filter.Companies.Add(expectedCmp);
            var resultsData = LoadResult(filter, out var totalCount);

            // Company CMP1 yields four branch rows. The FRBBR1 row among them must equal the
            // CMP1ACC1 baseline, without the PAEUR01 figures.
            Assert.AreEqual(4, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            // Banks are matched on their own Code, not on a Master code.
            var expectedBnk = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var filter = GetBaseFilter();
            filter.Banks.Add(expectedBnk);

            var resultsData = LoadResult(filter);

            // Filtering by bank FRB returns one row, and it carries the full branch totals.
            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedFRBBank, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            // Looks up the BankBranch by the same code, FRBBR1, that every test uses as the row
            // name.
            var expected = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");

            var filter = GetBaseFilter();
            filter.Branches.Add(expected);

            var resultsData = LoadResult(filter);
            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedFRBBank, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            var expectedBtc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable
                                          .First(btc => btc.Code == "01");
            var filter = GetBaseFilter();
            filter.BTCs.Add(expectedBtc);

            var resultsData = LoadResult(filter);

            // Statement type 01 yields two rows, neither of them FRBBR1. FirstOrDefault is used so
            // that the missing row gives null, where First would throw.
            Assert.AreEqual(2, resultsData.Count);

            var res = resultsData.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            Assert.IsNull(res);
        }

        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            // Names of all nine opposite-side properties. nameof only produces each member's name
            // string and never reads ExpectedFRBBank. The list is passed as the third argument to
            // CompareResultWithExpected.
            var secColumnsForCheck = new List<string>
            {
                nameof(ExpectedFRBBank.Opp_AutoReconciledCount),
                nameof(ExpectedFRBBank.Opp_EntriesCount),
                nameof(ExpectedFRBBank.Opp_EntriesOnStartCount),
                nameof(ExpectedFRBBank.Opp_ImportedCount),
                nameof(ExpectedFRBBank.Opp_ManualReconciledCount),
                nameof(ExpectedFRBBank.Opp_NonReconciledCount),
                nameof(ExpectedFRBBank.Opp_NotRecOnStartCount),
                nameof(ExpectedFRBBank.Opp_ProposalsCount),
                nameof(ExpectedFRBBank.Opp_RecOnStartCount)
            };
            var expectedBtc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable
                                          .First(btc => btc.Code == "01ARTST1C");
            var filter = GetBaseFilter();
            filter.BTCs.Add(expectedBtc);

            var resultsData = LoadResult(filter);

            // This statement type leaves a single row, the FRBBR1 one.
            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            // A fresh copy of the branch totals whose bank-side counts are overwritten, while the
            // opposite-side values keep the summed figures. The new bank counts are consistent: 2
            // auto + 0 manual + 3 non-reconciled = 5 imported.
            var expectedFrb = ExpectedFRBBank;
            expectedFrb.Bnk_ImportedCount = 5;
            expectedFrb.Bnk_AutoReconciledCount = 2;
            expectedFrb.Bnk_ManualReconciledCount = 0;
            expectedFrb.Bnk_ProposalsCount = 2;
            expectedFrb.Bnk_NonReconciledCount = 3;

            CompareResultWithExpected(expectedFrb, res, secColumnsForCheck);
        }

        [TestMethod, TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            var expectedProc = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable
                                           .First(val => val.Code == "P1");
            // Counts branches before filtering, because the process filter is expected to leave
            // the total count unchanged.
            var expectedBrnCnt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Count();
            var filter = GetBaseFilter();
            filter.Processes.Add(expectedProc);

            var resultsData = LoadResult(filter, out var totalCount);

            Assert.AreEqual(expectedBrnCnt, totalCount);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Auto-reconciled and proposal counts fall to the CMP1 baseline (9 and 2 on both
            // sides) and manual counts fall to 0. Imported and non-reconciled counts keep the
            // branch sums: 30 and 12 on the bank side, 30 and 13 on the opposite side.
            var expectedFrb = ExpectedFRBBank;
            expectedFrb.Bnk_AutoReconciledCount = ExpectedCMP1Account.Bnk_AutoReconciledCount;
            expectedFrb.Opp_AutoReconciledCount = ExpectedCMP1Account.Opp_AutoReconciledCount;
            expectedFrb.Bnk_ProposalsCount = ExpectedCMP1Account.Bnk_ProposalsCount;
            expectedFrb.Opp_ProposalsCount = ExpectedCMP1Account.Opp_ProposalsCount;

            expectedFrb.Bnk_ManualReconciledCount = 0;
            expectedFrb.Opp_ManualReconciledCount = 0;

            CompareResultWithExpected(expectedFrb, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            var expectedBrnCnt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Count();
            var expectedTp = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var expectedSp = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            var filter = GetBaseFilter();
            filter.Rules.Add(expectedTp);
            filter.Rules.Add(expectedSp);
            var resultsData = LoadResult(filter, out var totalCount);

            // Filtering by rules does not shrink the total count either; it still equals the
            // number of branches.
            Assert.AreEqual(expectedBrnCnt, totalCount);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // With rules TP_AND_CHK and SIMPL_DOC there are 5 auto matches and 2 proposals per
            // side, and manual counts are 0. The non-reconciled values 12 and 13 equal the sums
            // already in ExpectedFRBBank, so those two assignments restate them.
            var expectedFrb = ExpectedFRBBank;
            expectedFrb.Bnk_AutoReconciledCount = 5;
            expectedFrb.Opp_AutoReconciledCount = 5;
            expectedFrb.Bnk_ProposalsCount = 2;
            expectedFrb.Opp_ProposalsCount = 2;
            expectedFrb.Bnk_NonReconciledCount = 12;
            expectedFrb.Opp_NonReconciledCount = 13;

            expectedFrb.Bnk_ManualReconciledCount = 0;
            expectedFrb.Opp_ManualReconciledCount = 0;

            CompareResultWithExpected(expectedFrb, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void RuleTP_SimplChkFilterTest()
        {
            var expectedBrnCnt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Count();
            var expectedRule = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var expectedRuleSimpl = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_CHK");
            var filter = GetBaseFilter();
            filter.Rules.Add(expectedRule);
            filter.Rules.Add(expectedRuleSimpl);
            var resultsData = LoadResult(filter, out var totalCount);

            Assert.AreEqual(expectedBrnCnt, totalCount);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Replacing SIMPL_DOC with SIMPL_CHK moves the expectation to 3 auto matches and 4
            // proposals per side; the other values match RuleTP_SimplFilterTest.
            var expectedFrb = ExpectedFRBBank;
            expectedFrb.Bnk_AutoReconciledCount = 3;
            expectedFrb.Opp_AutoReconciledCount = 3;
            expectedFrb.Bnk_ProposalsCount = 4;
            expectedFrb.Opp_ProposalsCount = 4;
            expectedFrb.Bnk_NonReconciledCount = 12;
            expectedFrb.Opp_NonReconciledCount = 13;

            expectedFrb.Bnk_ManualReconciledCount = 0;
            expectedFrb.Opp_ManualReconciledCount = 0;

            CompareResultWithExpected(expectedFrb, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            var secColumnsForCheck = new List<string>
            {
                nameof(ExpectedFRBBank.Opp_AutoReconciledCount),
                nameof(ExpectedFRBBank.Opp_EntriesCount),
                nameof(ExpectedFRBBank.Opp_EntriesOnStartCount),
                nameof(ExpectedFRBBank.Opp_ImportedCount),
                nameof(ExpectedFRBBank.Opp_ManualReconciledCount),
                nameof(ExpectedFRBBank.Opp_NonReconciledCount),
                nameof(ExpectedFRBBank.Opp_NotRecOnStartCount),
                nameof(ExpectedFRBBank.Opp_ProposalsCount),
                nameof(ExpectedFRBBank.Opp_RecOnStartCount)
            };
            var expectedBtc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable
                                          .First(btc => btc.Code == "01ARTST1C");
            var expectedTp = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var expectedSp = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            var filter = GetBaseFilter();
            // Adding the two rules of RuleTP_SimplFilterTest to this statement type leaves the
            // expectation exactly as in Btc01ARTST1CFilterTest.
            filter.BTCs.Add(expectedBtc);
            filter.Rules.Add(expectedTp);
            filter.Rules.Add(expectedSp);
            var resultsData = LoadResult(filter);

            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            var expectedFrb = ExpectedFRBBank;
            expectedFrb.Bnk_ImportedCount = 5;
            expectedFrb.Bnk_AutoReconciledCount = 2;
            expectedFrb.Bnk_ManualReconciledCount = 0;
            expectedFrb.Bnk_ProposalsCount = 2;
            expectedFrb.Bnk_NonReconciledCount = 3;

            CompareResultWithExpected(expectedFrb, res, secColumnsForCheck);
        }

        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            var secColumnsForCheck = new List<string>
            {
                nameof(ExpectedFRBBank.Opp_AutoReconciledCount),
                nameof(ExpectedFRBBank.Opp_EntriesCount),
                nameof(ExpectedFRBBank.Opp_EntriesOnStartCount),
                nameof(ExpectedFRBBank.Opp_ImportedCount),
                nameof(ExpectedFRBBank.Opp_ManualReconciledCount),
                nameof(ExpectedFRBBank.Opp_NonReconciledCount),
                nameof(ExpectedFRBBank.Opp_NotRecOnStartCount),
                nameof(ExpectedFRBBank.Opp_ProposalsCount),
                nameof(ExpectedFRBBank.Opp_RecOnStartCount)
            };
            var expectedBtc = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable
                                          .First(btc => btc.Code == "01ARTST1C");
            var expectedBank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var filter = GetBaseFilter();
            filter.BTCs.Add(expectedBtc);
            // Adding bank FRB to the statement-type filter also keeps one row and the same
            // expectation as the statement type alone.
            filter.Banks.Add(expectedBank);
            var resultsData = LoadResult(filter);

            Assert.AreEqual(1, resultsData.Count);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            var expectedFrb = ExpectedFRBBank;
            expectedFrb.Bnk_ImportedCount = 5;
            expectedFrb.Bnk_AutoReconciledCount = 2;
            expectedFrb.Bnk_ManualReconciledCount = 0;
            expectedFrb.Bnk_ProposalsCount = 2;
            expectedFrb.Bnk_NonReconciledCount = 3;

            CompareResultWithExpected(expectedFrb, res, secColumnsForCheck);
        }

        [TestMethod, TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            var expectedBrnCnt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Count();

            var filter = GetBaseFilter();
            // Moves the window to start tomorrow and end the day after, so today's activity is
            // expected to appear only as opening figures.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(2));
            var resultsData = LoadResult(filter, out var totalCount);

            Assert.AreEqual(expectedBrnCnt, totalCount);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Today's totals reappear as on-start counts. On the bank side, entries on start are
            // 30, reconciled on start are 13 auto + 5 manual = 18 and not reconciled are 12. On
            // the opposite side the values are 30, 13 + 4 = 17 and 13. Both sides add up, since 18
            // + 12 and 17 + 13 each give 30. Every other count is left at the DTO default.
            var expectedResults = new RcnResultStatsDto
            {
                AccountName = ExpectedFRBBank.AccountName,
                Bnk_EntriesOnStartCount = ExpectedFRBBank.Bnk_ImportedCount,
                Bnk_RecOnStartCount = ExpectedFRBBank.Bnk_AutoReconciledCount + ExpectedFRBBank.Bnk_ManualReconciledCount,
                Bnk_NotRecOnStartCount = ExpectedFRBBank.Bnk_NonReconciledCount,

                Opp_EntriesOnStartCount = ExpectedFRBBank.Opp_ImportedCount,
                Opp_RecOnStartCount = ExpectedFRBBank.Opp_AutoReconciledCount + ExpectedFRBBank.Opp_ManualReconciledCount,
                Opp_NotRecOnStartCount = ExpectedFRBBank.Opp_NonReconciledCount,
            };
            CompareResultWithExpected(expectedResults, res, null);
        }

        [TestMethod, TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            var expectedBrnCnt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.Count();

            var filter = GetBaseFilter();
            // A two-day window that ends yesterday, before any of today's modifications.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-2));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1));
            var resultsData = LoadResult(filter, out var totalCount);

            Assert.AreEqual(expectedBrnCnt, totalCount);
            var res = resultsData.First(s => string.Equals(s.AccountName, ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Only AccountName is set, so every count is expected at its default: the FRBBR1 row
            // must still exist, but with nothing counted.
            var expectedResults = new RcnResultStatsDto
            {
                AccountName = ExpectedFRBBank.AccountName,
            };
            CompareResultWithExpected(expectedResults, res, null);
        }
    }
}
