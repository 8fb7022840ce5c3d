/*
 * Extends the base editability rules for payment transfers, so that the company field becomes
 * read-only once any cash flow on the debit account is Actual, with an explaining message.
 */
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using JetBrains.Annotations;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransfer_Editability : PaymentTransferBase_Editability<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        protected override IEntityEditabilityBuilderInitial<PaymentTransfer> Configure()
        {
            // One Actual cash flow on AccToDb locks InPrty, but Actual flows on other accounts do
            // not. ApplyAlways makes the rule apply always.
            return base.Configure()
                .SetRule2BeReadOnly(Term(t => t.CashFlows.Any(f => f.Status == CashFlowStatus.Actual && f.Account == t.Participants.AccToDb)), 0)
                .ApplyAlways()
                .ForFields(t => t.Participants.InPrty)
                .WithExplainMessage(SR.TransactionCashFlowIsActual);

        }
    }
}
