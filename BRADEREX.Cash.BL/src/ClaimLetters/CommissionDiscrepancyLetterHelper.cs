/*
 * Commission variant of the claim letter, supplying its no-data message, subject and opening
 * phrase. It sets no ClaimText, so its models carry no claim text.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class CommissionDiscrepancyLetterHelper : ClaimLetterHelper<CommissionDiscrepancy>
    {
        protected override string NoDataMessage => SR.CommissionDiscrepancyNoData;
        protected override string Subject => SR.Fees;
        protected override string FirstPhrase => SR.CommissionDiscrepancyFirstPhrase;

        public CommissionDiscrepancyLetterHelper(IReadOnlyCollection<BankTransaction> bankTransactions)
            : base(bankTransactions)
        {
        }
    }
}
