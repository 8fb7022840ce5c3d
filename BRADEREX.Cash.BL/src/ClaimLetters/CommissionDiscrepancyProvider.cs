/*
 * Works out a CommissionDiscrepancy by pairing two CommissionSetup values. One comes from the
 * transaction's nullable SubjectToFees flag. The other comes from the flow code mapped to the
 * account and BTC, followed by a commission rule lookup for that flow code. The BankTransaction
 * overload unpacks the ids and delegates to the overload that takes raw values.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.ClaimLetters
{
    public class CommissionDiscrepancyProvider : ICommissionDiscrepancyProvider, IDiscrepancyProvider<CommissionDiscrepancy>
    {
        private readonly IFlowCodeRepository _flowCodeRepo;
        private readonly ICommissionRuleRepository _commissionRuleRepo;

        public CommissionDiscrepancyProvider(IFlowCodeRepository flowCodeRepo, ICommissionRuleRepository commissionRuleRepo)
        {
            _flowCodeRepo = flowCodeRepo;
            _commissionRuleRepo = commissionRuleRepo;
        }

        public CommissionDiscrepancy GetDiscrepancy(BankTransaction bankTransaction)
        {
            if (bankTransaction == null) throw new ArgumentNullException(nameof(bankTransaction));

            var subjectToFee = bankTransaction.SubjectToFees;
            var accountId = bankTransaction.Account.Id;
            var btcId = bankTransaction.BTC.Id;

            return GetDiscrepancy(subjectToFee, accountId, btcId);
        }

        public CommissionDiscrepancy GetDiscrepancy(bool? subjectToFee, long accountId, short btcId)
        {
            // A null SubjectToFees gives NotCommunicated, true gives NotExempted, and false gives
            // Exempted.
            var bacs = subjectToFee == null
                ? CommissionSetup.NotCommunicated
                : subjectToFee.Value
                    ? CommissionSetup.NotExempted
                    : CommissionSetup.Exempted;

            var sxacs = GetSXACommissionSetup(accountId, btcId);

            return new CommissionDiscrepancy(bacs, sxacs);
        }

        private CommissionSetup GetSXACommissionSetup(long accountId, short btcId)
        {
            // -1 means there is no flow code for this account and BTC, so the derived side counts
            // as not communicated.
            var flowCodeId = _flowCodeRepo.GetFlowCodeIdByBTC(accountId, btcId);
            if (flowCodeId == -1)
            {
                return CommissionSetup.NotCommunicated;
            }

            // Any commission id other than -1 means a rule applies, which gives NotExempted. For
            // example, SubjectToFees false with a rule found gives Exempted against NotExempted,
            // which produces a letter.
            var commissionId = _commissionRuleRepo.TryGetCommissionId(accountId, flowCodeId);
            return commissionId != -1
                ? CommissionSetup.NotExempted
                : CommissionSetup.Exempted;
        }
    }
}
