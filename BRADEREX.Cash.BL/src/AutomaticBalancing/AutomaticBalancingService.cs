/*
 * Turns per-account proposal amounts into balancing transfers against one pivot account. The first
 * Balance overload asks the proposal amount service for amounts using the settings' balancing type
 * and cash-flow statuses, then hands the resulting dictionary to the second overload. That
 * overload builds one transfer per non-zero amount, and the sign picks the direction. A positive
 * amount debits the pivot and credits the account. A negative amount debits the account and
 * credits the pivot. Each transfer takes its transaction type, intercompany flag and origin from
 * Settings.
 */
using Castle.Core.Internal;
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public class AutomaticBalancingService: IAutomaticBalancingService
    {
        private readonly IProposalAmountService _proposalAmountService;

        public AutomaticBalancingSettings Settings { get; }

        public ResetTermsSettings ResetTermSettings { get; }

        public AutomaticBalancingService(
            IProposalAmountService proposalAmountService, 
            AutomaticBalancingSettings settings)
        {
            _proposalAmountService = proposalAmountService;
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
            // Starts with default values: every flag false and Roundup null.
            ResetTermSettings = new ResetTermsSettings();
        }

        public IList<BalancingTransfer> Balance(
            Account2Cash pivotAccount,
            IReadOnlyCollection<Account2Cash> accounts,
            DateTime date)
        {
            var proposals = _proposalAmountService.GetProposalAmounts(
                accounts,
                date,
                Settings.BalType,
                Settings.CashFlowStatuses);

            return Balance(pivotAccount, proposals, date);
        }

        /// <summary>
        /// Transfers come out in the dictionary's enumeration order, and zero amounts are dropped.
        /// Passing a null pivotAccount does not throw here.
        /// </summary>
        public IList<BalancingTransfer> Balance(
            Account2Cash pivotAccount,
            IReadOnlyDictionary<Account2Cash, decimal> proposals,
            DateTime date)
        {
            if (proposals == null)
            {
                throw new ArgumentNullException(nameof(proposals));
            }

            var transfers = new List<BalancingTransfer>();
            foreach (var proposal in proposals)
            {
                var transfer = CreateTransfer(proposal.Key, pivotAccount, proposal.Value, date);
                if (transfer != null)
                {
                    transfers.Add(transfer);
                }
            }

            return transfers;
        }

        /// <summary>
        /// Examples: +300 makes the pivot the debited account and the listed account the credited
        /// one; -300 reverses them; 0 returns null, so no transfer is made.
        /// </summary>
        private BalancingTransfer CreateTransfer(
            Account2Cash account,
            Account2Cash pivotAccount,
            decimal proposalAmount,
            DateTime date)
        {
            if (proposalAmount > 0)
            {
                return CreateTransfer(proposalAmount, pivotAccount, account, date);
            }

            if (proposalAmount < 0)
            {
                return CreateTransfer(proposalAmount, account, pivotAccount, date);
            }

            return null;
        }

        private BalancingTransfer CreateTransfer(
            decimal amount, 
            Account2Cash accToDebit, 
            Account2Cash accToCredit, 
            DateTime date)
        {
            var transfer = new BalancingTransfer();

            var transaction = Settings.Transaction;

            transfer.Participants.AccToCr = accToCredit;
            transfer.Participants.AccToDb = accToDebit;
            transfer.GeneralInfo.Type = transaction;
            // The direction is already fixed by the participants, so every amount field holds the
            // magnitude; -300 and +300 both become 300.
            transfer.Properties.TrnAmount = Math.Abs(amount);
            transfer.Properties.CntrvAmount = Math.Abs(amount);
            transfer.Properties.CntrvAmountCre = Math.Abs(amount);
            transfer.Properties.TrnDate = date;
            // The currency comes from whichever account is debited, so for a positive proposal it
            // is the pivot's currency.
            transfer.Properties.TrnCcy = accToDebit.Master.Currency;
            transfer.Properties.CreateInterco = Settings.CreateInterco;
            transfer.Properties.Origin = new PaymentTransferCashFlowOrigin(new AutomaticBalancingOrigin());

            return transfer;
        }
    }
}
