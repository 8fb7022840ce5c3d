/*
 * Integration tests for the balance engine that save initial balances, bank and GL statements,
 * cash flows and accounts through the repositories and then check the computed balances or the
 * validation errors. Each test inherits its fixtures from BalanceTestBase, and most first set the
 * global initial-balance settings with SetGlobalIbSettings, since the same data gives different
 * results under different settings. Balances are read either as a map from each day of a period to
 * its result, or as a single value at a given moment. Expected totals always come from
 * CalculateBalance, so the tests do not depend on the fixture amounts or on the debit direction.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Cash.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL.Security;
using MiroLin.Web;
using Moq;

namespace Presentation.Test
{
    /// <summary>
    /// The tests share repositories and fixture values, and some change global settings, so a test
    /// that omits SetGlobalIbSettings runs under whatever settings are in force when it starts.
    /// </summary>
    [TestClass]
    public class BalanceTest : BalanceTestBase
    {
        #region Public Methods
        [ClassInitialize]
        public static void ClassInitialize(TestContext testContext)
        {
            // Runs once before any test in the class and hands setup of the shared context to the
            // base class.
            BaseClassInitialize(testContext);
        }


        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void BnkStatementTrDateAfterBalanceCreationTrDateBalanceTest()
        {
            // Dates are built from UtcToday, which has no time part, so the dictionary keys
            // asserted below match whole days.
            var currentDate = DateTimeHelper.UtcToday;

            var initialBalance = CreateInitialAccountBalanceRec(_initialBalance, currentDate);
            var bnkStatement = CreateBnkStatement(_cashFlowAmount, _isDebit, currentDate.AddDays(1), currentDate.AddDays(1));

            RecBalanceRepo.Update(initialBalance);
            BnkStatementRepo.Update(bnkStatement);

            // The result is looked up by day, so every date asserted below must fall inside the
            // requested range from yesterday to tomorrow, or the indexer has no entry for it.
            var balanceResult = GetBalance4Period(currentDate.AddDays(-1), currentDate.AddDays(1), default(BRADEREX.Reconciliation.BL.Data.BalTypeRec), null, null, true);

            // With the initial balance dated today and the statement tomorrow, the expected path
            // is zero the day before, the initial amount today, and initial plus statement
            // tomorrow.
            Assert.AreEqual(decimal.Zero, balanceResult[currentDate.AddDays(-1)].Balance);
            Assert.AreEqual(_initialBalance, balanceResult[currentDate].Balance);
            Assert.AreEqual(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), balanceResult[currentDate.AddDays(1)].Balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void BnkStatementTrDateInSameDayWithBalanceCreationTrDateBalanceTest()
        {
            // The sixth argument is true here, as in the other tests that work with bank or GL
            // statements.
            SetGlobalIbSettings(true, false, true, true, SettingDefLevel.Global, true);

            var currentDate = DateTimeHelper.UtcToday;

            // The initial balance is dated tomorrow and the statement today, so the statement
            // comes before the balance date.
            var initialBalance = CreateInitialAccountBalanceRec(_initialBalance, currentDate.AddDays(1));
            var bnkStatement = CreateBnkStatement(_cashFlowAmount, _isDebit, currentDate, currentDate);

            RecBalanceRepo.Update(initialBalance);
            BnkStatementRepo.Update(bnkStatement);

            var balanceResult = GetBalance4Period(currentDate.AddDays(-1), currentDate.AddDays(1), default(BRADEREX.Reconciliation.BL.Data.BalTypeRec), null, null, true);

            Assert.AreEqual(decimal.Zero, balanceResult[currentDate.AddDays(-1)].Balance);
            // Today is expected to be zero even though the statement is dated today, while
            // tomorrow includes it. The statement only counts from the initial balance date
            // onward.
            Assert.AreEqual(decimal.Zero, balanceResult[currentDate].Balance);
            Assert.AreEqual(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), balanceResult[currentDate.AddDays(1)].Balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void BnkStatementTrDateBeforeBalanceCreationTrDateBalanceTest()
        {
            SetGlobalIbSettings(true, false, true, true, SettingDefLevel.Global, true);

            var currentDate = DateTimeHelper.UtcToday;

            // Same data as the previous test, but the period below starts today, so no day before
            // the statement is checked.
            var initialBalance = CreateInitialAccountBalanceRec(_initialBalance, currentDate.AddDays(1));
            var bnkStatement = CreateBnkStatement(_cashFlowAmount, _isDebit, currentDate, currentDate);

            RecBalanceRepo.Update(initialBalance);
            BnkStatementRepo.Update(bnkStatement);


            var balanceResult = GetBalance4Period(currentDate, currentDate.AddDays(1), default(BRADEREX.Reconciliation.BL.Data.BalTypeRec), null, null, true);


            Assert.AreEqual(decimal.Zero, balanceResult[currentDate].Balance);
            Assert.AreEqual(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), balanceResult[currentDate.AddDays(1)].Balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void AllowEntitiesBeforeInitialBalanceDateTest()
        {
            // The fourth argument is false here, unlike the two creation-order tests below, and
            // with it saving an initial balance after an earlier-dated entry is expected to fail.
            SetGlobalIbSettings(true, true, true, false, SettingDefLevel.Global);

            var currentDate = DateTimeHelper.UtcToday;
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance, null, currentDate, currentDate);
            var date = currentDate.AddDays(-1);
            // The cash flow is dated one day before the initial balance and is saved first, so the
            // balance save below meets an existing earlier entry.
            var cashFlow = CreateCashFlow(_cashFlowAmount, _isDebit, date, date);
            CashFlowRepo.Update(cashFlow);

            try
            {
                CasCfhBalanceRepo.Update(initialBalance);
                // Assert.Fail throws AssertFailedException, not ValidationException, so it is not
                // caught below and fails the test if the save succeeds.
                Assert.Fail();
            }
            catch (ValidationException e)
            {
                // The expected texts are built with invariant culture from the same resource
                // format, field name and short date, because they are compared with ordinal
                // invariant equality.
                var valueDateValidationFailMessage = string.Format(Cult.Inv(), BRADEREX.Cash.BL.SR.EntriesWithLessDateExistsMsg, BRADEREX.Cash.BL.SR.ValueDate, date.ToShortDateString());
                var trDateValidationFailMessage = string.Format(Cult.Inv(), BRADEREX.Cash.BL.SR.EntriesWithLessDateExistsMsg, BRADEREX.Cash.BL.SR.TrnDate, date.ToShortDateString());
                // Both the value-date message and the transaction-date message must appear on the
                // same invalid entity. One of them alone does not satisfy the assertion.
                Assert.IsTrue(e.InvalidEntities.Any(ent => ent.Value.Any(val => val.Message.Equals(valueDateValidationFailMessage, StringComparison.InvariantCulture)) &&  ent.Value.Any(val => val.Message.Equals(trDateValidationFailMessage, StringComparison.InvariantCulture))));
            }

            // Moving both dates two days back puts the initial balance before the cash flow, so
            // the same save is now expected to pass. These dates use UtcNow and keep the time of
            // day.
            initialBalance.TrnDate = DateTimeHelper.UtcNow.AddDays(-2);
            initialBalance.ValueDate = DateTimeHelper.UtcNow.AddDays(-2);
            CasCfhBalanceRepo.Update(initialBalance);

            var expectedBalance = CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit);
            // After a successful save, the cash flow from yesterday is counted in the balance as
            // of now.
            Assert.AreEqual(GetBalancesByDate(DateTimeHelper.UtcNow, true), expectedBalance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void UseEntitiesCreatedBeforeInitialBalanceTest()
        {
            SetGlobalIbSettings(true, true, true, true, SettingDefLevel.Global);


            // Only the amount is given, so the initial balance's dates are left to the helper's
            // defaults.
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance);
            var cashFlow1 = CreateCashFlow(_cashFlowAmount, _isDebit, trDate: DateTimeHelper.UtcNow.AddDays(-1), valueDate: DateTimeHelper.UtcNow.AddDays(-1));
            var cashFlow2 = CreateCashFlow(_secondCashFlow, _isDebit, trDate: DateTimeHelper.UtcNow.AddDays(1), valueDate: DateTimeHelper.UtcNow.AddDays(1));

            // The initial balance is saved before both cash flows. The next test uses the same
            // data and differs only in this order.
            CasCfhBalanceRepo.Update(initialBalance);
            CashFlowRepo.Update(new[] { cashFlow1, cashFlow2 });

            var balance = GetBalancesByDate(DateTimeHelper.UtcNow.AddDays(2), true);

            // Both flows are expected here, applied one after another through nested
            // CalculateBalance calls. An entry dated before the initial balance still counts when
            // it was saved after it.
            Assert.AreEqual(CalculateBalance(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), _secondCashFlow, _isDebit), balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void ExcludeEntitiesCreatedBeforeInitialBalanceTest()
        {
            SetGlobalIbSettings(true, true, true, true, SettingDefLevel.Global);

            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance);
            var cashFlow1 = CreateCashFlow(_cashFlowAmount, _isDebit, trDate: DateTimeHelper.UtcNow.AddDays(-1), valueDate: DateTimeHelper.UtcNow.AddDays(-1));
            var cashFlow2 = CreateCashFlow(_secondCashFlow, _isDebit, trDate: DateTimeHelper.UtcNow.AddDays(1), valueDate: DateTimeHelper.UtcNow.AddDays(1));

            // Here the earlier cash flow is saved before the initial balance and the later one
            // after it.
            CashFlowRepo.Update(cashFlow1);
            CasCfhBalanceRepo.Update(initialBalance);
            CashFlowRepo.Update(cashFlow2);

            var balance = GetBalancesByDate(DateTimeHelper.UtcNow.AddDays(2), true);

            // Only the second flow is expected, so the order of saving, not the dates alone,
            // decides whether the first flow is included.
            Assert.AreEqual(CalculateBalance(_initialBalance, _secondCashFlow, _isDebit), balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void AllowChangingIbRecordsTest()
        {
            // SetGlobalIbSettings is not called here, so the test relies on the settings left in
            // force, which the disabling test below restores to all true.
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance);

            var currentDate = DateTimeHelper.UtcToday;

            CasCfhBalanceRepo.Update(initialBalance);

            var newIbEntity = CreateInitialAccountBalanceCf(_initialBalance, null, currentDate, currentDate);
            // A Correction record dated a day after the original initial balance is expected to be
            // accepted on save.
            newIbEntity.BalTp = BalRecordType.Correction;
            newIbEntity.ValueDate = currentDate.AddDays(1);
            newIbEntity.TrnDate = currentDate.AddDays(1);

            try
            {
                CasCfhBalanceRepo.Update(newIbEntity);
            }
            catch (ValidationException)
            {
                // Only a ValidationException is turned into a failure. Any other exception leaves
                // the block and fails the test on its own.
                Assert.Fail();
            }
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void DisableChangingIbRecordsTest()
        {
            // The first argument is false here, and the correction save below is expected to be
            // rejected with the forbidden-correction message.
            SetGlobalIbSettings(false, true, true, true, SettingDefLevel.Global);

            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance);

            CasCfhBalanceRepo.Update(initialBalance);

            var newIbEntity = CreateInitialAccountBalanceCf(_initialBalance);
            newIbEntity.BalTp = BalRecordType.Correction;

            try
            {
                CasCfhBalanceRepo.Update(newIbEntity);
                Assert.Fail();
            }
            catch (ValidationException e)
            {
                Assert.IsTrue(e.InvalidEntities.Any(ent => ent.Value.Any(val => val.Message.Equals(MiroLin.Tech.BL.SR.SettingBalEngCorrectionBalRecordsIsForbiden, StringComparison.InvariantCulture))));
            }

            // Puts back the all-true settings so that later tests, such as
            // AllowChangingIbRecordsTest, do not run with corrections forbidden.
            SetGlobalIbSettings(true, true, true, true, SettingDefLevel.Global);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void InitialBalanceCreationBeforeCashFlowCreationTest()
        {
            var currentDate = DateTimeHelper.UtcToday;

            // The initial balance is today and the cash flow is two days later, both saved in that
            // order.
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance, null, currentDate, currentDate);
            var cashFlow = CreateCashFlow(_cashFlowAmount, _isDebit, currentDate.AddDays(2), currentDate.AddDays(2));

            CasCfhBalanceRepo.Update(initialBalance);
            CashFlowRepo.Update(cashFlow);

            var balanceResult = GetBalanceCf4Period(currentDate.AddDays(-1), currentDate.AddDays(3), default(BRADEREX.Cash.BL.Data.BalTypeCashCf), null, null, true);

            // Expected path: zero before the balance date, the initial amount alone on the day
            // after it, and initial plus flow once the flow date has passed.
            Assert.AreEqual(decimal.Zero, balanceResult[currentDate.AddDays(-1)].Balance);
            Assert.AreEqual(_initialBalance, balanceResult[currentDate.AddDays(1)].Balance);
            Assert.AreEqual(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), balanceResult[currentDate.AddDays(3)].Balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void InitialBalanceCreationAfterCashFlowCreationTest()
        {
            SetGlobalIbSettings(true, true, true, true, SettingDefLevel.Global);
            var currentDate = DateTimeHelper.UtcToday;

            // Passes default(DateTime) as the third argument and today as the fourth, and the cash
            // flow below gets a single date two days earlier.
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance, null, default(DateTime), currentDate);
            var cashFlow = CreateCashFlow(_cashFlowAmount, _isDebit, currentDate.AddDays(-2));

            CasCfhBalanceRepo.Update(initialBalance);
            CashFlowRepo.Update(cashFlow);

            var balanceResult = GetBalanceCf4Period(currentDate.AddDays(-3), currentDate.AddDays(1), default(BRADEREX.Cash.BL.Data.BalTypeCashCf), null, null, true);

            Assert.AreEqual(decimal.Zero, balanceResult[currentDate.AddDays(-3)].Balance);
            // Zero on the day before the balance date even though the cash flow is two days older,
            // while the day after includes it. The earlier flow only counts from the initial
            // balance onward.
            Assert.AreEqual(decimal.Zero, balanceResult[currentDate.AddDays(-1)].Balance);
            Assert.AreEqual(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), balanceResult[currentDate.AddDays(1)].Balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void InitialBalanceCreationInSameDayWithCashFlowCreationTest()
        {
            var currentDate = DateTimeHelper.UtcToday;

            // Same setup as the previous test, except that the cash flow falls on the same day as
            // the initial balance.
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance, null, default(DateTime), currentDate);
            var cashFlow = CreateCashFlow(_cashFlowAmount, _isDebit, currentDate);

            CasCfhBalanceRepo.Update(initialBalance);
            CashFlowRepo.Update(cashFlow);

            var balanceResult = GetBalanceCf4Period(currentDate.AddDays(-1), currentDate, default(BRADEREX.Cash.BL.Data.BalTypeCashCf), null, null, true);

            Assert.AreEqual(decimal.Zero, balanceResult[currentDate.AddDays(-1)].Balance);
            // On the shared day the result already includes the flow, so same-day entries count on
            // that day itself.
            Assert.AreEqual(CalculateBalance(_initialBalance, _cashFlowAmount, _isDebit), balanceResult[currentDate].Balance);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void TestIBalanceCashAccountChange()
        {
            var initialBalance = CreateInitialAccountBalanceCf(_initialBalance);
            // The new account gets only the cash extender, so saving it does not also set up the
            // other modules.
            var acc = CreateAccountWithExtender<BRADEREX.Cash.BL.Setup.Account2Cash>();
            CleanAllExtendersExceptCash(acc);

            AccountRepo.Update(acc);
            CasCfhBalanceRepo.Update(initialBalance);

            // Reassigning the saved balance to the new account's cash extender and saving again is
            // expected to move it, not to copy it.
            initialBalance.Acc = acc.Extenders[typeof(BRADEREX.Cash.BL.Setup.Account2Cash)] as BRADEREX.Cash.BL.Setup.Account2Cash;

            CasCfhBalanceRepo.Update(initialBalance);
            // After the move, the fixture account no longer reports an initial balance and the new
            // account does.
            Assert.IsFalse(CasCfhBalanceRepo.IsInitialBalanceCreated(_accountId, false));
            Assert.IsTrue(CasCfhBalanceRepo.IsInitialBalanceCreated(acc.Entity.Id, false));

            // The new account's id is added to _accsToDelete.
            _accsToDelete.Add(acc.Entity.Id);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void TestIBalanceRecAccountChange()
        {
            var initialBalance = CreateInitialAccountBalanceRec(_initialBalance);
            // Same scenario as the cash test above, using the reconciliation extender,
            // RecBalanceRepo and CleanAllExtendersExceptRec.
            var acc = CreateAccountWithExtender<BRADEREX.Reconciliation.BL.Setup.Account2Rec>();
            CleanAllExtendersExceptRec(acc);

            AccountRepo.Update(acc);
            RecBalanceRepo.Update(initialBalance);

            initialBalance.Acc = acc.Extenders[typeof(BRADEREX.Reconciliation.BL.Setup.Account2Rec)] as BRADEREX.Reconciliation.BL.Setup.Account2Rec;

            RecBalanceRepo.Update(initialBalance);
            Assert.IsFalse(RecBalanceRepo.IsInitialBalanceCreated(_accountId, false));
            Assert.IsTrue(RecBalanceRepo.IsInitialBalanceCreated(acc.Entity.Id, false));

            _accsToDelete.Add(acc.Entity.Id);
        }

        [TestMethod]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void ModificationBnkStAndGlStfterReconsilationWithOutDirectMeasure()
        {
            // The third argument is false here, and the reconciled statements are expected to stay
            // out of balances when initial balances are created afterwards.
            SetGlobalIbSettings(true, true, false, true, SettingDefLevel.Global, true);

            // A bank debit and a GL credit of the same amount on the same date, which gives the
            // reconciliation below a matching pair.
            var bnk = CreateBnkStatement(_initialBalance, true, _currentDate, _currentDate);
            var gl = CreateGlStatement(_initialBalance, false, _currentDate.AddDays(0), _currentDate);
            BnkStatementRepo.Update(bnk);
            GlStatementRepo.Update(gl);

            // Reconciliation takes id and version pairs rather than entities, so each saved
            // statement is reduced to its Id and Ver.
            var bnkBalPeriod = new List<BRADEREX.Reconciliation.BL.Data.BnkStatement>() { bnk }.Select(x => new IdVerPair<long>() { Id = x.Id, Ver = x.Ver }).ToArray();
            var glBalPeriod = new List<BRADEREX.Reconciliation.BL.Data.GlStatement>() { gl }.Select(x => new IdVerPair<long>() { Id = x.Id, Ver = x.Ver }).ToArray();

            // Reconciles the single bank and GL statement as of now, with the last argument set to
            // zero.
            RecResultRepo.ValidateAndReconcileStatements(bnkBalPeriod, glBalPeriod, DateTimeHelper.Now, decimal.Zero);

            // The bank and GL initial balances are dated two days after the reconciled statements,
            // so each check follows its own balance save.
            var initialBalance = CreateInitialAccountBalanceRec(_initialBalance, _currentDate.AddDays(2));
            RecBalanceRepo.Update(initialBalance);
            // After the initial balance is saved, the reconciled bank statement is expected to
            // have both UseInBalance flags off.
            Assert.IsFalse(bnk.UseInBalanceTrn || bnk.UseInBalanceVal);
            var initialBalanceGl = CreateInitialAccountBalanceRecGl(_initialBalance, _currentDate.AddDays(2));
            RecGlBalanceRepo.Update(initialBalanceGl);
            Assert.IsFalse(gl.UseInBalanceTrn || gl.UseInBalanceVal);

            // Sets the third argument back to true so later tests start with statements allowed
            // into balances.
            SetGlobalIbSettings(true, true, true, true, SettingDefLevel.Global, true);
        }
        #endregion Public Methods
    }
}
