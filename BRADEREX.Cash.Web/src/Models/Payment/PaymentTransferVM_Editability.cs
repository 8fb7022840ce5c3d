/*
 * Extends the base transfer editability rules with one more. Once any cash flow of the transfer is
 * actual, the currency, amount, date, type, QP and applied rate become read-only, and an
 * explanation message is shown.
 */
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferVM_Editability : PaymentTransferBase_Editability<PaymentTransferVM,
        PaymentTransferParticipants, PaymentTransferProperties>
    {
        protected override MiroLin.BL.Validation.Editability.IEntityEditabilityBuilderInitial<PaymentTransferVM
        > Configure()
        {
            // With no cash flows, Any returns false, so this rule leaves the fields editable.
            return base.Configure()
                .SetRule2BeReadOnly(Term((PaymentTransferVM t) => t.CashFlows.Any(f => f.Status == CashFlowStatus.Actual)))
                .ApplyAlways()
                .ForFields(t => t.TrnCcy,
                   t => t.TrnAmount,
                    t => t.TrnDate,
                    t => t.GeneralInfo.Type,
                    t => t.QP,
                    t => t.AppliedRate)
                .WithExplainMessage(SR.TransactionCashFlowIsActual);
        }
    }
}
