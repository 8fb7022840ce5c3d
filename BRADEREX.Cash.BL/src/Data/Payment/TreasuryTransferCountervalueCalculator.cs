/*
 * Debit-side countervalue calculator for balancing transfers that keeps all conversion logic in
 * the generic base. The static SetRateProperties builds a calculator for one transfer and runs the
 * base routine, passing isDebit through, which is true by default.
 */
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Data.Payment
{
    internal class TreasuryTransferCountervalueCalculator : PaymentTransferBaseCountervalueCalculator<
        BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties, 
        GeneralSetup.BL.AccountBaseCompany, Setup.Account2Cash, GeneralSetup.BL.BankAccountIdentifierC>
    {
        public TreasuryTransferCountervalueCalculator(BalancingTransfer source) : base(source)
        {
        }

        public static void SetRateProperties(BalancingTransfer source, bool isTransient,
	        IList<string> dirtyProperties, bool isDebit = true)
            => new TreasuryTransferCountervalueCalculator(source).SetRateProperties(
	            isTransient, dirtyProperties, isDebit);
    }
}
