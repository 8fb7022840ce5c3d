/*
 * Builds a ValueDateDiscrepancy by computing an expected value date from the flow code of the
 * account and BTC and from the availability conditions for that flow code. When no flow code is
 * found, the discrepancy is built without an expected date, which marks it as not communicated.
 * The BankTransaction overload extracts the ids and dates and calls the overload that takes raw
 * values.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class ValueDateDiscrepancyProvider : IValueDateDiscrepancyProvider, IDiscrepancyProvider<ValueDateDiscrepancy>
    {
        private readonly IFlowCodeRepository _flowCodeRepo;
        private readonly IAvailabilityConditionRepository _availabilityConditionRepo;

        public ValueDateDiscrepancyProvider(
            IFlowCodeRepository flowCodeRepo, 
            IAvailabilityConditionRepository availabilityConditionRepo)
        {
            _flowCodeRepo = flowCodeRepo;
            _availabilityConditionRepo = availabilityConditionRepo;
        }

        /// <summary>
        /// This method takes the transaction date before the value date. The ValueDateDiscrepancy
        /// constructors take the value date first.
        /// </summary>
        public ValueDateDiscrepancy GetDiscrepancy(long accountId, short btcId, DateTime transactionDate, DateTime valueDate)
        {
            if (TryGetSXAValueDate(accountId, btcId, transactionDate, out DateTime sxaValueDate))
            {
                return new ValueDateDiscrepancy(valueDate, sxaValueDate, transactionDate);
            }
            return new ValueDateDiscrepancy(valueDate, transactionDate);
        }

        public ValueDateDiscrepancy GetDiscrepancy(BankTransaction bankTransaction)
        {
            if (bankTransaction == null) throw new ArgumentNullException(nameof(bankTransaction));

            var accountId = bankTransaction.Account.Id;
            var btcId = bankTransaction.BTC.Id;
            var transactionDate = bankTransaction.TrnDate;
            var valueDate = bankTransaction.ValueDate;

            return GetDiscrepancy(accountId, btcId, transactionDate, valueDate);
        }

        private bool TryGetSXAValueDate(long accountId, short btcId, DateTime transactionDate, out DateTime valueDate)
        {
            // -1 means there is no flow code. valueDate is then default and must not be used.
            var fcId = _flowCodeRepo.GetFlowCodeIdByBTC(accountId, btcId);
            if (fcId == -1)
            {
                valueDate = default(DateTime);
                return false;
            }

            // The expected value date is derived from the transaction date under the flow code's
            // availability conditions for this account.
            valueDate = _availabilityConditionRepo.GetValueDate(transactionDate, fcId, accountId);
            return true;
        }
    }
}
