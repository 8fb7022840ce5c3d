/*
 * Checks the reconciliation statistics portlet when statistics are grouped per account and entries
 * are selected by modification date. Each test starts from GetBaseFilter, which spans today only,
 * and may add restrictions such as account, company, bank, branch, statement type, process or
 * rule. It then loads rows through the inherited LoadResult and checks known accounts against
 * hand-written expected objects with CompareResultWithExpected. Expected row totals are either
 * fixed numbers or counts of Account2Rec records taken from the repository under the same
 * restriction. Shared data is prepared once per class by the base initializer before any test
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;

using MiroLin.BL;

using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL;
namespace Presentation.Test.Portlets.RcnResultStatistic
{
    [TestClass]
    public class AccountDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        /// <summary>
        /// MSTest runs this once, before the first test in the class. It passes the test context to
        /// the shared base initializer, so every test reads the same prepared data.
        /// </summary>
        [ClassInitialize]
        public static void AccountDimensionModificationDateRcnResStatTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        #region Objects, That We Expected To Get On Different Types Of Filters

        /// <summary>
        /// Expected row for CMP1ACC1 under the base filter. The getter builds a new object on every
        /// read, so a test can change counters on its copy without affecting later reads. The
        /// lambdas that read ExpectedCMP1Account.AccountName also build a fresh object on each
        /// call.
        /// </summary>
        private static RcnResultStatsDto ExpectedCMP1Account
        {
            get
            {
                RcnResultStatsDto objectToReturn = new RcnResultStatsDto();

                objectToReturn.AccountName = "CMP1ACC1";

                // The counters agree with each other: imported equals auto plus manual plus
                // non-reconciled, with proposals outside that sum. That gives 9 + 3 + 6 = 18 on
                // the bank side and 9 + 1 + 6 = 16 on the opposite side.
                objectToReturn.Bnk_EntriesCount = 0;
                objectToReturn.Bnk_AutoReconciledCount = 9;
                objectToReturn.Bnk_ImportedCount = 18;
                // The on-start counters are zero for today's window. FromTommorowFilterTest shows
                // the same entries becoming on-start counts once the window moves one day later.
                objectToReturn.Bnk_EntriesOnStartCount = 0;
                objectToReturn.Bnk_RecOnStartCount = 0;
                objectToReturn.Bnk_NotRecOnStartCount = 0;
                objectToReturn.Bnk_ManualReconciledCount = 3;
                objectToReturn.Bnk_ProposalsCount = 2;
                objectToReturn.Bnk_NonReconciledCount = 6;

                objectToReturn.Opp_EntriesCount = 0;
                objectToReturn.Opp_ImportedCount = 16;
                objectToReturn.Opp_EntriesOnStartCount = 0;
                objectToReturn.Opp_RecOnStartCount = 0;
                objectToReturn.Opp_NotRecOnStartCount = 0;
                objectToReturn.Opp_AutoReconciledCount = 9;
                objectToReturn.Opp_ManualReconciledCount = 1;
                objectToReturn.Opp_ProposalsCount = 2;
                objectToReturn.Opp_NonReconciledCount = 6;

                return objectToReturn;
            }
        }

        /// <summary>
        /// Expected row for PAEUR01, also rebuilt on every read. Its counters follow the same
        /// pattern: 4 + 2 + 6 = 12 imported on the bank side and 4 + 3 + 7 = 14 on the opposite
        /// side.
        /// </summary>
        private static RcnResultStatsDto ExpectedPAEUR01Account
        {
            get
            {
                RcnResultStatsDto objectToReturn = new RcnResultStatsDto();

                objectToReturn.AccountName = "PAEUR01";

                objectToReturn.Bnk_EntriesCount = 0;
                objectToReturn.Bnk_AutoReconciledCount = 4;
                objectToReturn.Bnk_ImportedCount = 12;
                objectToReturn.Bnk_EntriesOnStartCount = 0;
                objectToReturn.Bnk_RecOnStartCount = 0;
                objectToReturn.Bnk_NotRecOnStartCount = 0;
                objectToReturn.Bnk_ManualReconciledCount = 2;
                objectToReturn.Bnk_ProposalsCount = 2;
                objectToReturn.Bnk_NonReconciledCount = 6;

                objectToReturn.Opp_EntriesCount = 0;
                objectToReturn.Opp_ImportedCount = 14;
                objectToReturn.Opp_EntriesOnStartCount = 0;
                objectToReturn.Opp_RecOnStartCount = 0;
                objectToReturn.Opp_NotRecOnStartCount = 0;
                objectToReturn.Opp_AutoReconciledCount = 4;
                objectToReturn.Opp_ManualReconciledCount = 3;
                objectToReturn.Opp_ProposalsCount = 2;
                objectToReturn.Opp_NonReconciledCount = 7;

                return objectToReturn;
            }
        }
        #endregion Objects, That We Expected To Get On Different Types Of Filters

        #region Test Methods

        /// <summary>
        /// Starting filter for every test in this class: one row per account, entries chosen by
        /// modification date, and a window whose start and end are both today's fixed date taken
        /// from UTC now. Tests add to and change the returned filter, so each call returns a new
        /// object.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            return new RcnResultStatsFilter()
            {
                DimentionForStats = RcnStatsDimention.Account,
                DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFilterType = RcnStatsDateFilterType.ModificationDate
            };
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // With no restriction every Account2Rec is expected to produce a row, so the
            // repository count is the expected total. The same count is also passed to LoadResult
            // as its third argument.
            int expectedAccountsCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();
            RcnResultStatsFilter filter = GetBaseFilter();
            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount, expectedAccountsCnt);

            Assert.AreEqual(expectedAccountsCnt, totalRowsCount);

            // The name match ignores case. First throws InvalidOperationException when the account
            // has no row, which fails the test before any comparison.
            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, actualResultItem);

            // PAEUR01 must also appear in the unrestricted result.
            actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // Takes the account whose master code is CMP1ACC1. The filter then holds only that
            // account, so exactly one row is expected.
            Account2Rec accountInFlt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.Accounts.Add(accountInFlt);

            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter);

            Assert.AreEqual(1, resultFromDb.Count);
            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            Company2Rec cmpInFlt = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
            // The expected total is the number of accounts whose master owner has the CMP1
            // company's id. It follows the data rather than a fixed number.
            int expectedAccountsCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count(a => a.Master.AccOwner.Id == cmpInFlt.Id);

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.Companies.Add(cmpInFlt);

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount);

            Assert.AreEqual(expectedAccountsCnt, totalRowsCount);

            // CMP1ACC1 must belong to CMP1 for this lookup to find a row, and its counters must be
            // unchanged by the company filter.
            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            Bank bnkInFlt = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            // Counts the accounts whose branch belongs to bank FRB by id. CMP1ACC1 must be among
            // them for the lookup below to succeed.
            int expectedAccountsCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count(a => a.Master.Branch.Bank.Id == bnkInFlt.Id);

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.Banks.Add(bnkInFlt);

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount);

            Assert.AreEqual(expectedAccountsCnt, totalRowsCount);

            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            BankBranch brnchInFlt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");
            // Counts the accounts on branch FRBBR1. Both known accounts are looked up below, so
            // both must sit on this branch with their base counters intact.
            int expectedAccountsCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count(a => a.Master.Branch.Id == brnchInFlt.Id);

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.Branches.Add(brnchInFlt);

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount);

            Assert.AreEqual(expectedAccountsCnt, totalRowsCount);

            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, actualResultItem);

            actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // Statement type with code 01, a different code from the 01ARTST1C type used in later
            // tests.
            BnkStatementType btcInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01");

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.BTCs.Add(btcInFlt);
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter);

            // Exactly five rows come back and none is for CMP1ACC1. Unlike the process and rule
            // filters, a statement-type filter leaves that account out of the result altogether.
            Assert.AreEqual(5, resultFromDb.Count);
            Assert.IsNull(resultFromDb.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase)));
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            // The nine opposite-side counter names, passed to the comparison along with the
            // expected object. That object still carries CMP1ACC1's base Opp_ values, such as 16
            // imported, because only the Bnk_ counters are overridden below.
            List<string> zeroValueProperties = new List<string>()
            {
                nameof(RcnResultStatsDto.Opp_AutoReconciledCount),
                nameof(RcnResultStatsDto.Opp_EntriesCount),
                nameof(RcnResultStatsDto.Opp_EntriesOnStartCount),
                nameof(RcnResultStatsDto.Opp_ImportedCount),
                nameof(RcnResultStatsDto.Opp_ManualReconciledCount),
                nameof(RcnResultStatsDto.Opp_NonReconciledCount),
                nameof(RcnResultStatsDto.Opp_NotRecOnStartCount),
                nameof(RcnResultStatsDto.Opp_ProposalsCount),
                nameof(RcnResultStatsDto.Opp_RecOnStartCount),
            };
            BnkStatementType btcInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.BTCs.Add(btcInFlt);
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter);

            // For statement type 01ARTST1C, CMP1ACC1 is the only account with a row.
            Assert.AreEqual(1, resultFromDb.Count);
            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            RcnResultStatsDto expectedResultItem = ExpectedCMP1Account;
            // Only bank-side counters change, and they still add up: 2 auto + 0 manual + 3
            // non-reconciled = 5 imported, with 2 proposals. The copy from ExpectedCMP1Account is
            // the object being edited, so later reads of the property still give the base values.
            expectedResultItem.Bnk_ImportedCount = 5;
            expectedResultItem.Bnk_AutoReconciledCount = 2;
            expectedResultItem.Bnk_ManualReconciledCount = 0;
            expectedResultItem.Bnk_ProposalsCount = 2;
            expectedResultItem.Bnk_NonReconciledCount = 3;
            CompareResultWithExpected(expectedResultItem, actualResultItem, zeroValueProperties);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            RcnProcess prcInFlt = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable.First(val => val.Code == "P1");
            // The process filter does not remove rows: the total is still the count of all
            // accounts.
            int expectedAccountsCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.Processes.Add(prcInFlt);

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount);

            Assert.AreEqual(expectedAccountsCnt, totalRowsCount);

            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            RcnResultStatsDto expectedResultItem = ExpectedCMP1Account;
            // Compared with the base row, restricting to process P1 changes only the manual
            // counts, which drop to zero on both sides. Auto counts (9 and 9), imported counts and
            // proposals stay as in the base row.
            expectedResultItem.Bnk_ManualReconciledCount = 0;
            expectedResultItem.Opp_ManualReconciledCount = 0;
            CompareResultWithExpected(expectedResultItem, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            // Rules TP_AND_CHK and SIMPL_DOC both go into filter.Rules. Neither the row total nor
            // the imported counts are narrowed by them.
            RcnRule ruleTP = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            RcnRule ruleSimpl = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            int expectedAccountsCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.Rules.Add(ruleTP);
            filter.Rules.Add(ruleSimpl);

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount, expectedAccountsCnt);

            Assert.AreEqual(expectedAccountsCnt, totalRowsCount);

            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            RcnResultStatsDto expectedResultItem = ExpectedCMP1Account;
            // Imported counts are not overridden and stay at 18 and 16. Under a rule filter the
            // counters therefore no longer add up to imported: 2 + 0 + 6 = 8 on the bank side.
            expectedResultItem.Bnk_AutoReconciledCount = 2;
            expectedResultItem.Bnk_ManualReconciledCount = 0;
            expectedResultItem.Bnk_ProposalsCount = 2;
            expectedResultItem.Bnk_NonReconciledCount = 6;
            expectedResultItem.Opp_AutoReconciledCount = 2;
            expectedResultItem.Opp_ManualReconciledCount = 0;
            expectedResultItem.Opp_ProposalsCount = 2;
            expectedResultItem.Opp_NonReconciledCount = 6;
            CompareResultWithExpected(expectedResultItem, actualResultItem);

            actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedResultItem = ExpectedPAEUR01Account;
            // For PAEUR01 the two rules give 3 auto matches per side and no proposals. Imported
            // stays at 12 and 14 from the base row.
            expectedResultItem.Bnk_AutoReconciledCount = 3;
            expectedResultItem.Bnk_ManualReconciledCount = 0;
            expectedResultItem.Bnk_ProposalsCount = 0;
            expectedResultItem.Bnk_NonReconciledCount = 6;
            expectedResultItem.Opp_AutoReconciledCount = 3;
            expectedResultItem.Opp_ManualReconciledCount = 0;
            expectedResultItem.Opp_ProposalsCount = 0;
            expectedResultItem.Opp_NonReconciledCount = 7;
            CompareResultWithExpected(expectedResultItem, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            // The same nine opposite-side names as in Btc01ARTST1CFilterTest, since the expected
            // object again keeps CMP1ACC1's base Opp_ values.
            List<string> zeroValueProperties = new List<string>()
            {
                nameof(RcnResultStatsDto.Opp_AutoReconciledCount),
                nameof(RcnResultStatsDto.Opp_EntriesCount),
                nameof(RcnResultStatsDto.Opp_EntriesOnStartCount),
                nameof(RcnResultStatsDto.Opp_ImportedCount),
                nameof(RcnResultStatsDto.Opp_ManualReconciledCount),
                nameof(RcnResultStatsDto.Opp_NonReconciledCount),
                nameof(RcnResultStatsDto.Opp_NotRecOnStartCount),
                nameof(RcnResultStatsDto.Opp_ProposalsCount),
                nameof(RcnResultStatsDto.Opp_RecOnStartCount),
            };
            BnkStatementType btcInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            RcnRule ruleTPInFlt = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            RcnRule ruleSimplInFlt = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.BTCs.Add(btcInFlt);
            filter.Rules.Add(ruleTPInFlt);
            filter.Rules.Add(ruleSimplInFlt);
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter);

            // Adding rules on top of the statement type still leaves CMP1ACC1 as the only row.
            Assert.AreEqual(1, resultFromDb.Count);
            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            RcnResultStatsDto expectedResultItem = ExpectedCMP1Account;
            // These bank-side numbers equal the statement-type-only test (5 imported = 2 + 0 + 3),
            // so adding the two rules to 01ARTST1C changes nothing for CMP1ACC1.
            expectedResultItem.Bnk_ImportedCount = 5;
            expectedResultItem.Bnk_AutoReconciledCount = 2;
            expectedResultItem.Bnk_ManualReconciledCount = 0;
            expectedResultItem.Bnk_ProposalsCount = 2;
            expectedResultItem.Bnk_NonReconciledCount = 3;
            CompareResultWithExpected(expectedResultItem, actualResultItem, zeroValueProperties);
        }

        [TestMethod]
        [TestCategory("Nightly")]

        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            List<string> zeroValueProperties = new List<string>()
            {
                nameof(RcnResultStatsDto.Opp_AutoReconciledCount),
                nameof(RcnResultStatsDto.Opp_EntriesCount),
                nameof(RcnResultStatsDto.Opp_EntriesOnStartCount),
                nameof(RcnResultStatsDto.Opp_ImportedCount),
                nameof(RcnResultStatsDto.Opp_ManualReconciledCount),
                nameof(RcnResultStatsDto.Opp_NonReconciledCount),
                nameof(RcnResultStatsDto.Opp_NotRecOnStartCount),
                nameof(RcnResultStatsDto.Opp_ProposalsCount),
                nameof(RcnResultStatsDto.Opp_RecOnStartCount),
            };

            // Combines statement type 01ARTST1C with bank FRB.
            BnkStatementType btcInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            Bank bankInFlt = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");

            RcnResultStatsFilter filter = GetBaseFilter();
            filter.BTCs.Add(btcInFlt);
            filter.Banks.Add(bankInFlt);
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter);

            // CMP1ACC1 is the only row for 01ARTST1C and also sits under FRB, as BankFRBFilterTest
            // requires. The combined result therefore equals the statement-type-only one.
            Assert.AreEqual(1, resultFromDb.Count);
            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            RcnResultStatsDto expectedResultItem = ExpectedCMP1Account;
            expectedResultItem.Bnk_ImportedCount = 5;
            expectedResultItem.Bnk_AutoReconciledCount = 2;
            expectedResultItem.Bnk_ManualReconciledCount = 0;
            expectedResultItem.Bnk_ProposalsCount = 2;
            expectedResultItem.Bnk_NonReconciledCount = 3;
            CompareResultWithExpected(expectedResultItem, actualResultItem, zeroValueProperties);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            int expectedCalcDataCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();
            // Moves the window to run from tomorrow through the day after. Every account still
            // yields a row, as the total check below requires.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(2));

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount);

            Assert.AreEqual(expectedCalcDataCnt, totalRowsCount);

            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // Entries counted inside today's window now show up as the opening state, and every
            // in-window counter keeps its default of zero. Bank side: 6 not reconciled + 12
            // reconciled = 18 on start, matching today's 18 imported, where 12 = 9 auto + 3
            // manual. Opposite side: 6 + 10 = 16, where 10 = 9 + 1.
            RcnResultStatsDto expectedResultItem = new RcnResultStatsDto
            {
                AccountName = ExpectedCMP1Account.AccountName,
                Bnk_EntriesOnStartCount = 6 + 12,
                Bnk_RecOnStartCount = 0 + 12,
                Bnk_NotRecOnStartCount = 6 + 0,
                Opp_EntriesOnStartCount = 6 + 10,
                Opp_RecOnStartCount = 0 + 10,
                Opp_NotRecOnStartCount = 6 + 0
            };

            CompareResultWithExpected(expectedResultItem, actualResultItem);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            int expectedCalcDataCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();

            RcnResultStatsFilter filter = GetBaseFilter();
            // A window lying entirely before today, from two days ago to yesterday. Each account
            // still has a row.
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-2));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1));

            long totalRowsCount;
            IReadOnlyCollection<RcnResultStatsDto> resultFromDb = LoadResult(filter, out totalRowsCount);

            Assert.AreEqual(expectedCalcDataCnt, totalRowsCount);

            RcnResultStatsDto actualResultItem = resultFromDb.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            // Only the name is set, so every counter, on-start ones included, is expected to be
            // zero. None of the base data reaches a window that ends yesterday.
            RcnResultStatsDto expectedResultItem = new RcnResultStatsDto
            {
                AccountName = ExpectedCMP1Account.AccountName,
            };

            CompareResultWithExpected(expectedResultItem, actualResultItem);
        }
        #endregion Test Methods
    }
}
