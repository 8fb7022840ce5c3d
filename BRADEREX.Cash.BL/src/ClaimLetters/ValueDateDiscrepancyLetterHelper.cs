/*
 * Value-date variant of the claim letter. It adds a ClaimText that fills a localized template with
 * the SXA spread, the bank spread and their difference.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class ValueDateDiscrepancyLetterHelper : ClaimLetterHelper<ValueDateDiscrepancy>
    {
        protected override string NoDataMessage => SR.ValueDateDiscrepancyNoData;
        protected override string Subject => SR.ValueDate;
        protected override string FirstPhrase => SR.ValueDateDiscrepancyFirstPhrase;

        public ValueDateDiscrepancyLetterHelper(IReadOnlyCollection<BankTransaction> bankTransactions)
            :base(bankTransactions)
        {
            // The argument order fixes placeholders 0, 1 and 2 of
            // SR.ValueDateDiscrepancyClaimText. The delegate runs only when models are mapped.
            ClaimText = discr => string.Format(
                Cult.Inv(), 
                SR.ValueDateDiscrepancyClaimText, 
                discr.FormattedSXAVDS,
                discr.FormattedBAVDS,
                discr.FormattedVDD);
        }
    }
}
