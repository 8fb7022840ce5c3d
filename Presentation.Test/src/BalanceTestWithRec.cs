/*
 * Each test turns off some of the four global flags, saves one entity dated _currentDate (a cash
 * flow, bank transaction, GL statement or bank statement), then saves an account balance dated two
 * days later. It then asserts that neither UseInBalanceTrn nor UseInBalanceVal is set on the
 * entity. One test first reconciles a cash flow with a bank transaction. Each test sets all four
 * flags back to true as its last step. Both classes take their repositories, dates and
 * _initialBalance from BalanceTestBase and set it up through BaseClassInitialize.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.RecEngine;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Reconciliation.BL.Data;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;

namespace Presentation.Test
{
    [TestClass]
    public class BalanceTestWithRec : BalanceTestBase
    {
        /// <summary>
        /// Category of the reconciliation test only; the second class tags its tests with
        /// BALANCE_ENGINE instead.
        /// </summary>
        private const string BALANCE_ENGINE_WITH_REC = "BALANCE_ENGINE_WITH_REC";

        [ClassInitialize()]
        public static void ClassInitialize(TestContext testContext)
        {
            // Runs the base class's setup once for this class, before any of its tests.
            BaseClassInitialize(testContext);
        }

        [TestMethod()]
        [TestCategory(BALANCE_ENGINE_WITH_REC)]
        [TestCategory("Nightly")]
        public void ModificationBnkTrAndCFfterReconsilationWithOutDirectMeasure()
        {

            // Third flag off for this test; the last line sets it back to true.
            SetGlobalIbSettings(true, true, false, true);


            CashFlow cashFlow = CreateCashFlow(_initialBalance, true,
                _currentDate, _currentDate);

            BankTransaction bankTransaction = CreateBankTransaction(_initialBalance, true,
                _currentDate, _currentDate);
            CashFlowRepo.Update(cashFlow);
            TransactionRepo.Update(bankTransaction);

            // The reconciliation takes id and version pairs of the saved entities, one pair here
            // for the cash flow and one for the bank transaction.
            IdVerPair<long>[] transactionCashFlowIdVerPairs = new List<CashFlow>() { cashFlow }
                .Select(x => new IdVerPair<long>()
                {
                    Id = x.Id,
                    Ver = x.Ver
                })
                .ToArray();

            IdVerPair<long>[] transactionBnksIdVerPairs = new List<BankTransaction>() { bankTransaction }
                .Select(x => new IdVerPair<long>()
                {
                    Id = x.Id,
                    Ver = x.Ver
                })
                .ToArray();

            // The first copy scheme in the repository is used; First throws if the repository
            // holds none.
            var copyScheme = IocContainer.Get<ICopySchemeRepository>().Queryable.First();
            IManualRcnProcess manRec;
            // Manual reconciliation of the single bank transaction with the single cash flow at
            // the current time, in regular mode and without confirmations; the process returned in
            // manRec is not checked.
            CashResultRepo.ValidateAndReconcileStatements(transactionBnksIdVerPairs, transactionCashFlowIdVerPairs, DateTimeHelper.Now, ManRecMode.Regular, out manRec, copyScheme.Id, 0, ManRecConfirmations.None);

            decimal balanceCash = _initialBalance;
            // Dated two days after the bank transaction's dates, so the transaction falls before
            // the balance.
            AccountBalanceBnk accountBalanceCash = CreateInitialAccountBalanceCashBnk(balanceCash, valueDate: _currentDate.AddDays(2), trDate: _currentDate.AddDays(2));
            CasBnkhBalanceRepo.Update(accountBalanceCash);

            Assert.IsFalse(bankTransaction.UseInBalanceTrn || bankTransaction.UseInBalanceVal);

            decimal balance = _initialBalance;
            AccountBalanceCf accountBalanceCf = CreateInitialAccountBalanceCf(balance, valueDate: _currentDate.AddDays(2), trDate: _currentDate.AddDays(2));
            CasCfhBalanceRepo.Update(accountBalanceCf);
            Assert.IsFalse(cashFlow.UseInBalanceTrn || cashFlow.UseInBalanceVal);

            SetGlobalIbSettings(true, true, true, true);
        }

        /// <summary>
        /// Empty override, so the base class's TestCleanup does not run after these tests.
        /// </summary>
        [TestCleanup()]
        public override void TestCleanup()
        {

        }
    }

    [TestClass]
    public class BalanceCreationOfterEntities : BalanceTestBase
    {
        [ClassInitialize()]
        public static void ClassInitialize(TestContext testContext)
        {
            BaseClassInitialize(testContext);
        }

        [TestMethod()]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void ModificationCfWithoutDirectMeasure()
        {

            SetGlobalIbSettings(true, true, false, true);


            CashFlow cashFlow = CreateCashFlow(_initialBalance, true, _currentDate, _currentDate);
            CashFlowRepo.Update(cashFlow);

            decimal balance = _initialBalance;
            AccountBalanceCf accountBalanceCf = CreateInitialAccountBalanceCf(balance, valueDate: _currentDate.AddDays(2), trDate: _currentDate.AddDays(2));
            CasCfhBalanceRepo.Update(accountBalanceCf);

            Assert.IsFalse(cashFlow.UseInBalanceTrn || cashFlow.UseInBalanceVal);

            SetGlobalIbSettings(true, true, true, true);
        }


        [TestMethod()]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void ModificationBnkTrWithoutDirectMeasure()
        {

            SetGlobalIbSettings(true, true, false, true);


            BankTransaction bankTransaction = CreateBankTransaction(_initialBalance, true, _currentDate, _currentDate);
            TransactionRepo.Update(bankTransaction);

            decimal balanceCash = _initialBalance;
            AccountBalanceBnk accountBalanceCash = CreateInitialAccountBalanceCashBnk(balanceCash,
                valueDate: _currentDate.AddDays(2), trDate: _currentDate.AddDays(2));
            CasBnkhBalanceRepo.Update(accountBalanceCash);

            Assert.IsFalse(bankTransaction.UseInBalanceTrn || bankTransaction.UseInBalanceVal);

            SetGlobalIbSettings(true, true, true, true);
        }

        [TestMethod()]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void ModificationGlStWithoutDirectMeasure()
        {

            // Unlike the other tests, the first flag is off as well as the third.
            SetGlobalIbSettings(false, true, false, true);

            var glStatement = CreateGlStatement(_initialBalance, true,
                _currentDate, _currentDate);

            GlStatementRepo.Update(glStatement);

           // The GL balance takes a single date, two days after the statement's.
           AccountBalanceGl accountBalanceGl = CreateInitialAccountBalanceRecGl(_initialBalance, _currentDate.AddDays(2));

            RecGlBalanceRepo.Update(accountBalanceGl);


            Assert.IsFalse(glStatement.UseInBalanceTrn || glStatement.UseInBalanceVal);


            SetGlobalIbSettings(true, true, true, true);
        }

        [TestMethod()]
        [TestCategory(BALANCE_ENGINE)]
        [TestCategory("Nightly")]
        public void ModificationBnkStWithoutDirectMeasure()
        {

            SetGlobalIbSettings(true, true, false, true);

            var bnkStatement = CreateBnkStatement(_initialBalance, true,
                _currentDate, _currentDate);

            BnkStatementRepo.Update(bnkStatement);
            
            AccountBalance accountBalance = CreateInitialAccountBalanceRec(_initialBalance, _currentDate.AddDays(2));
            
            RecBalanceRepo.Update(accountBalance);


            Assert.IsFalse(bnkStatement.UseInBalanceTrn || bnkStatement.UseInBalanceVal);

            SetGlobalIbSettings(true, true, true, true);
        }
    }
}
