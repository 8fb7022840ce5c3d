/*
 * Runs nightly tests of the reconciliation result statistics grouped by rule, with dates filtered
 * by modification date, against whatever the base class initializer sets up once per class. Each
 * test takes a fresh filter from GetBaseFilter and may narrow it by account, company, bank,
 * branch, bank statement type, process, rule or a shifted date window. It then loads the rows
 * through the inherited LoadResult and checks how many come back. Rows are picked by AccountName,
 * which in this dimension carries the rule code, and compared with expected DTOs that are built
 * anew on every property read. DimmentionIgnoreProps adds twelve counter names to the list the
 * base class supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Data;

using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Localization;

namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// Inherits setup, loading and comparison from ModificationDateRcnResultStatistic. This class
    /// supplies only the rule-dimension filter, the extra counter names and the expected figures
    /// for the four rules SIMPL_CHK, SIMPL_CORELATED_GRP, SIMPL_DOC and TP_AND_CHK.
    /// </summary>
    [TestClass]
    public class RuleDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        /// <summary>
        /// MSTest runs this once before any test in the class. It only forwards the context to the
        /// base initializer, so every account, company, bank, branch, statement type, process and
        /// rule that the tests look up must exist once that call returns.
        /// </summary>
        [ClassInitialize]
        public static void RuleDimensionModificationDateTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Builds a new filter on every call, so the accounts, rules or BTCs one test adds never
        /// carry over into another test. Both bounds are today's fixed UTC date, so the base window
        /// is a single day; the sliding-date tests overwrite both bounds after calling this.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            return new RcnResultStatsFilter()
            {
                DimentionForStats = RcnStatsDimention.Rule,
                DateTo = DateTimeHelper.UtcNow.ToFixedDate(),
                DateFrom = DateTimeHelper.UtcNow.ToFixedDate(),
                DateFilterType = RcnStatsDateFilterType.ModifiedDate
            };
        }

        /// <summary>
        /// Returns the Bnk_ and Opp_ names for six counters each: entries on start, imported,
        /// manual reconciled, non reconciled, not reconciled on start and reconciled on start.
        /// Union with the base list yields distinct names, so a name already in the base list
        /// appears only once. AutoReconciled and Proposals are not listed, and those are the only
        /// counters the expected DTOs below set.
        /// </summary>
        protected override IEnumerable<string> DimmentionIgnoreProps()
        {
            const string opp_ImportedCountPropName = "Opp_ImportedCount";
            const string opp_NotRecOnStartPropName = "Opp_NotRecOnStartCount";
            const string opp_RecOnStartCountPropName = "Opp_RecOnStartCount";
            const string opp_ManualReconciledCountPropName = "Opp_ManualReconciledCount";
            const string opp_NonReconciledPropName = "Opp_NonReconciledCount";
            const string opp_EntriesOnStartPropName = "Opp_EntriesOnStartCount";

            const string bnk_ImportedCountPropName = "Bnk_ImportedCount";
            const string bnk_NotRecOnStartPropName = "Bnk_NotRecOnStartCount";
            const string bnk_RecOnStartCountPropName = "Bnk_RecOnStartCount";
            const string bnk_ManualReconciledCount = "Bnk_ManualReconciledCount";
            const string bnk_NonReconciledPropName = "Bnk_NonReconciledCount";
            const string bnk_EntriesOnStartPropName = "Bnk_EntriesOnStartCount";

            return new List<string>()
            {
                bnk_EntriesOnStartPropName, bnk_ImportedCountPropName, bnk_ManualReconciledCount,bnk_NonReconciledPropName, bnk_NotRecOnStartPropName, bnk_RecOnStartCountPropName,
                opp_EntriesOnStartPropName ,opp_ImportedCountPropName,opp_ManualReconciledCountPropName, opp_NonReconciledPropName, opp_NotRecOnStartPropName, opp_RecOnStartCountPropName
            }.Union(base.DimmentionIgnoreProps());
        }

        #region Expected Results

        /// <summary>
        /// Expected SIMPL_CHK row under the base filter: 1 auto-reconciled and 2 proposals on both
        /// the Bnk and the Opp side. The getter builds a new DTO on each read, so a test may change
        /// what it gets back without affecting later reads; counters not set keep the value the DTO
        /// constructor gives them.
        /// </summary>
        static RcnResultStatsDto ExpectedSIMPL_CHKRule
        {
            get
            {
                var res = new RcnResultStatsDto();

                res.AccountName = "SIMPL_CHK";
                res.Bnk_AutoReconciledCount = 1;
                res.Bnk_ProposalsCount = 2;
                res.Opp_AutoReconciledCount = 1;
                res.Opp_ProposalsCount = 2;

                return res;
            }
        }

        /// <summary>
        /// Expected SIMPL_CORELATED_GRP row: the sides differ, with Bnk auto-reconciled at 1
        /// against Opp auto-reconciled at 3, and no proposals on either side.
        /// </summary>
        static RcnResultStatsDto ExpectedSIMPL_CORELATED_GRPRule
        {
            get
            {
                var res = new RcnResultStatsDto();

                res.AccountName = "SIMPL_CORELATED_GRP";
                res.Bnk_AutoReconciledCount = 1;
                res.Bnk_ProposalsCount = 0;
                res.Opp_AutoReconciledCount = 3;
                res.Opp_ProposalsCount = 0;

                return res;
            }
        }

        /// <summary>
        /// Expected SIMPL_DOC row: 3 auto-reconciled on each side and no proposals. Several
        /// filtered tests expect this rule to drop to all zeros instead.
        /// </summary>
        static RcnResultStatsDto ExpectedSIMPL_DOCRule
        {
            get
            {
                var res = new RcnResultStatsDto();

                res.AccountName = "SIMPL_DOC";
                res.Bnk_AutoReconciledCount = 3;
                res.Bnk_ProposalsCount = 0;
                res.Opp_AutoReconciledCount = 3;
                res.Opp_ProposalsCount = 0;

                return res;
            }
        }



        /// <summary>
        /// Expected TP_AND_CHK row: Bnk 2 auto-reconciled and 2 proposals, Opp 3 auto-reconciled
        /// and 2 proposals. This rule keeps these full figures under every account, company, bank,
        /// branch and process filter in this class.
        /// </summary>
        static RcnResultStatsDto ExpectedTP_AND_CHKRule
        {
            get
            {
                var res = new RcnResultStatsDto();

                res.AccountName = "TP_AND_CHK";
                res.Bnk_AutoReconciledCount = 2;
                res.Bnk_ProposalsCount = 2;
                res.Opp_AutoReconciledCount = 3;
                res.Opp_ProposalsCount = 2;

                return res;
            }
        }
        #endregion


        #region Calculation Tests
        [TestMethod]
        [TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            // Counts all rules in the repository. The count is passed as the last LoadResult
            // argument and then compared with the returned record count, so the unfiltered base
            // filter must yield exactly one row per rule.
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // First throws InvalidOperationException when no row's AccountName equals the rule
            // code, ignoring case, so a missing rule fails the test at this point. The lambda
            // reads ExpectedSIMPL_CHKRule for each row it checks, building a new DTO every time.
            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_CHKRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_CORELATED_GRPRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CORELATED_GRPRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_CORELATED_GRPRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CORELATED_GRPRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_DOCRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }

        #region Dimention Account
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // First throws if no Account2Rec has a master with code CMP1ACC1, which fails the test
            // before any statistics are loaded.
            var account1 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            // Adds only this account to narrow the statistics. The row count is still compared
            // with the total rule count, so rules with no matching data for the account are still
            // expected to return a row.
            filter.Accounts.Add(account1);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // FirstOrDefault returns null instead of throwing when no SIMPL_DOC row exists; what
            // happens with a null actual row is decided inside CompareResultWithExpected.
            var actualSIMPL_DOCRule = results.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            // Expected DTO holding only the rule code, so every counter keeps its default: for
            // account CMP1ACC1 the SIMPL_DOC rule is expected to show no counts at all.
            var expectedRes = new RcnResultStatsDto();
            {
                // The surrounding braces form an ordinary statement block, not an object
                // initializer, because the constructor call on the previous line already ends with
                // a semicolon.
                expectedRes.AccountName = ExpectedSIMPL_DOCRule.AccountName;
            }
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            // TP_AND_CHK is expected with its full base figures even though only one account is
            // selected.
            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountPAEUR01FilterTest()
        {
            // PAEUR01 is looked up through the account's master code, the same way as CMP1ACC1.
            var account2 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.Accounts.Add(account2);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // For PAEUR01 alone, SIMPL_CHK and SIMPL_DOC are expected with their full base
            // figures, while the other two rules are not checked.
            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_CHKRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_DOCRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1AndPAEUR01FilterTest()
        {
            // Both accounts are looked up separately and added to one filter below, in the order
            // PAEUR01 and then CMP1ACC1.
            var account2 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
            var account1 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.Accounts.Add(account2);
            filter.Accounts.Add(account1);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // With both accounts selected, all four rules are expected with the same figures as
            // the unfiltered BaseFilterTest; SIMPL_DOC, which is zero for CMP1ACC1 alone, comes
            // back at full figures here.
            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_CHKRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_CORELATED_GRPRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CORELATED_GRPRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_CORELATED_GRPRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CORELATED_GRPRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_DOCRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);


            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion

        #region Dimention Company
        [TestMethod]
        [TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // This repository is keyed by int, while the account and rule repositories are keyed
            // by long; the company is matched through its master code CMP1.
            var company2 = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.Companies.Add(company2);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // Company CMP1 gets the same expectations as account CMP1ACC1: SIMPL_DOC at all zeros
            // and TP_AND_CHK at full figures.
            var actualSIMPL_DOCRule = results.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = new RcnResultStatsDto();
            {
                expectedRes.AccountName = ExpectedSIMPL_DOCRule.AccountName;
            }
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion

        #region Dimention Bank
        [TestMethod]
        [TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            // The bank is matched on its own Code rather than through a Master, as accounts and
            // companies are.
            var bank = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.Banks.Add(bank);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // Filtering by bank FRB is expected to leave all four rules at their full base
            // figures.
            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_CHKRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_CORELATED_GRPRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CORELATED_GRPRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_CORELATED_GRPRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CORELATED_GRPRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_DOCRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);


            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion

        #region Dimention Branch
        [TestMethod]
        [TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            // The branch is matched on its own Code, FRBBR1, in the same way as the bank above.
            var branch = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.Branches.Add(branch);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // Filtering by branch FRBBR1 is expected to leave all four rules at their full base
            // figures, the same as the FRB bank filter.
            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_CHKRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_CORELATED_GRPRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CORELATED_GRPRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_CORELATED_GRPRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CORELATED_GRPRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedSIMPL_DOCRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);


            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion

        #region TBC Filter Tests

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // This repository is keyed by short. The test checks only that one row per rule still
            // comes back under statement type 01; it compares no counter values.
            var btc = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(bnk => bnk.Code == "01");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.BTCs.Add(btc);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            var blackListedProps = new List<string>();
            blackListedProps.Add("Opp_AutoReconciledCount");
            blackListedProps.Add("Opp_EntriesCount");
            blackListedProps.Add("Opp_EntriesOnStartCount");
            blackListedProps.Add("Opp_ImportedCount");
            blackListedProps.Add("Opp_ManualReconciledCount");
            blackListedProps.Add("Opp_NonReconciledCount");
            blackListedProps.Add("Opp_NotRecOnStartCount");
            blackListedProps.Add("Opp_ProposalsCount");
            blackListedProps.Add("Opp_RecOnStartCount");

            // First throws if no statement type has the code 01ARTST1C.
            var btc = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(btc1 => btc1.Code == "01ARTST1C");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.BTCs.Add(btc);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // Under statement type 01ARTST1C, SIMPL_DOC is expected to show no counts, as in the
            // single-account test.
            var actualSIMPL_DOCRule = results.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = new RcnResultStatsDto();
            {
                expectedRes.AccountName = ExpectedSIMPL_DOCRule.AccountName;
            }
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            // The getter returned a fresh DTO, so zeroing the Opp counters changes only this local
            // object: TP_AND_CHK keeps Bnk 2 auto-reconciled and 2 proposals while both Opp
            // counters are expected at zero.
            expectedRes.Opp_ProposalsCount = 0;
            expectedRes.Opp_AutoReconciledCount = 0;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion

        #region Dimention Process

        [TestMethod]
        [TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            var filter = GetBaseFilter();
            // The filter is built before the lookups here; the order does not matter because the
            // process is added to it only afterwards.
            var process1 = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable.First(val => val.Code == "P1");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();
            filter.Processes.Add(process1);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            // Process P1 gets the same expectations as account CMP1ACC1 and company CMP1:
            // SIMPL_DOC at zero and TP_AND_CHK at full figures.
            var actualSIMPL_DOCRule = results.FirstOrDefault(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = new RcnResultStatsDto();
            {
                expectedRes.AccountName = ExpectedSIMPL_DOCRule.AccountName;
            }
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion

        #region Dimenion Rule
        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            // Looks up the rule with code TP_AND_CHK; the Rules collection of the filter takes the
            // rule entities themselves, not their codes.
            var ruleTP_AND_SIMPL = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var ruleSIMPL_DOC = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");



            var filter = GetBaseFilter();
            filter.Rules.Add(ruleTP_AND_SIMPL);
            filter.Rules.Add(ruleSIMPL_DOC);

            // This overload returns the rows without an out record count, and 10 is passed where
            // other tests pass the rule count. The result must hold exactly the two selected
            // rules, so a rule filter removes the other rules' rows, while account, bank and
            // similar filters keep one row per rule.
            var res = LoadResult(filter, 10);
            Assert.AreEqual(2, res.Count);

            // Both selected rules are expected at their full base figures, so the rule filter
            // changes only which rows appear, not their counts.
            var actualSIMPL_DOCRule = res.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_DOCRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = res.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplChkFilterTest()
        {
            var ruleTP_AND_SIMPL = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var ruleSIMPL_CHK = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_CHK");



            var filter = GetBaseFilter();
            filter.Rules.Add(ruleTP_AND_SIMPL);
            filter.Rules.Add(ruleSIMPL_CHK);

            // Same check as the previous test with SIMPL_CHK in place of SIMPL_DOC: exactly two
            // rows, both at full base figures.
            var res = LoadResult(filter, 10);
            Assert.AreEqual(2, res.Count);

            var actualSIMPL_CHKRule = res.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedSIMPL_CHKRule;
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualTP_AND_CHKRule = res.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            expectedRes = ExpectedTP_AND_CHKRule;
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }

        #endregion

        #region Personal Filters

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            // Names the nine Opp_ counters; the list is passed as the extra argument of
            // CompareResultWithExpected at the end of this test.
            var blackListedProps = new List<string>();
            blackListedProps.Add("Opp_AutoReconciledCount");
            blackListedProps.Add("Opp_EntriesCount");
            blackListedProps.Add("Opp_EntriesOnStartCount");
            blackListedProps.Add("Opp_ImportedCount");
            blackListedProps.Add("Opp_ManualReconciledCount");
            blackListedProps.Add("Opp_NonReconciledCount");
            blackListedProps.Add("Opp_NotRecOnStartCount");
            blackListedProps.Add("Opp_ProposalsCount");
            blackListedProps.Add("Opp_RecOnStartCount");

            var bankStatementType = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var ruleTP_AND_SIMPL = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "TP_AND_CHK");
            var ruleSIMPL_DOC = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.First(val => val.Code == "SIMPL_DOC");

            var filter = GetBaseFilter();
            filter.BTCs.Add(bankStatementType);
            filter.Rules.Add(ruleTP_AND_SIMPL);
            filter.Rules.Add(ruleSIMPL_DOC);

            long recCount;
            // Combines the rule filter with a statement type filter; the expected count of 2 shows
            // the two chosen rules still limit the rows when a BTC is also set.
            var results = LoadResult(filter, out recCount, 10);
            Assert.AreEqual(2, recCount);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedTP_AND_CHKRule;
            // Only TP_AND_CHK is compared, against its full base figures together with the list of
            // Opp_ names built at the start.
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule, blackListedProps);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            var blackListedProps = new List<string>();
            blackListedProps.Add("Opp_AutoReconciledCount");
            blackListedProps.Add("Opp_EntriesCount");
            blackListedProps.Add("Opp_EntriesOnStartCount");
            blackListedProps.Add("Opp_ImportedCount");
            blackListedProps.Add("Opp_ManualReconciledCount");
            blackListedProps.Add("Opp_NonReconciledCount");
            blackListedProps.Add("Opp_NotRecOnStartCount");
            blackListedProps.Add("Opp_ProposalsCount");
            blackListedProps.Add("Opp_RecOnStartCount");

            // Looks up statement type 01ARTST1C and bank FRB; no rule filter is set, so every rule
            // is expected to return a row.
            var bankStatementType = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var bank = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();

            var filter = GetBaseFilter();
            filter.BTCs.Add(bankStatementType);
            filter.Banks.Add(bank);

            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);

            Assert.AreEqual(ruleCount, recCount);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            var expectedRes = ExpectedTP_AND_CHKRule;
            // TP_AND_CHK is compared with its full base figures and the Opp_ name list, as in the
            // previous test.
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule, blackListedProps);
        }

        #endregion

        #region SlidingDate
        [TestMethod]
        [TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();
            var filter = GetBaseFilter();
            // Moves the window to start tomorrow and end the day after, so today lies outside it.
            // Every rule must still return a row, and each row must match an all-default DTO.
            filter.DateFrom = DateTimeHelper.UtcNow.AddDays(1).ToFixedDate();
            filter.DateTo = DateTimeHelper.UtcNow.AddDays(2).ToFixedDate();
            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);
            Assert.AreEqual(ruleCount, recCount);
            // One expected DTO with no AccountName and no counters serves all four comparisons; no
            // line below changes it, so reusing the same instance does not affect the results.
            var expectedRes = new RcnResultStatsDto();

            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_CORELATED_GRPRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CORELATED_GRPRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualSIMPL_CORELATED_GRPRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            var ruleCount = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Count();
            var filter = GetBaseFilter();
            // Mirrors the previous test with a window from two days ago to yesterday, which also
            // leaves today outside; all four rules are again expected to match the all-default
            // DTO.
            filter.DateFrom = DateTimeHelper.UtcNow.AddDays(-2).ToFixedDate();
            filter.DateTo = DateTimeHelper.UtcNow.AddDays(-1).ToFixedDate();
            long recCount;
            var results = LoadResult(filter, out recCount, ruleCount);
            Assert.AreEqual(ruleCount, recCount);
            var expectedRes = new RcnResultStatsDto();

            var actualSIMPL_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualSIMPL_CHKRule);

            var actualSIMPL_CORELATED_GRPRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_CORELATED_GRPRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualSIMPL_CORELATED_GRPRule);

            var actualSIMPL_DOCRule = results.First(s => string.Equals(s.AccountName, ExpectedSIMPL_DOCRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualSIMPL_DOCRule);

            var actualTP_AND_CHKRule = results.First(s => string.Equals(s.AccountName, ExpectedTP_AND_CHKRule.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(expectedRes, actualTP_AND_CHKRule);
        }
        #endregion
        #endregion
    }
}
