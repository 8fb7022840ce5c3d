/*
 * Extends the DI transaction repository with rules specific to term transactions. It takes the
 * calendar branch from the interest bank account, nulls the account slots the setup leaves unused,
 * detaches fees from old cash flows on shadow copies, and decides whether a rate update applies to
 * a transaction. The generic constraints guarantee that the transaction carries setup, accounts,
 * interests, fees and schedules, which these overrides read directly.
 */
using System;
using MiroLin.BL;

namespace RALRENEX.BL.Data.Transactions
{
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Setup.Transaction;
    using BRADEREX.GeneralSetup.BL;
    using RALRENEX.BL.Schedule;

    public abstract class TermTransactionRepository<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty>
        : DITransactionRepository<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty>
        where TTrn : BaseTermTransaction<TTrn, TSetup>,
          ITrnWithTaxes<TTrn, TTax>,
          ITrnWithFlatFees<TTrn, TFee>,
          ITrnWithPenalties<TTrn, TPenalty>,
          ITrnWithSchedule<TSchedule>,
          ITrnWithGlobalSchedule<TSchedule>,
          IEntity<long>,
          new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSetup : TermTransactionSetup, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
    {
        protected TermTransactionRepository(Lazy<IInterestRateRepository> interestRateRepo, Lazy<IDITransactionBaseBL<TTrn, TSchedule>> dITrnBL) 
            : base(interestRateRepo, dITrnBL)
        {
        }

        protected override int? GetCalendarBranchId(TTrn entity)
        {
            // Returns null when the entity is not a BaseTermTransaction or has no interest bank
            // account; otherwise it returns the branch id of that account.
            return (entity as BaseTermTransaction<TTrn, TSetup>)?.Accounts.BankAccounts.Interest?.GetAccount().Branch.Id;
        }

        /// <summary>
        /// Runs three independent blocks, one for each account set. In each block, Initial is
        /// cleared only for an initial transaction, and Redemption and Penalty only for an early
        /// redemption. In other cases those slots keep their values, while the remaining four slots
        /// are cleared.
        /// </summary>
        protected override void ClearUnusedAccounts(TTrn entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            #region 2LoanTransBankAccounts
            // Bank account slots are cleared whenever the setup disables bank accounts.
            if (!entity.Setup.BankAccounts)
            {
                if (entity.IsInitialTransaction())
                    entity.Accounts.BankAccounts.Initial = null;
                entity.Accounts.BankAccounts.Amortization = null;
                entity.Accounts.BankAccounts.Interest = null;
                entity.Accounts.BankAccounts.Tax = null;
                entity.Accounts.BankAccounts.Fee = null;
                if (entity.IsEarlyRedemption())
                {
                    entity.Accounts.BankAccounts.Redemption = null;
                    entity.Accounts.BankAccounts.Penalty = null;
                }
            }
            #endregion

            #region 2LoanTransIntercoAccountsCmp
            // Company-side interco slots are cleared when interco accounts are off or when the
            // flows type is Counterparty.
            if (!entity.Setup.IntercoAccounts || entity.Setup.IntercoFlowsType == IntercoFlowsType.Counterparty)
            {
                if (entity.IsInitialTransaction())
                    entity.Accounts.IntercoAccountsCmp.Initial = null;
                entity.Accounts.IntercoAccountsCmp.Amortization = null;
                entity.Accounts.IntercoAccountsCmp.Interest = null;
                entity.Accounts.IntercoAccountsCmp.Tax = null;
                entity.Accounts.IntercoAccountsCmp.Fee = null;
                if (entity.IsEarlyRedemption())
                {
                    entity.Accounts.IntercoAccountsCmp.Redemption = null;
                    entity.Accounts.IntercoAccountsCmp.Penalty = null;
                }
            }
            #endregion

            #region 2LoanTransIntercoAccountsCntrp
            // Mirrors the company block: counterparty slots are cleared when interco is off or
            // when the flows type is Company. With any other flows type, both sides keep their
            // slots.
            if (!entity.Setup.IntercoAccounts || entity.Setup.IntercoFlowsType == IntercoFlowsType.Company)
            {
                if (entity.IsInitialTransaction())
                    entity.Accounts.IntercoAccountsCntrp.Initial = null;
                entity.Accounts.IntercoAccountsCntrp.Amortization = null;
                entity.Accounts.IntercoAccountsCntrp.Interest = null;
                entity.Accounts.IntercoAccountsCntrp.Tax = null;
                entity.Accounts.IntercoAccountsCntrp.Fee = null;
                if (entity.IsEarlyRedemption())
                {
                    entity.Accounts.IntercoAccountsCntrp.Redemption = null;
                    entity.Accounts.IntercoAccountsCntrp.Penalty = null;
                }
            }
            #endregion
        }

        protected override void AfterShadowCopyCreate(TTrn oldState, TTrn shadowCopy)
        {
            if (shadowCopy == null)
                throw new ArgumentNullException(nameof(shadowCopy));

            // The base copy step runs first, and only then does each fee on the copy lose its
            // cash-flow link.
            base.AfterShadowCopyCreate(oldState, shadowCopy);

            foreach (var fee in shadowCopy.Fees)
                fee.CashFlow = null; // New Cash Flow Should be created for each new transaction state!!!
        }
    
        public override TransactionInterests GetInterests(object entity)
        {
            // Throws ArgumentNullException for null and InvalidCastException when the object is
            // not a TTrn.
            if (entity != null)
                return ((TTrn)entity).Interests;
            throw new ArgumentNullException(nameof(entity));
        }

        public override bool CheckUpdateRatesConditions(object entity, Setup.Transaction.RateUpdateParams updateParams)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            if (updateParams == null)
                throw new ArgumentNullException(nameof(updateParams));

            var trn = (TTrn)entity;
            // A transaction that already has a next version is never updated, so only the latest
            // version qualifies.
            if (this.GetNextVersion(trn) != null)
                return false;

            // Skips transactions with nothing variable. This means the main, broken-beginning and
            // broken-end rates are all fixed, regulated interest is fixed or spans zero or fewer
            // days, and no currency-rate update is requested.
            if (trn.Interests.Rates.RateType == RateType.Fixed && trn.Interests.BrokenBeginningRates.RateType == RateType.Fixed &&
                trn.Interests.BrokenEndRates.RateType == RateType.Fixed 
                && (trn.RegulatedInterests.Rates.RateType == RateType.Fixed || trn.RegulatedInterests.NumberOfDays <= 0) && !updateParams.CurrencyRates)
                return false;

            // Otherwise, one of the four variable rates must appear in the list; for example, a
            // list holding only the transaction's BrokenEndRates.VarRate returns true.
            return updateParams.IndexRates.Count == 0 // check condition as method parameter may be updated - in this case check will not work correctly
              || updateParams.IndexRates.Contains(trn.Interests.Rates.VarRate)
              || updateParams.IndexRates.Contains(trn.Interests.BrokenBeginningRates.VarRate)
              || updateParams.IndexRates.Contains(trn.Interests.BrokenEndRates.VarRate)
              || updateParams.IndexRates.Contains(trn.RegulatedInterests.Rates.VarRate);
        }
    }
}
