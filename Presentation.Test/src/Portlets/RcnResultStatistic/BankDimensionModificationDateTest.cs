/*
 * Nightly tests of the reconciliation result statistics when rows are grouped by bank and the date
 * window is applied to modification dates. MSTest runs the class initializer once, before any
 * test, and it hands its TestContext to BaseRcnStaticticResultInit. Each test then takes the
 * one-day filter from GetBaseFilter. It narrows that filter with accounts, companies, banks,
 * branches, statement types, processes or rules, each looked up by code through IocContainer, and
 * passes it to LoadResult. The row whose AccountName matches FRB, ignoring case, is compared with
 * expected figures built from two per-account fixtures and adjusted for the filter in use.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
using System.Data.Sql;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using BRADEREX.Reconciliation.Web.Controllers;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Localization;
namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// LoadResult, CompareResultWithExpected, IocContainer and BaseRcnStaticticResultInit are used
    /// without qualification, and GetBaseFilter is an override, so these come from
    /// ModificationDateRcnResultStatistic. This class supplies only the by-bank base filter, the
    /// expected figures and the filter combinations.
    /// </summary>
    [TestClass]
    public class BankDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        /// <summary>
        /// A ClassInitialize method must be public and static and take a TestContext. MSTest calls
        /// it once before the first test of the class, so every test below runs against whatever
        /// BaseRcnStaticticResultInit prepares.
        /// </summary>
        [ClassInitialize]
        public static void BankDimensionModificationDateTestTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Both ends of the window are today's UTC date passed through ToFixedDate, so the window
        /// spans a single day. The fixture counts below only show up for this day, as
        /// FromTommorowFilterTest and ToYesterdayFilterTest show by moving the window away from it.
        /// A new filter is created on each call, and each test changes only the one it received.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            var retFilter = new RcnResultStatsFilter()
            {
                DimentionForStats = RcnStatsDimention.ByBank,
                DateTo = DateTimeHelper.UtcNow.ToFixedDate(),
                DateFrom = DateTimeHelper.UtcNow.ToFixedDate(),
                DateFilterType = RcnStatsDateFilterType.ModificationDate
            };

            return retFilter;
        }

        /// <summary>
        /// Expected figures for the CMP1ACC1 account alone. They add up on each side: 9 auto, 3
        /// manual and 6 non-reconciled make the 18 bank imports, and 9, 1 and 6 make the 16
        /// opposite imports, with proposals counted apart. The property is expression-bodied, so
        /// every read builds a new object.
        /// </summary>
        private static RcnResultStatsDto ExpectedCMP1Account =>
            new RcnResultStatsDto()
            {
                AccountName = "CMP1",
                Bnk_EntriesCount = 0,
                Bnk_AutoReconciledCount = 9,
                Opp_AutoReconciledCount = 9,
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
                Opp_ManualReconciledCount = 1,
                Opp_ProposalsCount = 2,
                Opp_NonReconciledCount = 6
            };

        /// <summary>
        /// Expected figures for the PAEUR01 account, whose name in this DTO is ParisCo. The same
        /// arithmetic holds: on the bank side 4 + 2 + 6 = 12 imports, and on the opposite side 4 +
        /// 3 + 7 = 14 imports.
        /// </summary>
        private static RcnResultStatsDto ExpectedPAEUR01Account =>
            new RcnResultStatsDto()
            {
                AccountName = "ParisCo",
                Bnk_EntriesCount = 0,
                Bnk_AutoReconciledCount = 4,
                Opp_AutoReconciledCount = 4,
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
                Opp_ManualReconciledCount = 3,
                Opp_ProposalsCount = 2,
                Opp_NonReconciledCount = 7
            };

        /// <summary>
        /// Expected FRB bank row. Every counter is the sum of the two account fixtures, for example
        /// Bnk_ImportedCount 18 + 12 = 30, Bnk_AutoReconciledCount 9 + 4 = 13,
        /// Bnk_ManualReconciledCount 3 + 2 = 5, Bnk_NonReconciledCount 6 + 6 = 12 and
        /// Opp_NonReconciledCount 6 + 7 = 13. Each read rebuilds both fixtures and returns a new
        /// object. A counter added to the DTO needs an entry in all three properties, or it stays
        /// at its default here.
        /// </summary>
        private static RcnResultStatsDto ExpectedFRBBank =>
            new RcnResultStatsDto()
            {
                AccountName = "FRB",
                Bnk_EntriesCount = ExpectedCMP1Account.Bnk_EntriesCount + ExpectedPAEUR01Account.Bnk_EntriesCount,
                Bnk_AutoReconciledCount = ExpectedCMP1Account.Bnk_AutoReconciledCount + ExpectedPAEUR01Account.Bnk_AutoReconciledCount,
                Opp_AutoReconciledCount = ExpectedCMP1Account.Opp_AutoReconciledCount + ExpectedPAEUR01Account.Opp_AutoReconciledCount,
                Bnk_ImportedCount = ExpectedCMP1Account.Bnk_ImportedCount + ExpectedPAEUR01Account.Bnk_ImportedCount,
                Bnk_EntriesOnStartCount = ExpectedCMP1Account.Bnk_EntriesOnStartCount + ExpectedPAEUR01Account.Bnk_EntriesOnStartCount,
                Bnk_RecOnStartCount = ExpectedCMP1Account.Bnk_RecOnStartCount + ExpectedPAEUR01Account.Bnk_RecOnStartCount,
                Bnk_NotRecOnStartCount = ExpectedCMP1Account.Bnk_NotRecOnStartCount + ExpectedPAEUR01Account.Bnk_NotRecOnStartCount,
                Bnk_ManualReconciledCount = ExpectedCMP1Account.Bnk_ManualReconciledCount + ExpectedPAEUR01Account.Bnk_ManualReconciledCount,
                Bnk_ProposalsCount = ExpectedCMP1Account.Bnk_ProposalsCount + ExpectedPAEUR01Account.Bnk_ProposalsCount,
                Bnk_NonReconciledCount = ExpectedCMP1Account.Bnk_NonReconciledCount + ExpectedPAEUR01Account.Bnk_NonReconciledCount,
                Opp_EntriesCount = ExpectedCMP1Account.Opp_EntriesCount + ExpectedPAEUR01Account.Opp_EntriesCount,
                Opp_ImportedCount = ExpectedCMP1Account.Opp_ImportedCount + ExpectedPAEUR01Account.Opp_ImportedCount,
                Opp_EntriesOnStartCount = ExpectedCMP1Account.Opp_EntriesOnStartCount + ExpectedPAEUR01Account.Opp_EntriesOnStartCount,
                Opp_RecOnStartCount = ExpectedCMP1Account.Opp_RecOnStartCount + ExpectedPAEUR01Account.Opp_RecOnStartCount,
                Opp_NotRecOnStartCount = ExpectedCMP1Account.Opp_NotRecOnStartCount + ExpectedPAEUR01Account.Opp_NotRecOnStartCount,
                Opp_ManualReconciledCount = ExpectedCMP1Account.Opp_ManualReconciledCount + ExpectedPAEUR01Account.Opp_ManualReconciledCount,
                Opp_ProposalsCount = ExpectedCMP1Account.Opp_ProposalsCount + ExpectedPAEUR01Account.Opp_ProposalsCount,
                Opp_NonReconciledCount = ExpectedCMP1Account.Opp_NonReconciledCount + ExpectedPAEUR01Account.Opp_NonReconciledCount
            };


        /// <summary>
        /// With the unnarrowed base filter there are 13 rows in total, and the FRB row carries the
        /// full sum of both accounts.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // Get base filter
            var baseFilter = GetBaseFilter();

            // Total result is 13 lines (date filter applicing)

            // Load statistic 			
            long totalCount;
            // The overload with an out argument reports totalCount. That value, not result.Count,
            // is what the assertion below checks.
            var result = LoadResult(baseFilter, out totalCount);

            // Check statistic grid lines count
            Assert.AreEqual(13, totalCount);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedFRBBank, bnkFrb);
        }


        /// <summary>
        /// Restricting the filter to account CMP1ACC1 leaves one row. The row is still named FRB
        /// because rows are grouped by bank, and its counts must equal the CMP1 fixture alone.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // Get filtering account
            var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            // Set accounts filter
            var baseFilter = GetBaseFilter();
            baseFilter.Accounts.Add(account);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedCMP1Account, bnkFrb);
        }

        /// <summary>
        /// The same check for PAEUR01. The single row is looked up by the bank name FRB, not by
        /// ParisCo, and is compared with the PAEUR01 fixture.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void AccountPAEUR01FilterTest()
        {
            // Get filtering account
            var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");

            // Set accounts filter
            var baseFilter = GetBaseFilter();
            baseFilter.Accounts.Add(account);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedPAEUR01Account, bnkFrb);
        }

        /// <summary>
        /// Selecting both accounts still yields one bank row, and it must match the FRB sum. This
        /// shows that the per-account figures are added into the bank row, not listed separately.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void AccountCMP1ACC1AndPAEUR01FilterTest()
        {
            // Get filtering accounts
            var acc1 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
            // Queryable.First throws when no account carries the code. A missing fixture therefore
            // fails the test with an exception rather than an assertion.
            var acc2 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");

            // Set accounts filter
            var baseFilter = GetBaseFilter();
            baseFilter.Accounts.Add(acc1);
            baseFilter.Accounts.Add(acc2);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedFRBBank, bnkFrb);
        }

        /// <summary>
        /// Company CMP1 gives two rows in total. The FRB row inside it holds only the CMP1
        /// account's figures, so the PAEUR01 figures are expected to fall outside this company.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // Get filtering company
            var company = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");

            // Set companies filter
            var baseFilter = GetBaseFilter();
            baseFilter.Companies.Add(company);

            // Load statistic 			
            long count;
            // The total comes through the out argument here, as in the other tests that expect
            // more than one row.
            var result = LoadResult(baseFilter, out count);

            // Check statistic grid lines count
            Assert.AreEqual(2, count);

            // Check result statictic contains FRB bank
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedCMP1Account, bnkFrb);
        }

        /// <summary>
        /// Filtering on the FRB bank itself keeps exactly that bank's row, with the full
        /// two-account sum.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            // Get filtering bank
            var bank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");

            // Set banks filter
            var baseFilter = GetBaseFilter();
            baseFilter.Banks.Add(bank);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedFRBBank, bnkFrb);
        }

        /// <summary>
        /// Branch FRBBR1 also gives the full FRB sum. The expectation therefore holds only while
        /// both fixture accounts sit under this branch.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            // Get filtering branch
            var branch = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");

            // Set branches filter
            var baseFilter = GetBaseFilter();
            baseFilter.Branches.Add(branch);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // compare FRB bank with the expected
            CompareResultWithExpected(ExpectedFRBBank, bnkFrb);
        }

        /// <summary>
        /// Statement type 01 leaves two rows, and none of them is FRB. In other words, no FRB entry
        /// in today's window is expected to use this type.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // Get filtering btc
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>()
                                  .Queryable.First(btc => btc.Code == "01");

            // Set  filter
            var baseFilter = GetBaseFilter();
            baseFilter.BTCs.Add(statementType);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(2, result.Count);

            // Check result statictic does not contain FRB bank	
            var bnkFrb = result.FirstOrDefault(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));
            // FirstOrDefault returns null when no row matches, so this asserts that FRB is absent
            // instead of throwing as First would.
            Assert.IsNull(bnkFrb);
        }

        /// <summary>
        /// Statement type 01ARTST1C leaves only the FRB row. Only the bank-side counters are
        /// narrowed: 2 auto, 0 manual and 3 non-reconciled make the 5 imports, with 2 proposals.
        /// The opposite-side fields keep the full FRB values.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            // Lists the nine Opp_ counter names, written with nameof so that renaming a property
            // updates them. The list goes to CompareResultWithExpected as its third argument, and
            // it names exactly the fields left unchanged below.
            var filterClone = new[]{nameof(ExpectedFRBBank.Opp_AutoReconciledCount),
                       nameof(ExpectedFRBBank.Opp_EntriesCount),
                       nameof(ExpectedFRBBank.Opp_EntriesOnStartCount),
                       nameof(ExpectedFRBBank.Opp_ImportedCount),
                       nameof(ExpectedFRBBank.Opp_ManualReconciledCount),
                       nameof(ExpectedFRBBank.Opp_NonReconciledCount),
                       nameof(ExpectedFRBBank.Opp_NotRecOnStartCount),
                       nameof(ExpectedFRBBank.Opp_ProposalsCount),
                       nameof(ExpectedFRBBank.Opp_RecOnStartCount)}.ToList();

            // Get filtering btc
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>()
                                  .Queryable.First(btc => btc.Code == "01ARTST1C");

            // Set  filter
            var baseFilter = GetBaseFilter();
            baseFilter.BTCs.Add(statementType);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Reading ExpectedFRBBank builds a new object. Overwriting fields on this local
            // therefore leaves later reads of the property untouched.
            var expectedCloned = ExpectedFRBBank;
            expectedCloned.Bnk_ImportedCount = 5;
            expectedCloned.Bnk_AutoReconciledCount = 2;
            expectedCloned.Bnk_ManualReconciledCount = 0;
            expectedCloned.Bnk_ProposalsCount = 2;
            expectedCloned.Bnk_NonReconciledCount = 3;

            // compare FRB bank with the expected
            CompareResultWithExpected(expectedCloned, bnkFrb, filterClone);
        }

        /// <summary>
        /// Process P1 keeps all 13 rows. The FRB expectation keeps the full imports and
        /// non-reconciled counts (30 and 12 on the bank side). Auto-reconciled and proposal counts
        /// drop to the CMP1 values of 9 and 2, and manual reconciliations drop to zero on both
        /// sides.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            // Get filtering process
            var process = IocContainer.Get<IRepository<RcnProcess, long>>()
                                  .Queryable.First(val => val.Code == "P1");

            // Set process filter
            var baseFilter = GetBaseFilter();
            baseFilter.Processes.Add(process);

            // Load statistic 			
            long count;
            var result = LoadResult(baseFilter, out count);

            // Check statistic grid lines count
            Assert.AreEqual(13, count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Only these six fields are replaced. Every other field still holds the FRB sum, for
            // example Opp_NonReconciledCount 13.
            var expectedCloned = ExpectedFRBBank;
            expectedCloned.Bnk_AutoReconciledCount = ExpectedCMP1Account.Bnk_AutoReconciledCount;
            expectedCloned.Opp_AutoReconciledCount = ExpectedCMP1Account.Opp_AutoReconciledCount;
            expectedCloned.Bnk_ProposalsCount = ExpectedCMP1Account.Bnk_ProposalsCount;
            expectedCloned.Opp_ProposalsCount = ExpectedCMP1Account.Opp_ProposalsCount;
            expectedCloned.Bnk_ManualReconciledCount = 0;
            expectedCloned.Opp_ManualReconciledCount = 0;

            // compare FRB bank with the expected
            CompareResultWithExpected(expectedCloned, bnkFrb);
        }

        /// <summary>
        /// Rules TP_AND_CHK and SIMPL_DOC together keep all 13 rows. Imports stay at 30 per side.
        /// Auto falls to 5, manual to 0 and proposals to 2 on each side, while non-reconciled stays
        /// at 12 and 13.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            // Get filtering rules
            var ruleFlex1 = IocContainer.Get<IRepository<RcnRule, long>>()
                                  .Queryable.First(val => val.Code == "TP_AND_CHK");
            var ruleFlex2 = IocContainer.Get<IRepository<RcnRule, long>>()
                                 .Queryable.First(val => val.Code == "SIMPL_DOC");

            // Set rules filter
            var baseFilter = GetBaseFilter();
            baseFilter.Rules.Add(ruleFlex1);
            baseFilter.Rules.Add(ruleFlex2);

            // Load statistic 			
            long count;
            var result = LoadResult(baseFilter, out count);

            // Check statistic grid lines count
            Assert.AreEqual(13, count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // No name list is passed here, unlike the statement-type tests, so the comparison
            // receives only the two objects.
            var expectedCloned = ExpectedFRBBank;
            expectedCloned.Bnk_AutoReconciledCount = 5;
            expectedCloned.Bnk_ManualReconciledCount = 0;
            expectedCloned.Bnk_ProposalsCount = 2;
            expectedCloned.Bnk_NonReconciledCount = 12;
            expectedCloned.Opp_AutoReconciledCount = 5;
            expectedCloned.Opp_ManualReconciledCount = 0;
            expectedCloned.Opp_ProposalsCount = 2;
            expectedCloned.Opp_NonReconciledCount = 13;

            // compare FRB bank with the expected
            CompareResultWithExpected(expectedCloned, bnkFrb);
        }

        /// <summary>
        /// Swapping SIMPL_DOC for SIMPL_CHK changes the split: auto falls to 3 and proposals rise
        /// to 4 on each side. Manual stays at 0, and non-reconciled stays at 12 and 13.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void RuleTP_SimplChkFilterTest()
        {
            // Get filtering rules
            var ruleFlex1 = IocContainer.Get<IRepository<RcnRule, long>>()
                                  .Queryable.First(val => val.Code == "TP_AND_CHK");
            var ruleFlex2 = IocContainer.Get<IRepository<RcnRule, long>>()
                                 .Queryable.First(val => val.Code == "SIMPL_CHK");

            // Set rules filter
            var baseFilter = GetBaseFilter();
            baseFilter.Rules.Add(ruleFlex1);
            baseFilter.Rules.Add(ruleFlex2);

            // Load statistic 			
            long count;
            var result = LoadResult(baseFilter, out count);

            // Check statistic grid lines count
            Assert.AreEqual(13, count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            var expectedCloned = ExpectedFRBBank;
            expectedCloned.Bnk_AutoReconciledCount = 3;
            expectedCloned.Bnk_ManualReconciledCount = 0;
            expectedCloned.Bnk_ProposalsCount = 4;
            expectedCloned.Bnk_NonReconciledCount = 12;
            expectedCloned.Opp_AutoReconciledCount = 3;
            expectedCloned.Opp_ManualReconciledCount = 0;
            expectedCloned.Opp_ProposalsCount = 4;
            expectedCloned.Opp_NonReconciledCount = 13;

            // compare FRB bank with the expected
            CompareResultWithExpected(expectedCloned, bnkFrb);
        }

        /// <summary>
        /// Combining statement type 01ARTST1C with the two rules gives the same single FRB row and
        /// the same bank-side figures as the statement-type filter alone (5 imports, 2 auto, 2
        /// proposals, 3 non-reconciled). Adding these rules narrows nothing further here.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            var filterClone = new[]{nameof(ExpectedFRBBank.Opp_AutoReconciledCount),
                       nameof(ExpectedFRBBank.Opp_EntriesCount),
                       nameof(ExpectedFRBBank.Opp_EntriesOnStartCount),
                       nameof(ExpectedFRBBank.Opp_ImportedCount),
                       nameof(ExpectedFRBBank.Opp_ManualReconciledCount),
                       nameof(ExpectedFRBBank.Opp_NonReconciledCount),
                       nameof(ExpectedFRBBank.Opp_NotRecOnStartCount),
                       nameof(ExpectedFRBBank.Opp_ProposalsCount),
                       nameof(ExpectedFRBBank.Opp_RecOnStartCount)}.ToList();

            // Get filtering btc
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");

            // Get filtering rules
            var ruleFlex1 = IocContainer.Get<IRepository<RcnRule, long>>()
                                  .Queryable.First(val => val.Code == "TP_AND_CHK");
            var ruleFlex2 = IocContainer.Get<IRepository<RcnRule, long>>()
                                 .Queryable.First(val => val.Code == "SIMPL_DOC");

            // Set  filter
            var baseFilter = GetBaseFilter();
            baseFilter.BTCs.Add(statementType);
            baseFilter.Rules.Add(ruleFlex1);
            baseFilter.Rules.Add(ruleFlex2);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            var expectedCloned = ExpectedFRBBank;
            expectedCloned.Bnk_ImportedCount = 5;
            expectedCloned.Bnk_AutoReconciledCount = 2;
            expectedCloned.Bnk_ManualReconciledCount = 0;
            expectedCloned.Bnk_ProposalsCount = 2;
            expectedCloned.Bnk_NonReconciledCount = 3;

            // compare FRB bank with the expected
            CompareResultWithExpected(expectedCloned, bnkFrb, filterClone);
        }

        /// <summary>
        /// Adding the FRB bank to the 01ARTST1C filter also leaves the figures of the
        /// statement-type test unchanged, because that filter already keeps only FRB.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            var filterClone = new[]{nameof(ExpectedFRBBank.Opp_AutoReconciledCount),
                       nameof(ExpectedFRBBank.Opp_EntriesCount),
                       nameof(ExpectedFRBBank.Opp_EntriesOnStartCount),
                       nameof(ExpectedFRBBank.Opp_ImportedCount),
                       nameof(ExpectedFRBBank.Opp_ManualReconciledCount),
                       nameof(ExpectedFRBBank.Opp_NonReconciledCount),
                       nameof(ExpectedFRBBank.Opp_NotRecOnStartCount),
                       nameof(ExpectedFRBBank.Opp_ProposalsCount),
                       nameof(ExpectedFRBBank.Opp_RecOnStartCount)}.ToList();

            // Get filtering btc
            var statementType = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");

            // Get filtering bank
            var bank = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");

            // Set btc and bank filter
            var baseFilter = GetBaseFilter();
            baseFilter.BTCs.Add(statementType);
            baseFilter.Banks.Add(bank);

            // Load statistic 			
            var result = LoadResult(baseFilter);

            // Check statistic grid lines count
            Assert.AreEqual(1, result.Count);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            var expectedCloned = ExpectedFRBBank;
            expectedCloned.Bnk_ImportedCount = 5;
            expectedCloned.Bnk_AutoReconciledCount = 2;
            expectedCloned.Bnk_ManualReconciledCount = 0;
            expectedCloned.Bnk_ProposalsCount = 2;
            expectedCloned.Bnk_NonReconciledCount = 3;

            // compare FRB bank with the expected
            CompareResultWithExpected(expectedCloned, bnkFrb, filterClone);
        }

        /// <summary>
        /// The window runs from tomorrow to the day after, so today's activity is expected to count
        /// as state at the start of the window. On the bank side that gives 30 entries on start, 13
        /// + 5 = 18 reconciled and 12 not reconciled (18 + 12 = 30). On the opposite side it gives
        /// 30, 13 + 4 = 17 and 13.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            // Get base filter
            var baseFilter = GetBaseFilter();
            // DateTo is moved as well, because keeping today's DateTo would leave it before the
            // new DateFrom.
            baseFilter.DateFrom = DateTimeHelper.UtcNow.AddDays(1).ToFixedDate();
            baseFilter.DateTo = DateTimeHelper.UtcNow.AddDays(2).ToFixedDate();

            // Total result is 13 lines (date filter applicing)

            // Load statistic 			
            long totalCount;
            // The total stays at 13, so moving the window changes the counters, not which rows are
            // returned.
            var result = LoadResult(baseFilter, out totalCount);

            // Check statistic grid lines count
            Assert.AreEqual(13, totalCount);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Prepare expected result to be entries on start dates should be open entries (imported - reconciled)
            var res = new RcnResultStatsDto()
            {
                AccountName = ExpectedFRBBank.AccountName,
                Bnk_EntriesOnStartCount = ExpectedFRBBank.Bnk_ImportedCount,
                Bnk_RecOnStartCount = ExpectedFRBBank.Bnk_AutoReconciledCount + ExpectedFRBBank.Bnk_ManualReconciledCount,
                Bnk_NotRecOnStartCount = ExpectedFRBBank.Bnk_NonReconciledCount,
                Opp_EntriesOnStartCount = ExpectedFRBBank.Opp_ImportedCount,
                Opp_RecOnStartCount = ExpectedFRBBank.Opp_AutoReconciledCount + ExpectedFRBBank.Opp_ManualReconciledCount,
                Opp_NotRecOnStartCount = ExpectedFRBBank.Opp_NonReconciledCount
            };

            // compare FRB bank with the expected
            CompareResultWithExpected(res, bnkFrb);
        }

        /// <summary>
        /// The window runs from two days ago to yesterday and ends before today's modifications.
        /// The FRB row is therefore expected to have only its name set, with every counter,
        /// including the on-start ones, left at the DTO's defaults.
        /// </summary>
        [TestMethod, TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            // Get base filter
            var baseFilter = GetBaseFilter();
            // Both bounds are set so that the window stays ordered, from two days back up to
            // yesterday.
            baseFilter.DateFrom = DateTimeHelper.UtcNow.AddDays(-2).ToFixedDate();
            baseFilter.DateTo = DateTimeHelper.UtcNow.AddDays(-1).ToFixedDate();

            // Total result is 13 lines (date filter applicing)

            // Load statistic 			
            long totalCount;
            // The total again matches the 13 rows of today's window, so rows are still returned
            // when their counters are empty.
            var result = LoadResult(baseFilter, out totalCount);

            // Check statistic grid lines count
            Assert.AreEqual(13, totalCount);

            // Check result statictic contains FRB bank	
            var bnkFrb = result.First(s => s.AccountName.Equals(ExpectedFRBBank.AccountName, StringComparison.OrdinalIgnoreCase));

            // Prepare expected result to be empty (changed through 2 dates earlier than today)
            var res = new RcnResultStatsDto()
            {
                AccountName = ExpectedFRBBank.AccountName,
            };

            // compare FRB bank with the expected
            CompareResultWithExpected(res, bnkFrb);
        }
    }
}
