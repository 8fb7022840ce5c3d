/*
 * Registers the batch-grouped view of payment transfers under applicability Id "3". It binds the
 * generic base to the transfer types and to the counterparty account types, and the constructor
 * forwards the path suffix.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Payment
{
    [ViewApplicability(Id = "3")]
    public class ViewPaymentTransferGroupedByBatch : ViewPaymentTransferBaseGroupedByBatch<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties,
        CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP>
    {
        public ViewPaymentTransferGroupedByBatch(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }
}
