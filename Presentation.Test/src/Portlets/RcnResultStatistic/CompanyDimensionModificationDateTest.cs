/*
 * Checks the reconciliation result statistics portlet when results are grouped by company and
 * filtered by modification date, comparing the loaded rows against fixed expected counts. Each
 * test starts from GetBaseFilter, adds at most a few criteria (account, company, bank, branch,
 * statement type, process, rules or a shifted date window), loads results through the inherited
 * LoadResult and checks the row count or total. It then picks rows by AccountName and hands them
 * to CompareResultWithExpected. Expected rows come from two getter properties that build a fresh
 * object on every read, so tests can adjust them without affecting one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;

namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// Shared setup, LoadResult, CompareResultWithExpected and IocContainer come from the base
    /// class; this class only supplies the filter and the expected figures.
    /// </summary>
    [TestClass]
    public class CompanyDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        #region FakeData

        /// <summary>
        /// Expected company-level row for "CMP1" under the base filter. Its figures add up on each
        /// side: bank 9 auto + 3 manual + 6 non-reconciled = 18 imported, opposite 9 + 1 + 6 = 16
        /// imported; proposals are not part of that sum.
        /// </summary>
        private static RcnResultStatsDto ExpectedCMP1Account
        {
            get
            {
                // A new instance is created on every read, so a test that copies this property
                // into a local and changes fields never alters what a later read returns.
                var result =
                    new RcnResultStatsDto { AccountName = "CMP1", Bnk_EntriesCount = 0 };
                // The on-start counts stay 0 because the base filter's window is today;
                // FromTommorowFilterTest shows today's activity moving into the on-start figures.
                result.Bnk_AutoReconciledCount = 9;
                result.Bnk_ImportedCount = 18;
                result.Bnk_EntriesOnStartCount = 0;
                result.Bnk_RecOnStartCount = 0;
                result.Bnk_NotRecOnStartCount = 0;
                result.Bnk_ManualReconciledCount = 3;
                result.Bnk_ProposalsCount = 2;
                result.Bnk_NonReconciledCount = 6;
                result.Opp_EntriesCount = 0;
                // Opposite-side figures; several tests skip these entirely through a
                // doNotCheckProperty list.
                result.Opp_ImportedCount = 16;
                result.Opp_EntriesOnStartCount = 0;
                result.Opp_RecOnStartCount = 0;
                result.Opp_NotRecOnStartCount = 0;
                result.Opp_AutoReconciledCount = 9;
                result.Opp_ManualReconciledCount = 1;
                result.Opp_ProposalsCount = 2;
                result.Opp_NonReconciledCount = 6;
                return result;
            }
        }

        /// <summary>
        /// Expected row whose AccountName is "ParisCo", matched case-insensitively like the CMP1
        /// row. Bank side: 4 auto + 2 manual + 6 non-reconciled = 12 imported; opposite side: 4 + 3
        /// + 7 = 14 imported.
        /// </summary>
        private static RcnResultStatsDto ExpectedPAEUR01Account
        {
            get
            {
                var result =
                    new RcnResultStatsDto { AccountName = "ParisCo", Bnk_EntriesCount = 0 };
                // Like the CMP1 getter, this builds a new object each time, so per-test overrides
                // stay local.
                result.Bnk_AutoReconciledCount = 4;
                result.Bnk_ImportedCount = 12;
                result.Bnk_EntriesOnStartCount = 0;
                result.Bnk_RecOnStartCount = 0;
                result.Bnk_NotRecOnStartCount = 0;
                result.Bnk_ManualReconciledCount = 2;
                result.Bnk_ProposalsCount = 2;
                result.Bnk_NonReconciledCount = 6;
                result.Opp_EntriesCount = 0;
                result.Opp_ImportedCount = 14;
                result.Opp_EntriesOnStartCount = 0;
                result.Opp_RecOnStartCount = 0;
                result.Opp_NotRecOnStartCount = 0;
                result.Opp_AutoReconciledCount = 4;
                result.Opp_ManualReconciledCount = 3;
                result.Opp_ProposalsCount = 2;
                result.Opp_NonReconciledCount = 7;
                return result;
            }
        }

        #endregion FakeData

        /// <summary>
        /// MSTest runs this once before any test in the class; it must stay public static and take
        /// a TestContext, and it only forwards to the base initialiser.
        /// </summary>
        [ClassInitialize]
        public static void CompanyDimensionModificationDateTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Builds the filter every test starts from: company dimension, modification-date
        /// filtering, and a window from today to today. Every call returns a new filter, so
        /// collections added to in one test are not seen by another.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            var result = new RcnResultStatsFilter { DimentionForStats = RcnStatsDimention.Company };
            // Both ends use the same current UTC instant turned into a fixed date, so the window
            // covers a single day; tests that need another window overwrite DateFrom and DateTo
            // afterwards.
            result.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow);
            result.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow);
            result.DateFilterType = RcnStatsDateFilterType.ModificationDate;
            return result;
        }

        #region Test

        [TestMethod]
        [TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // Without extra criteria, one row per company is expected, so the company count is the
            // reference total.
            var cmpCount = IocContainer.Get<IRepository<Company, int>>().Queryable.Count();

            var filter = GetBaseFilter();
            long totalResults;

            // The out overload returns the total row count separately from the loaded list, which
            // lets the test check the total even when the list holds fewer rows.
            var results = LoadResult(filter, out totalResults);

            // Count() gives an int while totalResults is a long; the cast makes both sides long,
            // because Assert.AreEqual on an int and a long falls back to object comparison and
            // reports them unequal.
            Assert.AreEqual((long)cmpCount, totalResults);

            // First throws when no row matches, so a missing CMP1 row fails the test here rather
            // than at the comparison. Each evaluation of the lambda reads the getter again and
            // builds a new object, which is harmless but not free.
            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, resCMP1Account);

            var resPAEUR01Account = results.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, resPAEUR01Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // The account is found through its master record's code, and the same repository
            // entity is then put into the filter.
            var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
            var filter = GetBaseFilter();

            // Narrowing to one account of CMP1 should leave exactly one company row with the
            // unchanged CMP1 figures.
            filter.Accounts.Add(account);

            var results = LoadResult(filter);
            // The overload without an out parameter is used where only the list length is checked.
            Assert.AreEqual(1, results.Count);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, resCMP1Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // Filtering by the company itself gives the same single row and figures as filtering
            // by its account.
            var company = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
            var filter = GetBaseFilter();

            filter.Companies.Add(company);

            var results = LoadResult(filter);
            Assert.AreEqual(1, results.Count);
            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, resCMP1Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            // Bank filter; the expected total below is a fixed number rather than the company
            // count.
            var bank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");

            var filter = GetBaseFilter();
            filter.Banks.Add(bank);

            long totalResults;
            var results = LoadResult(filter, out totalResults);
            // 6L keeps both arguments long for the same reason as the cast in BaseFilterTest.
            Assert.AreEqual(6L, totalResults);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, resCMP1Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            // Branch filter, expected to give the same total of 6 as the bank filter and to keep
            // both CMP1 and ParisCo rows with their full figures.
            var branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");

            var filter = GetBaseFilter();
            filter.Branches.Add(branch);

            long totalResults;
            var results = LoadResult(filter, out totalResults);
            Assert.AreEqual(6L, totalResults);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, resCMP1Account);

            var resPAEUR01Account = results.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, resPAEUR01Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // Statement type "01" is compared as an exact code, distinct from "01ARTST1C" used in
            // later tests.
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01");

            var filter = GetBaseFilter();
            filter.BTCs.Add(statementType);

            var results = LoadResult(filter);
            // Three rows come back for this statement type.
            Assert.AreEqual(3, results.Count);
            // FirstOrDefault is used instead of First because the CMP1 row is expected to be
            // absent; First would throw instead of letting the null check fail or pass.
            var resCMP1Account = results.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            Assert.IsNull(resCMP1Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            // nameof yields only the member name, such as "Opp_ImportedCount", without running the
            // ExpectedPAEUR01Account getter; since both expected rows share one type, the names
            // apply equally to the CMP1 row compared below. All nine opposite-side counts are
            // excluded, so only the bank side and the name are compared.
            var doNotCheckProperty = new List<string>
                                         {
                                             nameof(ExpectedPAEUR01Account.Opp_AutoReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_EntriesCount),
                                             nameof(ExpectedPAEUR01Account.Opp_EntriesOnStartCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ImportedCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ManualReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_NonReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_NotRecOnStartCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ProposalsCount),
                                             nameof(ExpectedPAEUR01Account.Opp_RecOnStartCount)
                                         };

            // Statement type codes match exactly, so "01ARTST1C" selects a different record from
            // "01".
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");

            var filter = GetBaseFilter();
            filter.BTCs.Add(statementType);
            var results = LoadResult(filter);
            Assert.AreEqual(1, results.Count);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // A fresh copy of the CMP1 expectation is taken and only the bank figures that this
            // statement type changes are overwritten.
            var newExpectedResult = ExpectedCMP1Account;
            // Bank side under this statement type: 2 auto + 0 manual + 3 non-reconciled = 5
            // imported, with 2 proposals still counted.
            newExpectedResult.Bnk_ImportedCount = 5;
            newExpectedResult.Bnk_AutoReconciledCount = 2;
            newExpectedResult.Bnk_ManualReconciledCount = 0;
            newExpectedResult.Bnk_ProposalsCount = 2;
            newExpectedResult.Bnk_NonReconciledCount = 3;

            // The third argument makes the comparison skip the listed opposite-side properties.
            CompareResultWithExpected(newExpectedResult, resCMP1Account, doNotCheckProperty);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            var cmpCount = IocContainer.Get<IRepository<Company, int>>().Queryable.Count();

            // Process filter: the total is still one row per company, and for CMP1 only the manual
            // counts drop to zero.
            var process = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable.First(val => val.Code == "P1");
            var filter = GetBaseFilter();

            filter.Processes.Add(process);

            long totalResults;
            var results = LoadResult(filter, out totalResults);

            Assert.AreEqual((long)cmpCount, totalResults);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // Imported, auto, proposal and non-reconciled counts keep the full-day values from the
            // getter; only the two manual counts are overridden.
            var newExpectedResult = ExpectedCMP1Account;
            newExpectedResult.Bnk_ManualReconciledCount = 0;
            newExpectedResult.Opp_ManualReconciledCount = 0;
            CompareResultWithExpected(newExpectedResult, resCMP1Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            var cmpCount = IocContainer.Get<IRepository<Company, int>>().Queryable.Count();
            // Two rules added together; both are looked up by exact code and First throws if
            // either is missing.
            var rule = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var rule2 = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            var filter = GetBaseFilter();

            filter.Rules.Add(rule);
            filter.Rules.Add(rule2);

            long totalResults;
            var results = LoadResult(filter, out totalResults);

            // Adding rules does not remove companies, so the total stays equal to the company
            // count.
            Assert.AreEqual((long)cmpCount, totalResults);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var newExpectedResult = ExpectedCMP1Account;
            // With only these rules, CMP1's imported counts stay at 18 and 16 while auto drops
            // from 9 to 2 on each side and manual to 0; non-reconciled stays at 6, so these
            // figures no longer add up to the imported count.
            newExpectedResult.Bnk_AutoReconciledCount = 2;
            newExpectedResult.Bnk_ManualReconciledCount = 0;
            newExpectedResult.Bnk_ProposalsCount = 2;
            newExpectedResult.Bnk_NonReconciledCount = 6;
            newExpectedResult.Opp_AutoReconciledCount = 2;
            newExpectedResult.Opp_ManualReconciledCount = 0;
            newExpectedResult.Opp_ProposalsCount = 2;
            newExpectedResult.Opp_NonReconciledCount = 6;
            CompareResultWithExpected(newExpectedResult, resCMP1Account);

            var resPAEUR01Account = results.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // The same local is reused by reassigning a fresh ParisCo object; the earlier CMP1
            // overrides do not carry over.
            newExpectedResult = ExpectedPAEUR01Account;
            // ParisCo under these rules: auto 3 on both sides, no manual matches and no proposals,
            // with non-reconciled unchanged at 6 and 7.
            newExpectedResult.Bnk_AutoReconciledCount = 3;
            newExpectedResult.Bnk_ManualReconciledCount = 0;
            newExpectedResult.Bnk_ProposalsCount = 0;
            newExpectedResult.Bnk_NonReconciledCount = 6;
            newExpectedResult.Opp_AutoReconciledCount = 3;
            newExpectedResult.Opp_ManualReconciledCount = 0;
            newExpectedResult.Opp_ProposalsCount = 0;
            newExpectedResult.Opp_NonReconciledCount = 7;
            CompareResultWithExpected(newExpectedResult, resPAEUR01Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            // Same exclusion list as in Btc01ARTST1CFilterTest; again only the bank side is
            // checked.
            var doNotCheckProperty = new List<string>
                                         {
                                             nameof(ExpectedPAEUR01Account.Opp_AutoReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_EntriesCount),
                                             nameof(ExpectedPAEUR01Account.Opp_EntriesOnStartCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ImportedCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ManualReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_NonReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_NotRecOnStartCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ProposalsCount),
                                             nameof(ExpectedPAEUR01Account.Opp_RecOnStartCount)
                                         };
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var rule = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var rule2 = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            var filter = GetBaseFilter();

            // Statement type and rules are combined; the expected bank figures match the
            // statement-type-only test, so adding the two rules changes nothing for CMP1's bank
            // side.
            filter.BTCs.Add(statementType);
            filter.Rules.Add(rule);
            filter.Rules.Add(rule2);

            var results = LoadResult(filter);
            Assert.AreEqual(1, results.Count);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var newExpectedResult = ExpectedCMP1Account;
            // 2 auto + 0 manual + 3 non-reconciled = 5 imported, as with the statement type alone.
            newExpectedResult.Bnk_ImportedCount = 5;
            newExpectedResult.Bnk_AutoReconciledCount = 2;
            newExpectedResult.Bnk_ManualReconciledCount = 0;
            newExpectedResult.Bnk_ProposalsCount = 2;
            newExpectedResult.Bnk_NonReconciledCount = 3;

            CompareResultWithExpected(newExpectedResult, resCMP1Account, doNotCheckProperty);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            // Opposite-side counts are excluded from the comparison here as well.
            var doNotCheckProperty = new List<string>
                                         {
                                             nameof(ExpectedPAEUR01Account.Opp_AutoReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_EntriesCount),
                                             nameof(ExpectedPAEUR01Account.Opp_EntriesOnStartCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ImportedCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ManualReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_NonReconciledCount),
                                             nameof(ExpectedPAEUR01Account.Opp_NotRecOnStartCount),
                                             nameof(ExpectedPAEUR01Account.Opp_ProposalsCount),
                                             nameof(ExpectedPAEUR01Account.Opp_RecOnStartCount)
                                         };
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var bank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var filter = GetBaseFilter();
            // Statement type and bank are both applied; the bank alone gives 6 rows, but with the
            // statement type one row remains.
            filter.BTCs.Add(statementType);
            filter.Banks.Add(bank);
            var results = LoadResult(filter);
            // Only the CMP1 row is expected, with the same bank figures as the statement-type-only
            // test.
            Assert.AreEqual(1, results.Count);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var newExpectedResult = ExpectedCMP1Account;
            newExpectedResult.Bnk_ImportedCount = 5;
            newExpectedResult.Bnk_AutoReconciledCount = 2;
            newExpectedResult.Bnk_ManualReconciledCount = 0;
            newExpectedResult.Bnk_ProposalsCount = 2;
            newExpectedResult.Bnk_NonReconciledCount = 3;

            CompareResultWithExpected(newExpectedResult, resCMP1Account, doNotCheckProperty);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            var cmpCount = IocContainer.Get<IRepository<Company, int>>().Queryable.Count();

            var filter = GetBaseFilter();
            // The window is moved to tomorrow through the day after, so today's activity lies
            // before it and should appear only as on-start state.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(2));
            long totalResults;

            var results = LoadResult(filter, out totalResults);

            Assert.AreEqual((long)cmpCount, totalResults);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // Today's totals become start-of-window figures: bank 18 entries on start, of which 12
            // reconciled (9 auto + 3 manual) and 6 not; opposite 16 entries, of which 10
            // reconciled (9 + 1) and 6 not. Every other count is left at its default.
            var expectedResult = new RcnResultStatsDto
                                     {
                                         Bnk_EntriesOnStartCount = 18,
                                         Bnk_RecOnStartCount = 12,
                                         Bnk_NotRecOnStartCount = 6,
                                         Opp_EntriesOnStartCount = 16,
                                         Opp_RecOnStartCount = 10,
                                         Opp_NotRecOnStartCount = 6
                                     };

            // The name is copied from the getter so the row lookup above and the comparison use
            // the same string.
            expectedResult.AccountName = ExpectedCMP1Account.AccountName;

            CompareResultWithExpected(expectedResult, resCMP1Account);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            var cmpCount = IocContainer.Get<IRepository<Company, int>>().Queryable.Count();

            var filter = GetBaseFilter();
            // A window ending yesterday, before today's activity; the company rows are still
            // returned.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-2));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1));

            long totalResults;
            var results = LoadResult(filter, out totalResults);

            Assert.AreEqual((long)cmpCount, totalResults);

            var resCMP1Account = results.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // Only the name is set, so every count is expected to equal the DTO's default value.
            var expectedResult = new RcnResultStatsDto { AccountName = ExpectedCMP1Account.AccountName };

            CompareResultWithExpected(expectedResult, resCMP1Account);
        }

        #endregion Test
    }
}
