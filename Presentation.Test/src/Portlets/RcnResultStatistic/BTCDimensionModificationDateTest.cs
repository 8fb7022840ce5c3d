/*
 * Nightly integration tests for the result statistics grouped by bank transaction code (BTC),
 * selecting entries by modification date. Each test starts from GetBaseFilter, narrows it by
 * accounts, companies, banks, branches, BTCs, processes, rules or a shifted date range, then calls
 * the inherited LoadResult. It checks the row count and compares chosen rows against the expected
 * DTOs using the inherited CompareResultWithExpected. The expected-value properties build a fresh
 * DTO on every read, so a test can change its local copy without affecting any other test. Rows
 * are found by AccountName, which under the BTC dimension holds the BTC code, as Btc01FilterTest
 * shows by filtering on those same codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;

namespace Presentation.Test.Portlets.RcnResultStatistic
{
    /// <summary>
    /// Runs the shared modification-date statistic checks from the base class with the BTC
    /// dimension, and adds its own fixed expectations per BTC code.
    /// </summary>
    [TestClass]
    public class BTCDimensionModificationDateTest : ModificationDateRcnResultStatistic
    {
        /// <summary>
        /// MSTest calls this once before any test in the class runs, and it hands the test context
        /// to the base class's shared initialisation.
        /// </summary>
        [ClassInitialize]
        public static void BTCDimensionModificationDateTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }

        /// <summary>
        /// Builds a new filter on every call, so tests can add to its collections freely. Both
        /// bounds are the current UTC date turned into fixed dates, which limits the baseline to
        /// today's modifications, and the dimension is set to BTC.
        /// </summary>
        protected override RcnResultStatsFilter GetBaseFilter()
        {
            RcnResultStatsFilter _baseFilter = new RcnResultStatsFilter
            {
                DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow),
                DateFilterType = RcnStatsDateFilterType.ModificationDate,
                DimentionForStats = RcnStatsDimention.BTC
            };
            return _baseFilter;
        }

        protected override IEnumerable<string> DimmentionIgnoreProps()
        {
            // The opposite-side (Opp_) counters are named here so they are added to the base
            // class's ignore list; the expectations in this class set only Bnk_ counters and
            // on-start counters.
            var ignoreProps = new List<String>{"Opp_AutoReconciledCount", "Opp_EntriesCount", "Opp_EntriesOnStartCount", "Opp_ImportedCount", "Opp_ManualReconciledCount", "Opp_NonReconciledCount", "Opp_NotRecOnStartCount", "Opp_ProposalsCount", "Opp_RecOnStartCount"};
            // Union merges this list with the base list and drops any name that appears in both.
            return ignoreProps.Union(base.DimmentionIgnoreProps());
        }
        
        /// <summary>
        /// Each read creates a new instance, so the mutating tests below never change the baseline
        /// that other tests see.
        /// </summary>
        private static RcnResultStatsDto Expected01BTC
        {
            get
            {
                // BTC 01 has 14 entries imported today and none reconciled or proposed, so all 14
                // count as non-reconciled.
                RcnResultStatsDto expected = new RcnResultStatsDto
                {
                    AccountName = "01",
                    Bnk_ImportedCount = 14,
                    Bnk_AutoReconciledCount = 0,
                    Bnk_ManualReconciledCount = 0,
                    Bnk_ProposalsCount = 0,
                    Bnk_NonReconciledCount = 14
                };
                return expected;
            }
        }

        private static RcnResultStatsDto Expected01ARTS1CBTC
        {
            get
            {
                // In every unfiltered expectation, Imported equals Auto plus Manual plus
                // NonReconciled, and Proposals stands outside that sum; here 2 + 0 + 3 = 5.
                RcnResultStatsDto expected = new RcnResultStatsDto
                {
                    AccountName = "01ARTST1C",
                    Bnk_ImportedCount = 5,
                    Bnk_AutoReconciledCount = 2,
                    Bnk_ManualReconciledCount = 0,
                    Bnk_ProposalsCount = 2,
                    Bnk_NonReconciledCount = 3
                };
                return expected;
            }
        }

        private static RcnResultStatsDto Expected02ARTS2CBTC
        {
            get
            {
                // 2 auto + 1 manual + 1 non-reconciled = 4 imported.
                RcnResultStatsDto expected = new RcnResultStatsDto
                {
                    AccountName = "02ARTST2C",
                    Bnk_ImportedCount = 4,
                    Bnk_AutoReconciledCount = 2,
                    Bnk_ManualReconciledCount = 1,
                    Bnk_ProposalsCount = 0,
                    Bnk_NonReconciledCount = 1
                };
                return expected;
            }
        }

        private static RcnResultStatsDto Expected03ARTS3CBTC
        {
            get
            {
                // 5 auto + 3 manual + 5 non-reconciled = 13 imported. The per-account tests below
                // split these figures between CMP1ACC1 and PAEUR01.
                RcnResultStatsDto expected = new RcnResultStatsDto
                {
                    AccountName = "03ARTST3C",
                    Bnk_ImportedCount = 13,
                    Bnk_AutoReconciledCount = 5,
                    Bnk_ManualReconciledCount = 3,
                    Bnk_ProposalsCount = 2,
                    Bnk_NonReconciledCount = 5
                };
                return expected;
            }
        }

        
        
        /// <summary>
        /// With no extra criteria, ten BTC rows come back; four of them are checked against their
        /// full-day figures.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            var filter = GetBaseFilter();
            var result = LoadResult(filter);
            Assert.AreEqual(10, result.Count);
            
            // The row is matched by name with a case-insensitive comparison. First throws if no
            // row matches, so a missing BTC row fails the test even before any counts are
            // compared.
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01BTC, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected02ARTS2CBTC, s02ARTS2);

            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected03ARTS3CBTC, s03ARTS3);
            
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // The account is looked up by its master code from the repository resolved from the
            // container. First throws if the seed data lacks it.
            var resAccount = IocContainer.Get<IRepository<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long>>().Queryable
                .First(acc => acc.Master.Code == "CMP1ACC1");
            
            var filter = GetBaseFilter();
            filter.Accounts.Add(resAccount);

            var result = LoadResult(filter);
            // Limiting to one account cuts the result to six BTC rows. 01ARTST1C keeps its full
            // figures, so all of its entries belong to this account.
            Assert.AreEqual(6, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // This is a fresh instance, so overwriting every counter except AccountName leaves
            // other tests untouched. CMP1ACC1 holds 4 of the 13 entries for 03ARTST3C: 1 + 2 + 1 =
            // 4.
            var expected03ARTS3 = Expected03ARTS3CBTC; 
            expected03ARTS3.Bnk_ImportedCount = 4;
            expected03ARTS3.Bnk_AutoReconciledCount = 1;
            expected03ARTS3.Bnk_ManualReconciledCount = 2;
            expected03ARTS3.Bnk_ProposalsCount = 0;
            expected03ARTS3.Bnk_NonReconciledCount = 1;
            CompareResultWithExpected(expected03ARTS3, s03ARTS3);
        }
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountPAEUR01FilterTest()
        {
            var resAccount = IocContainer.Get<IRepository<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long>>().Queryable
                .First(acc => acc.Master.Code == "PAEUR01");
            
            var filter = GetBaseFilter();
            filter.Accounts.Add(resAccount);

            var result = LoadResult(filter);
            // PAEUR01 alone yields three BTC rows. It holds the other 9 entries of 03ARTST3C: 4 +
            // 1 + 4 = 9.
            Assert.AreEqual(3, result.Count);
            
            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            var expected03ARTS3 = Expected03ARTS3CBTC; 
            expected03ARTS3.Bnk_ImportedCount = 9;
            expected03ARTS3.Bnk_AutoReconciledCount = 4;
            expected03ARTS3.Bnk_ManualReconciledCount = 1;
            expected03ARTS3.Bnk_ProposalsCount = 2;
            expected03ARTS3.Bnk_NonReconciledCount = 4;
            CompareResultWithExpected(expected03ARTS3, s03ARTS3);
        }        
        
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void AccountCMP1ACC1AndPAEUR01FilterTest()
        {
            var resAccount1 = IocContainer.Get<IRepository<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long>>().Queryable
                .First(acc => acc.Master.Code == "PAEUR01");
            var resAccount2 = IocContainer.Get<IRepository<BRADEREX.Reconciliation.BL.Setup.Account2Rec, long>>().Queryable
                .First(acc => acc.Master.Code == "CMP1ACC1");
            
            var filter = GetBaseFilter();
            filter.Accounts.Add(resAccount1);
            filter.Accounts.Add(resAccount2);

            var result = LoadResult(filter);
            // With both accounts the result has eight rows, the union of the two single-account
            // results, which share 03ARTST3C.
            Assert.AreEqual(8, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // The two account shares add up to the full baseline: imported 4 + 9 = 13, auto 1 + 4
            // = 5, manual 2 + 1 = 3, proposals 0 + 2 = 2, non-reconciled 1 + 4 = 5.
            CompareResultWithExpected(Expected03ARTS3CBTC, s03ARTS3);
        }               
        
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // The company is looked up by its master code; company repositories are keyed by int,
            // whereas account repositories are keyed by long.
            var resCompany = IocContainer.Get<IRepository<BRADEREX.Reconciliation.BL.Setup.Company2Rec, int>>().Queryable
                .First(cmp => cmp.Master.Code == "CMP1");
            
            var filter = GetBaseFilter();
            filter.Companies.Add(resCompany);

            var result = LoadResult(filter);
            // Company CMP1 produces the same six rows and the same 03ARTST3C split as account
            // CMP1ACC1 alone.
            Assert.AreEqual(6, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            var expected03ARTS3 = Expected03ARTS3CBTC; 
            expected03ARTS3.Bnk_ImportedCount = 4;
            expected03ARTS3.Bnk_AutoReconciledCount = 1;
            expected03ARTS3.Bnk_ManualReconciledCount = 2;
            expected03ARTS3.Bnk_ProposalsCount = 0;
            expected03ARTS3.Bnk_NonReconciledCount = 1;
            CompareResultWithExpected(expected03ARTS3, s03ARTS3);
        }          
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            // Banks are matched on their own Code, not through a Master reference.
            var resBank = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Bank, int>>().Queryable
                .First(bnk => bnk.Code == "FRB");
            
            var filter = GetBaseFilter();
            filter.Banks.Add(resBank);

            var result = LoadResult(filter);
            // Bank FRB gives eight rows, and both checked BTCs keep their full figures, so all of
            // their entries fall under this bank.
            Assert.AreEqual(8, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected03ARTS3CBTC, s03ARTS3);
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            // Branch FRBBR1 gives the same eight rows and figures as bank FRB.
            var resBranch = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BankBranch, int>>().Queryable
                .First(brnch => brnch.Code == "FRBBR1");
            
            var filter = GetBaseFilter();
            filter.Branches.Add(resBranch);

            var result = LoadResult(filter);
            Assert.AreEqual(8, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected03ARTS3CBTC, s03ARTS3);
        }        
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // Three BTCs are selected by code. The result must contain exactly those three, which
            // shows that each row's AccountName carries the BTC code.
            var resBtc01 = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable
                .First(btc => btc.Code == "01");
            var resBtc01ARTST1C = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable
                .First(btc => btc.Code == "01ARTST1C");
            var resBtc02ARTST2C = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable
                .First(btc => btc.Code == "02ARTST2C");
            
            var filter = GetBaseFilter();
            filter.BTCs.Add(resBtc01);
            filter.BTCs.Add(resBtc01ARTST1C);
            filter.BTCs.Add(resBtc02ARTST2C);

            var result = LoadResult(filter);
            // A BTC filter only removes rows, so each remaining row keeps its baseline counts.
            Assert.AreEqual(3, result.Count);
            
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01BTC, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected02ARTS2CBTC, s02ARTS2);
        }
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void ProcessP1FilterTest()
        {
            // Process P1 is looked up by code in the RcnProcess repository.
            var resProcess = IocContainer.Get<IRepository<RcnProcess, long>>().Queryable
                .First(val => val.Code == "P1");
            
            var filter = GetBaseFilter();
            filter.Processes.Add(resProcess);

            var result = LoadResult(filter);
            // Restricting by process keeps all ten rows. Only the reconciliation counters drop,
            // while Imported and NonReconciled stay at their baseline values because the test
            // never reassigns them.
            Assert.AreEqual(10, result.Count);
            
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01BTC, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01ARTS1CBTC, s01ARTS1);

            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // Under P1, 02ARTST2C loses its one manual reconciliation, and its auto count of 2
            // stays.
            var exp02ARTS2 = Expected02ARTS2CBTC;
            exp02ARTS2.Bnk_ManualReconciledCount = 0;
            CompareResultWithExpected(exp02ARTS2, s02ARTS2);
            
            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // Under P1, 03ARTST3C keeps 1 of its 5 auto reconciliations and none of its manual or
            // proposed ones.
            var exp03ARTS3 = Expected03ARTS3CBTC;
            exp03ARTS3.Bnk_ManualReconciledCount = 0;
            exp03ARTS3.Bnk_AutoReconciledCount = 1;
            exp03ARTS3.Bnk_ProposalsCount = 0;
            CompareResultWithExpected(exp03ARTS3, s03ARTS3);
        }
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplFilterTest()
        {
            // Two rules are selected. The statistics then count only reconciliations and proposals
            // made by these rules, while entry totals stay unchanged.
            var resRuleTP_AND = IocContainer.Get<IRepository<RcnRule, long>>().Queryable
                .First(val => val.Code == "TP_AND_CHK");
            var resRule_SIMPL_DOC = IocContainer.Get<IRepository<RcnRule, long>>().Queryable
                .First(val => val.Code == "SIMPL_DOC");
            
            var filter = GetBaseFilter();
            filter.Rules.Add(resRuleTP_AND);
            filter.Rules.Add(resRule_SIMPL_DOC);

            var result = LoadResult(filter);
            // A rule filter keeps all ten rows, just like the process filter.
            Assert.AreEqual(10, result.Count);
            
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01BTC, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // This assignment restates the baseline value of 2, so all auto reconciliations of
            // 01ARTST1C come from these two rules.
            var exp01ARTS1 = Expected01ARTS1CBTC;
            exp01ARTS1.Bnk_AutoReconciledCount = 2;
            CompareResultWithExpected(exp01ARTS1, s01ARTS1);

            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // None of the reconciliations or proposals of 02ARTST2C come from TP_AND_CHK or
            // SIMPL_DOC.
            var exp02ARTS2 = Expected02ARTS2CBTC;
            exp02ARTS2.Bnk_ManualReconciledCount = 0;
            exp02ARTS2.Bnk_AutoReconciledCount = 0;
            exp02ARTS2.Bnk_ProposalsCount = 0;
            CompareResultWithExpected(exp02ARTS2, s02ARTS2);
            
            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // With these rules, 03ARTST3C has 3 of its 5 auto reconciliations and neither of its
            // two proposals.
            var exp03ARTS3 = Expected03ARTS3CBTC;
            exp03ARTS3.Bnk_ManualReconciledCount = 0;
            exp03ARTS3.Bnk_AutoReconciledCount = 3;
            exp03ARTS3.Bnk_ProposalsCount = 0;
            CompareResultWithExpected(exp03ARTS3, s03ARTS3);
        }   
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void RuleTP_SimplChkFilterTest()
        {
            var resRuleTP_AND = IocContainer.Get<IRepository<RcnRule, long>>().Queryable
                .First(val => val.Code == "TP_AND_CHK");
            // Swapping SIMPL_DOC for SIMPL_CHK moves the 03ARTST3C figures, while the other BTCs
            // match the previous test.
            var resRule_SIMPL_CHK = IocContainer.Get<IRepository<RcnRule, long>>().Queryable
                .First(val => val.Code == "SIMPL_CHK");
            
            var filter = GetBaseFilter();
            filter.Rules.Add(resRuleTP_AND);
            filter.Rules.Add(resRule_SIMPL_CHK);

            var result = LoadResult(filter);
            Assert.AreEqual(10, result.Count);
            
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(Expected01BTC, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            var exp01ARTS1 = Expected01ARTS1CBTC;
            exp01ARTS1.Bnk_AutoReconciledCount = 2;
            CompareResultWithExpected(exp01ARTS1, s01ARTS1);

            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            var exp02ARTS2 = Expected02ARTS2CBTC;
            exp02ARTS2.Bnk_ManualReconciledCount = 0;
            exp02ARTS2.Bnk_AutoReconciledCount = 0;
            exp02ARTS2.Bnk_ProposalsCount = 0;
            CompareResultWithExpected(exp02ARTS2, s02ARTS2);
            
            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // With SIMPL_CHK, 03ARTST3C keeps 1 auto reconciliation and both of its proposals.
            var exp03ARTS3 = Expected03ARTS3CBTC;
            exp03ARTS3.Bnk_AutoReconciledCount = 1;
            exp03ARTS3.Bnk_ManualReconciledCount = 0;
            exp03ARTS3.Bnk_ProposalsCount = 2;
            CompareResultWithExpected(exp03ARTS3, s03ARTS3);
        }         
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAnd2RulesFilterTest()
        {
            // The variable name says 01, but the code looked up is 01ARTST1C. This test combines
            // one BTC with the two-rule filter.
            var resBtc01 = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable
                .First(btc => btc.Code == "01ARTST1C");
            
            var resRuleTP_AND = IocContainer.Get<IRepository<RcnRule, long>>().Queryable
                .First(val => val.Code == "TP_AND_CHK");
            var resRule_SIMPL_DOC = IocContainer.Get<IRepository<RcnRule, long>>().Queryable
                .First(val => val.Code == "SIMPL_DOC");
            
            var filter = GetBaseFilter();
            filter.BTCs.Add(resBtc01);
            filter.Rules.Add(resRuleTP_AND);
            filter.Rules.Add(resRule_SIMPL_DOC);

            var result = LoadResult(filter);
            // The BTC filter leaves a single row, and the rule filter does not lower its auto
            // count of 2.
            Assert.AreEqual(1, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            var exp01ARTS1 = Expected01ARTS1CBTC;
            exp01ARTS1.Bnk_AutoReconciledCount = 2;
            CompareResultWithExpected(exp01ARTS1, s01ARTS1);
        }        
        
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            // This combines a BTC filter with a bank filter. Since bank FRB already covers all of
            // 01ARTST1C, the row keeps its baseline figures.
            var resBtc01 = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable
                .First(btc => btc.Code == "01ARTST1C");
            
            var resBank = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Bank, int>>().Queryable
                .First(bnk => bnk.Code == "FRB");
            
            var filter = GetBaseFilter();
            filter.BTCs.Add(resBtc01);
            filter.Banks.Add(resBank);

            var result = LoadResult(filter);
            // Only the selected BTC remains, and it is compared against its unmodified
            // expectation.
            Assert.AreEqual(1, result.Count);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            var exp01ARTS1 = Expected01ARTS1CBTC;
            CompareResultWithExpected(exp01ARTS1, s01ARTS1);
        }        
        
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void FromTommorowFilterTest()
        {
            // The range runs from tomorrow to the day after, so nothing modified today falls
            // inside it.
            var filter = GetBaseFilter();
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1.0));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(2.0));

            var result = LoadResult(filter);
            // All ten rows still come back, which means BTCs with no activity in the range are
            // reported with zero counts instead of being dropped.
            Assert.AreEqual(10, result.Count);

            // A default DTO starts with all counters at zero and no AccountName. Rows are matched
            // by name before they are compared, and the same instance is reused, each step
            // overwriting its three on-start counters.
            var zeroResult = new RcnResultStatsDto();
            
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // Today's entries now count as the opening position: EntriesOnStart equals today's
            // Imported (14), RecOnStart equals Auto plus Manual (0), and NotRecOnStart equals
            // NonReconciled (14).
            zeroResult.Bnk_EntriesOnStartCount = 14;
            zeroResult.Bnk_RecOnStartCount = 0;
            zeroResult.Bnk_NotRecOnStartCount = 14;
            CompareResultWithExpected(zeroResult, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // 01ARTST1C at start: 5 entries, with 2 + 0 = 2 reconciled and 3 not reconciled.
            zeroResult.Bnk_EntriesOnStartCount = 5;
            zeroResult.Bnk_RecOnStartCount = 2;
            zeroResult.Bnk_NotRecOnStartCount = 3;
            CompareResultWithExpected(zeroResult, s01ARTS1);
            
            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // 02ARTST2C at start: 4 entries, with 2 + 1 = 3 reconciled and 1 not reconciled.
            zeroResult.Bnk_EntriesOnStartCount = 4;
            zeroResult.Bnk_RecOnStartCount = 3;
            zeroResult.Bnk_NotRecOnStartCount = 1;
            CompareResultWithExpected(zeroResult, s02ARTS2);
            
            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            // 03ARTST3C at start: 13 entries, with 5 + 3 = 8 reconciled and 5 not reconciled.
            zeroResult.Bnk_EntriesOnStartCount = 13;
            zeroResult.Bnk_RecOnStartCount = 8;
            zeroResult.Bnk_NotRecOnStartCount = 5;
            CompareResultWithExpected(zeroResult, s03ARTS3);
        }    
        
        
        [TestMethod]
        [TestCategory("Nightly")]
        public void ToYesterdayFilterTest()
        {
            // The range ends yesterday, before the modification date of every entry checked here.
            var filter = GetBaseFilter();
            filter.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-2.0));
            filter.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1.0));

            var result = LoadResult(filter);
            // All ten rows are still reported, even for a period with no data.
            Assert.AreEqual(10, result.Count);
            
            // Every counter is expected to be zero, including the on-start counters, because no
            // entries exist at the start of a range that lies before today.
            var zeroResult = new RcnResultStatsDto();
            
            var s01 = result.First(s => String.Equals(s.AccountName, Expected01BTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(zeroResult, s01);
            
            var s01ARTS1 = result.First(s => String.Equals(s.AccountName, Expected01ARTS1CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(zeroResult, s01ARTS1);
            
            var s02ARTS2 = result.First(s => String.Equals(s.AccountName, Expected02ARTS2CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(zeroResult, s02ARTS2);
            
            var s03ARTS3 = result.First(s => String.Equals(s.AccountName, Expected03ARTS3CBTC.AccountName, StringComparison.OrdinalIgnoreCase));
            CompareResultWithExpected(zeroResult, s03ARTS3);
        }        
        
    }
}
