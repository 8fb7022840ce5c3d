/*
 * Nightly MSTest checks of the reconciliation statistics-by-date portlet. Each test starts from
 * one base filter covering yesterday to tomorrow by import date in day steps. It then adds
 * criteria such as account, company, bank, branch, bank statement type or user, looked up by code
 * through the IoC repositories. The rows come from the inherited LoadResult and are compared one
 * by one with expected DTOs matched on their No value. The expected counts are fixed numbers, so
 * they hold only for the data these tests read; each test also asserts exactly three rows.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NHibernate.Criterion;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.RecEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Test.Portlets.RcnStatsByDate
{
    /// <summary>
    /// Inherits the result loading, comparison and initialization helpers and only supplies the
    /// base filter and the expected figures.
    /// </summary>
    [TestClass]
    public class ModificationDateTest: ModificationDateRcnStatsByDate
    {
        /// <summary>
        /// MSTest requires a static method taking TestContext here, and runs it once before any
        /// test in the class; `new` hides an inherited member with the same name.
        /// </summary>
        [ClassInitialize]
        public static new void ModificationDateTestInit(TestContext testContext)
        {
            BaseRcnStaticticResultInit(testContext);
        }
        /// <summary>
        /// Returns a fresh filter on every call, so criteria added by one test never leak into
        /// another.
        /// </summary>
        protected override RcnStatsByDateFilter GetBaseFilter()
        {
            RcnStatsByDateFilter flt = new RcnStatsByDateFilter();
            // Rows are grouped by import date, not by modification date.
            flt.DateFilterType = RcnStatsDateFilterType.ImportDate;
            flt.DateStep = DateStep.Days;
            // From one day before the current UTC time to one day after, stepped by days; with
            // this window every test expects three rows, numbered 1 to 3.
            flt.DateFrom = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(-1));
            flt.DateTo = SlidingDateCalculator.ToFixedDate(DateTimeHelper.UtcNow.AddDays(1));
            return flt;
        }

        /// <summary>
        /// Row 1 with every count left at the DTO's defaults; every test, whatever its criteria,
        /// expects this same row.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay1
        {
            get
            {
                return new RcnStatsByDateDto() { No = 1 };
            }
        }
        /// <summary>
        /// Unfiltered row 2; the bank and opposite side each report imported, auto-reconciled and
        /// manually reconciled counts.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay2
        {
            get
            {
                return new RcnStatsByDateDto()
                {
                    No = 2,
                    Bnk_ImportedCount = 239,
                    Bnk_AutoReconciledCount = 13,
                    Bnk_ManualReconciledCount = 5,
                    Opp_ImportedCount = 214,
                    Opp_AutoReconciledCount = 13,
                    Opp_ManualReconciledCount = 4,
                };
            }
        }
        /// <summary>
        /// Unfiltered row 3; its not-reconciled-on-start counts match what row 2 leaves open, e.g.
        /// bank 239 - 13 - 5 = 221 and opposite 214 - 13 - 4 = 197.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay3
        {
            get
            {
                return new RcnStatsByDateDto() { No = 3, Bnk_NotRecOnStartCount = 221, Opp_NotRecOnStartCount = 197};
            }
        }
        /// <summary>
        /// Row 2 for the CMP1ACC1 account alone, which is also what the CMP1 company filter
        /// expects.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay2CMP1
        {
            get
            {
                return new RcnStatsByDateDto()
                {
                    No = 2,
                    Bnk_ImportedCount = 18,
                    Bnk_AutoReconciledCount = 9,
                    Bnk_ManualReconciledCount = 3,
                    Opp_ImportedCount = 16,
                    Opp_AutoReconciledCount = 9,
                    Opp_ManualReconciledCount = 1,
                };
            }
        }
        /// <summary>
        /// Row 3 for CMP1ACC1; bank 18 - 9 - 3 = 6 and opposite 16 - 9 - 1 = 6 from row 2.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay3CMP1
        {
            get
            {
                return new RcnStatsByDateDto() { No = 3, Bnk_NotRecOnStartCount = 6, Opp_NotRecOnStartCount = 6 };
            }
        }
        /// <summary>
        /// Row 2 for the PAEUR01 account alone.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay2Paeur
        {
            get
            {
                return new RcnStatsByDateDto()
                {
                    No = 2,
                    Bnk_ImportedCount = 12,
                    Bnk_AutoReconciledCount = 4,
                    Bnk_ManualReconciledCount = 2,
                    Opp_ImportedCount = 14,
                    Opp_AutoReconciledCount = 4,
                    Opp_ManualReconciledCount = 3,
                };
            }
        }
        /// <summary>
        /// Row 3 for PAEUR01; bank 12 - 4 - 2 = 6 and opposite 14 - 4 - 3 = 7.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay3Paeur
        {
            get
            {
                return new RcnStatsByDateDto() { No = 3, Bnk_NotRecOnStartCount = 6, Opp_NotRecOnStartCount = 7 };
            }
        }
        /// <summary>
        /// Field-by-field sum of the two single-account rows, e.g. bank imported 18 + 12 = 30 and
        /// opposite manual 1 + 3 = 4; the bank FRB and branch FRBBR1 filters expect the same
        /// totals.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay2CMP1Paeur
        {
            get
            {
                return new RcnStatsByDateDto()
                {
                    No = 2,
                    Bnk_ImportedCount = ExpectedDay2CMP1.Bnk_ImportedCount + ExpectedDay2Paeur.Bnk_ImportedCount,
                    Bnk_AutoReconciledCount = ExpectedDay2CMP1.Bnk_AutoReconciledCount + ExpectedDay2Paeur.Bnk_AutoReconciledCount,
                    Bnk_ManualReconciledCount = ExpectedDay2CMP1.Bnk_ManualReconciledCount + ExpectedDay2Paeur.Bnk_ManualReconciledCount,
                    Opp_ImportedCount = ExpectedDay2CMP1.Opp_ImportedCount + ExpectedDay2Paeur.Opp_ImportedCount,
                    Opp_AutoReconciledCount = ExpectedDay2CMP1.Opp_AutoReconciledCount + ExpectedDay2Paeur.Opp_AutoReconciledCount,
                    Opp_ManualReconciledCount = ExpectedDay2CMP1.Opp_ManualReconciledCount + ExpectedDay2Paeur.Opp_ManualReconciledCount,
                };
            }
        }
        /// <summary>
        /// Sum of the two single-account third rows: bank 6 + 6 = 12, opposite 6 + 7 = 13.
        /// </summary>
        static RcnStatsByDateDto ExpectedDay3CMP1Paeur
        {
            get
            {
                return new RcnStatsByDateDto()
                {
                    No = 3,
                    Bnk_NotRecOnStartCount = ExpectedDay3CMP1.Bnk_NotRecOnStartCount + ExpectedDay3Paeur.Bnk_NotRecOnStartCount,
                    Opp_NotRecOnStartCount = ExpectedDay3CMP1.Opp_NotRecOnStartCount + ExpectedDay3Paeur.Opp_NotRecOnStartCount,
                };
            }
        }

        /// <summary>
        /// Optional ignoreProps is handed unchanged to CompareResultWithExpected; null means
        /// nothing is excluded.
        /// </summary>
        private void FindAndCompare(IEnumerable<RcnStatsByDateDto> statistic,  RcnStatsByDateDto expected, List<string> ignoreProps = null)
        {
            // First throws InvalidOperationException when no row carries the expected No, so a
            // missing row fails the test before any field is compared.
            var forCompare = statistic.First(s => s.No == expected.No);
            CompareResultWithExpected(expected, forCompare, ignoreProps);
        }

        [TestMethod, TestCategory("Nightly")]
        public void BaseFilterTest()
        {
            var flt = GetBaseFilter();
            // Checking the count first makes sure no extra rows appear beyond the three compared.
            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2);
            FindAndCompare(result, ExpectedDay3);
        }
        [TestMethod, TestCategory("Nightly")]
        public void AccountCMP1ACC1FilterTest()
        {
            // The account is found by its master code; First throws if no such account exists,
            // failing the test before any statistics are loaded.
            var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
            var flt = GetBaseFilter();
            flt.Accounts.Add(account);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2CMP1);
            FindAndCompare(result, ExpectedDay3CMP1);
        }
        [TestMethod, TestCategory("Nightly")]
        public void AccountPAEUR01FilterTest()
        {
            var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
            var flt = GetBaseFilter();
            flt.Accounts.Add(account);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2Paeur);
            FindAndCompare(result, ExpectedDay3Paeur);
        }
        [TestMethod, TestCategory("Nightly")]
        public void AccountCMP1_PAEUR01FilterTest()
        {
            // Both accounts go into the same filter, so row 2 and row 3 are expected to be the
            // sums of their single-account figures.
            var account = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "CMP1ACC1");
            var account2 = IocContainer.Get<IRepository<Account2Rec, long>>().Queryable.First(acc => acc.Master.Code == "PAEUR01");
            var flt = GetBaseFilter();
            flt.Accounts.Add(account);
            flt.Accounts.Add(account2);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2CMP1Paeur);
            FindAndCompare(result, ExpectedDay3CMP1Paeur);
        }
        [TestMethod, TestCategory("Nightly")]
        public void CompanyCMP1FilterTest()
        {
            // Filtering by company CMP1 gives the same rows as filtering by its account CMP1ACC1
            // alone.
            var company = IocContainer.Get<IRepository<Company2Rec, int>>().Queryable.First(cmp => cmp.Master.Code == "CMP1");
            var flt = GetBaseFilter();
            flt.Companies.Add(company);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2CMP1);
            FindAndCompare(result, ExpectedDay3CMP1);
        }

        [TestMethod, TestCategory("Nightly")]
        public void BankFRBFilterTest()
        {
            // Expects the same totals as the two accounts together, so both accounts' figures fall
            // under this bank.
            var bank = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var flt = GetBaseFilter();
            flt.Banks.Add(bank);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2CMP1Paeur);
            FindAndCompare(result, ExpectedDay3CMP1Paeur);
        }
        [TestMethod, TestCategory("Nightly")]
        public void BranchFRBBR1FilterTest()
        {
            // Branch FRBBR1 also yields the combined two-account totals.
            var branch = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BankBranch, int>>().Queryable.First(brnch => brnch.Code == "FRBBR1");
            var flt = GetBaseFilter();
            flt.Branches.Add(branch);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2CMP1Paeur);
            FindAndCompare(result, ExpectedDay3CMP1Paeur);
        }

        [TestMethod, TestCategory("Nightly")]
        public void Btc01FilterTest()
        {
            // Only the bank-side counts are checked for a statement type filter; these
            // opposite-side properties are excluded from the comparison.
            List<string> ignoreProps = new List<string>()
            {
                "Opp_AutoReconciledCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NotRecOnStartCount",
            };
            var statementType = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01");
            var flt = GetBaseFilter();
            flt.BTCs.Add(statementType);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            // Built inline because no shared expected DTO holds the statement type figures;
            // reconciled counts stay at their defaults.
            var expectedDay2 = new RcnStatsByDateDto()
            {
                No = 2,
                Bnk_ImportedCount = 14,
            };
            FindAndCompare(result, expectedDay2, ignoreProps);
            // All 14 imported items are still open at the start of row 3, and no new imports are
            // expected there.
            var expectedDay3 = new RcnStatsByDateDto()
            {
                No = 3,
                Bnk_ImportedCount = 0,
                Bnk_NotRecOnStartCount = 14
            };
            FindAndCompare(result, expectedDay3, ignoreProps);
        }
        
        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFilterTest()
        {
            List<string> ignoreProps = new List<string>()
            {
                "Opp_AutoReconciledCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NotRecOnStartCount",
            };
            var statementType = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var flt = GetBaseFilter();
            flt.BTCs.Add(statementType);
            
            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            // Five items imported under statement type 01ARTST1C, two of them auto-reconciled.
            var expectedDay2 = new RcnStatsByDateDto()
            {
                No = 2,
                Bnk_ImportedCount = 5,
                Bnk_AutoReconciledCount = 2,
            };
            FindAndCompare(result, expectedDay2, ignoreProps);
            // 5 - 2 = 3 items remain not reconciled at the start of row 3.
            var expectedDay3 = new RcnStatsByDateDto()
            {
                No = 3,
                Bnk_ImportedCount = 0,
                Bnk_AutoReconciledCount = 0,
                Bnk_NotRecOnStartCount = 3,
            };
            FindAndCompare(result, expectedDay3, ignoreProps);
        }
        [TestMethod, TestCategory("Nightly")]
        public void Btc01ARTST1CFAndBankFRBFilterTest()
        {
            List<string> ignoreProps = new List<string>()
            {
                "Opp_AutoReconciledCount",
                "Opp_ImportedCount",
                "Opp_ManualReconciledCount",
                "Opp_NotRecOnStartCount",
            };
            // Statement type and bank are both set; the figures match the statement type filter
            // alone, so this bank covers all of that type's expected rows.
            var statementType = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.BnkStatementType, short>>().Queryable.First(btc => btc.Code == "01ARTST1C");
            var bank = IocContainer.Get<IRepository<BRADEREX.GeneralSetup.BL.Bank, int>>().Queryable.First(bnk => bnk.Code == "FRB");
            var flt = GetBaseFilter();
            flt.BTCs.Add(statementType);
            flt.Banks.Add(bank);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            var expectedDay2 = new RcnStatsByDateDto()
            {
                No = 2,
                Bnk_ImportedCount = 5,
                Bnk_AutoReconciledCount = 2,
            };
            FindAndCompare(result, expectedDay2, ignoreProps);
            var expectedDay3 = new RcnStatsByDateDto()
            {
                No = 3,
                Bnk_ImportedCount = 0,
                Bnk_AutoReconciledCount = 0,
                Bnk_NotRecOnStartCount = 3,
            };
            FindAndCompare(result, expectedDay3, ignoreProps);
        }
        [TestMethod, TestCategory("Nightly")]
        public void CuperUserFilterTest()
        {
            // The user is looked up by code; the lambda parameter name is unrelated to the entity
            // type.
            var user = IocContainer.Get<IRepository<MiroLin.Tech.BL.Users.User, int>>().Queryable.First(btc => btc.Code == "cuper");
            var flt = GetBaseFilter();
            flt.Users.Add(user);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            // For this user, row 2 keeps only the unfiltered imported counts, and all reconciled
            // counts are expected at their defaults.
            var expectedDay2 = new RcnStatsByDateDto()
            {
                No = ExpectedDay2.No,
                Bnk_ImportedCount = ExpectedDay2.Bnk_ImportedCount,
                Opp_ImportedCount = ExpectedDay2.Opp_ImportedCount
            };
            FindAndCompare(result, expectedDay2);
            // Row 3 is expected unchanged from the unfiltered figures.
            FindAndCompare(result, ExpectedDay3);
        }
        [TestMethod, TestCategory("Nightly")]
        public void SuperUserFilterTest()
        {
            // With this user, every row is expected to equal the unfiltered result.
            var user = IocContainer.Get<IRepository<MiroLin.Tech.BL.Users.User, int>>().Queryable.First(btc => btc.Code == "super");
            var flt = GetBaseFilter();
            flt.Users.Add(user);

            var result = LoadResult(flt, 10);
            Assert.AreEqual(3, result.Count);
            FindAndCompare(result, ExpectedDay1);
            FindAndCompare(result, ExpectedDay2);
            FindAndCompare(result, ExpectedDay3);
        }
        
    }
}
