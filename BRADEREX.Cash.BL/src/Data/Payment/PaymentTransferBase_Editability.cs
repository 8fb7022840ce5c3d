/*
 * Configures field editability for payment transfers on top of the inherited cash-flow-generator
 * rules. Three read-only rules are chained. The first covers every field when IsEditable returns
 * false. The second covers the applied rate and quotation place once any cash flow is actual. The
 * third covers the debited account once an actual cash flow uses that account.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL.Validation.Editability;
using System.Linq;
using System.Security.Permissions;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public abstract class PaymentTransferBase_Editability<T, TParticipants, TProperties>
        : TransactionCashFlowsGenerator_Editability<T, PaymentTransferGeneralInfo, TParticipants, TProperties, TransactionAdditionalInfo, CashTransactionType>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants: PaymentTransferBaseParticipants, new()
        where TProperties: PaymentTransferBaseProperties, new()
    {
        protected override IEntityEditabilityBuilderInitial<T> Configure()
        {
            // The rules are appended to the base configuration, so the inherited rules still hold
            // and these only add read-only conditions, each with its own explanation message.
            return base.Configure()
                .SetRule2BeReadOnly(Term(t => !t.IsEditable())).ApplyAlways().ForAllFields().WithExplainMessage(PaymentTransferBase.GetNonEditableMessage())
                .SetRule2BeReadOnly(Term(t => t.CashFlows.Any(f => f.Status == CashFlowStatus.Actual))).ApplyAlways()
                .ForFields(t => t.Properties.AppliedRate, t => t.Properties.QP).WithExplainMessage(SR.TransactionCashFlowIsActual)
                .SetRule2BeReadOnly(Term( t => t.CashFlows.Any(f => f.Status == CashFlowStatus.Actual && f.Account == t.Participants.AccToDb))).ApplyAlways()
                .ForFields(t => t.Participants.AccToDb).WithExplainMessage(SR.TransactionCashFlowIsActual);
        }
    }
}
