/*
 * Runs nightly MSTest cases against reconciliation result statistics, each loaded with a filter
 * that groups by account and filters by transaction date. GetBaseFilter overrides the base class
 * to build a fresh filter covering only today. Each test then narrows it by adding an account,
 * company, bank, branch, statement type, process or rule looked up by code through IocContainer
 * repositories, or it moves the date range. Results come from the inherited LoadResult overloads.
 * Each test checks the row count, either against a count queried from the same repositories or
 * against a fixed number, then passes chosen rows and expected DTOs to CompareResultWithExpected.
 */
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;
using System.Data.SqlClient;
using BRADEREX.Cash.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Localization;
using System.Linq.Expressions;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;

namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// Inherits the load and compare helpers from TrnDateRcnResultStatistic and supplies only the
    /// account-dimension base filter and the test cases.
    /// </summary>
    [TestClass]
    public class AccountDimensionTrnDateTest : TrnDateRcnResultStatistic
    {
        #region Expecteds
        /// <summary>
        /// Each get builds a new DTO, so a test that changes the returned object cannot affect the
        /// next read. Only AccountName is set; every other member keeps whatever the DTO's default
        /// constructor gives, and those defaults are the expected values.
        /// </summary>
        private static RcnResultStatsDto ExpectedCMP1Account
        {
            get
            {
                RcnResultStatsDto dto = new RcnResultStatsDto();

                dto.AccountName = "CMP1ACC1";

                return dto;
            }
        }
        /// <summary>
        /// Works the same way as ExpectedCMP1Account, but for the account named PAEUR01.
        /// </summary>
        private static RcnResultStatsDto ExpectedPAEUR01Account
        {
            get
            {
                RcnResultStatsDto dto = new RcnResultStatsDto();

                dto.AccountName = "PAEUR01";

                return dto;
            }
        }

        #endregion

        #region Tests

        /// <summary>
        /// MSTest calls this once before any test in the class runs. The new modifier hides a
        /// static initializer of the same name in the base class, and this method hands the context
        /// on to the shared base setup.
        /// </summary>
        [ClassInitialize]
        public static new void AccountDimensionTrnDateRcnResStatTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Returns a new filter on every call, so each test can add to its collections or change
        /// its dates without leaking into other tests.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            RcnResultStatsFilter flt = new RcnResultStatsFilter()
            {
                DimentionForStats = RcnStatsDimention.Account,
            };

            // DateTo and DateFrom come from the same current UTC time passed through ToFixedDate,
            // so the window is the single current day.
            flt.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow);
            flt.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow);
            // The TrnDate filter type is what makes the date window apply to transaction dates for
            // every test in this class.
            flt.DateFilterType = RcnStatsDateFilterType.TrnDate;

            return flt;
        }

        /// <summary>
        /// With no narrowing beyond today's dates, the statistics are expected to return one row
        /// per Account2Rec in the repository.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // The repository count is both the expected row count and the third argument to this
            // LoadResult overload.
            int accCount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();
            RcnResultStatsFilter flt = GetBaseFilter();

            long count;
            var res = LoadResult(flt, out count, accCount);

            Assert.AreEqual(accCount, count);
            // First throws if no row matches, so this also asserts that a CMP1ACC1 row is present.
            // The name match ignores case.
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, cmp1Acc);

            var PAEUR01Account = res.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, PAEUR01Account);
        }

        /// <summary>
        /// Filters on the single account whose master code is CMP1ACC1, so the result must hold
        /// exactly one row.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // The lookup uses First, so the test fails with an exception if the seeded data has no
            // account with this master code.
            var accInFlt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
            RcnResultStatsFilter flt = GetBaseFilter();
            // Add is called directly on the filter's Accounts collection, so this relies on the
            // filter constructor creating that collection.
            flt.Accounts.Add(accInFlt);

            var res = LoadResult(flt);

            Assert.AreEqual(1, res.Count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, cmp1Acc);
        }

        /// <summary>
        /// Filters on company CMP1 and expects one row per account owned by it.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            var cmpInFlt = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
            // Owned accounts are those whose Master.AccOwner id equals the chosen company's id,
            // which mirrors what the filter is expected to keep.
            int accCmpCount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count(a => a.Master.AccOwner.Id == cmpInFlt.Id);
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.Companies.Add(cmpInFlt);

            long count;
            var res = LoadResult(flt, out count);

            Assert.AreEqual(accCmpCount, count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, cmp1Acc);
        }

        /// <summary>
        /// Filters on bank FRB and expects one row per account reached through Master.Branch.Bank.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            var bnkInFlt = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            int accBnkCount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count(a => a.Master.Branch.Bank.Id == bnkInFlt.Id);
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.Banks.Add(bnkInFlt);

            long count;
            var res = LoadResult(flt, out count);

            Assert.AreEqual(accBnkCount, count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, cmp1Acc);
        }

        /// <summary>
        /// Filters on branch FRBBR1 and expects one row per account on that branch. Both expected
        /// accounts must appear in the result.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            var brnchInFlt = IocContainer.Get<IRepository<BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");
            // Accounts are matched on Master.Branch.Id, one level below the bank match used in the
            // bank test.
            int accBnkCount = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count(a => a.Master.Branch.Id == brnchInFlt.Id);
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.Branches.Add(brnchInFlt);

            long count;
            var res = LoadResult(flt, out count);

            Assert.AreEqual(accBnkCount, count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, cmp1Acc);

            var PAEUR01Account = res.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedPAEUR01Account, PAEUR01Account);
        }

        /// <summary>
        /// Filters on statement type code 01 and expects a fixed count of five rows, none of which
        /// may be CMP1ACC1.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            var btc01InFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01");
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.BTCs.Add(btc01InFlt);

            var res = LoadResult(flt);

            Assert.AreEqual(5, res.Count);
            // FirstOrDefault returns null when no row matches, so IsNull asserts that CMP1ACC1 is
            // absent instead of throwing.
            Assert.IsNull(res.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Filters on statement type 01ARTST1C and expects CMP1ACC1 as the only row.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            // Names of the Opp_ count properties, passed as the third argument to
            // CompareResultWithExpected. nameof keeps the list in step if those properties are
            // renamed.
            List<string> oppProps = new List<string>()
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

            var btc01ARTST1CInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.BTCs.Add(btc01ARTST1CInFlt);

            var res = LoadResult(flt);

            Assert.AreEqual(1, res.Count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var Expected = ExpectedCMP1Account;
            CompareResultWithExpected(Expected, cmp1Acc, oppProps);
        }

        /// <summary>
        /// Adds process P1 to the filter and still expects one row per account in the repository.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            var p1InFlt = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable.First(val => val.Code == "P1");
            int cnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.Processes.Add(p1InFlt);

            long count;
            var res = LoadResult(flt, out count);
            Assert.AreEqual(cnt, count);

            var stat = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var Expected = ExpectedCMP1Account;
            CompareResultWithExpected(Expected, stat);
        }

        /// <summary>
        /// Adds two rules, TP_AND_CHK and SIMPL_DOC, to the filter and still expects one row per
        /// account, with both expected accounts present.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            var simp1InFlt = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var simp2InFlt = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            int cnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.Rules.Add(simp1InFlt);
            flt.Rules.Add(simp2InFlt);

            long count;
            // As in BaseFilterTest, the total account count is passed as LoadResult's third
            // argument.
            var res = LoadResult(flt, out count, cnt);
            Assert.AreEqual(cnt, count);
            var stat1 = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var Expected1 = ExpectedCMP1Account;
            CompareResultWithExpected(Expected1, stat1);

            var stat2 = res.First(s => string.Equals(s.AccountName, ExpectedPAEUR01Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var Expected2 = ExpectedPAEUR01Account;
            CompareResultWithExpected(Expected2, stat2);
        }

        /// <summary>
        /// Combines the 01ARTST1C statement type with the same two rules. The result must still be
        /// the single CMP1ACC1 row, compared with the Opp_ property list.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            List<string> oppProps = new List<string>()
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

            var btc01ARTST1CInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var simp1InFlt = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var simp2InFlt = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.BTCs.Add(btc01ARTST1CInFlt);
            flt.Rules.Add(simp1InFlt);
            flt.Rules.Add(simp2InFlt);

            var res = LoadResult(flt);
            Assert.AreEqual(1, res.Count);



            var stat1 = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var Expected1 = ExpectedCMP1Account;
            CompareResultWithExpected(Expected1, stat1, oppProps);
        }

        /// <summary>
        /// Combines the 01ARTST1C statement type with bank FRB. The result must be the single
        /// CMP1ACC1 row, compared with the Opp_ property list.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            List<string> oppProps = new List<string>()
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

            var btc01ARTST1CInFlt = IocContainer.Get<IRepository<BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var bankFRBInFlt = IocContainer.Get<IRepository<Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            RcnResultStatsFilter flt = GetBaseFilter();
            flt.BTCs.Add(btc01ARTST1CInFlt);
            flt.Banks.Add(bankFRBInFlt);

            var res = LoadResult(flt);
            Assert.AreEqual(1, res.Count);



            var stat1 = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            var Expected1 = ExpectedCMP1Account;
            CompareResultWithExpected(Expected1, stat1, oppProps);
        }

        /// <summary>
        /// Moves the window to start tomorrow and end the day after. Every account must still
        /// produce a row, and CMP1ACC1 must still match its expected DTO.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            int accCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();
            RcnResultStatsFilter flt = GetBaseFilter();

            // DateFrom and DateTo are replaced after GetBaseFilter, so the base filter's
            // single-day window no longer applies.
            flt.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1));
            flt.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(2));

            long count;
            var res = LoadResult(flt, out count);

            Assert.AreEqual(accCnt, count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(ExpectedCMP1Account, cmp1Acc);
        }

        /// <summary>
        /// Moves the window to run from two days ago to yesterday. Every account must still produce
        /// a row.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            int accCnt = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.Count();
            RcnResultStatsFilter flt = GetBaseFilter();

            flt.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-2));
            flt.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1));

            long count;
            var res = LoadResult(flt, out count);

            Assert.AreEqual(accCnt, count);
            var cmp1Acc = res.First(s => string.Equals(s.AccountName, ExpectedCMP1Account.AccountName, StringComparison.OrdinalIgnoreCase));

            // Builds a fresh expected DTO that carries only the account name. This holds the same
            // values that ExpectedCMP1Account returns, since that property also sets nothing else.
            var Expected = new RcnResultStatsDto();
            Expected.AccountName = ExpectedCMP1Account.AccountName;

            CompareResultWithExpected(Expected, cmp1Acc);
        }
        #endregion
    }
}
