/*
 * Adds a commission discrepancy lookup by a nullable subject-to-fee flag, account id and btcId.
 */
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public interface ICommissionDiscrepancyProvider : IDiscrepancyProvider<CommissionDiscrepancy>
    {
        CommissionDiscrepancy GetDiscrepancy(bool? subjectToFee, long accountId, short btcId);
    }
}
