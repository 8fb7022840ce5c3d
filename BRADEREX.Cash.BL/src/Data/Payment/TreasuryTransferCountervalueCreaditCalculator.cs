/*
 * Credit-side countervalue calculator that reuses the base conversion routine but aims it at the
 * credit account and at Properties.CntrvAmountCre. It reads and writes that amount and reports the
 * property paths of the amount and the account. Only IsCurrencyConversionNeeded compares
 * currencies itself; the rest overrides which account and amount the base works on.
 */
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.Payment
{
    internal class TreasuryTransferCountervalueCreaditCalculator : PaymentTransferBaseCountervalueCalculator<
        BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties,
        GeneralSetup.BL.AccountBaseCompany, Setup.Account2Cash, GeneralSetup.BL.BankAccountIdentifierC>
    {
        public TreasuryTransferCountervalueCreaditCalculator(BalancingTransfer source)
            : base(source)
        {
        }

        public static void SetRateProperties(
            BalancingTransfer source, bool isTransient,
            IList<string> dirtyProperties, bool isDebit = true)
            => new TreasuryTransferCountervalueCreaditCalculator(source).SetRateProperties(
                isTransient, dirtyProperties, isDebit);

        /// <summary>The credit side converts into the credit account's currency, with its rounding.</summary>
        protected override GeneralSetup.BL.AccountBaseCompany GetAccountImpl()
            => (GeneralSetup.BL.AccountBaseCompany)Source.Participants.AccToCr?.Master?.GetUnproxied();

        protected override string GetAccountNameImpl() => PARTICIPANTS + "AccToCr";

        protected override decimal GetCountervalueAmountImpl() => Source.Properties.CntrvAmountCre;

        protected override string GetCountervalueAmountNameImpl() => "Properties.CntrvAmountCre";

        protected override void SetCountervalueAmountImpl(decimal value)
            => Source.Properties.CntrvAmountCre = value;

        protected override bool IsCurrencyConversionNeeded()
        {
	        // Ids are compared as nullable values. With both the account and the transaction in
	        // EUR, the result is false. With no credit account and a transaction currency that has
	        // an id, the result is true. When both ids are null, the result is false.
	        var accountCurrencyId = Source.Participants.AccToCr?.Master?.Currency?.Id;
	        var trnCurrencyId = TrnCcy?.Id;
	        return accountCurrencyId != trnCurrencyId;
        }
    }
}
