/*
 * Extends the shared payment transfer editability rules for balancing transfers with one more: the
 * debit and credit accounts lock as soon as the transfer has an Actual cash flow, and the user
 * sees an explanation message.
 */
using MiroLin.BL.Validation.Editability;
using MiroLin.BL.Validation;
using MiroLin.BL.NhibTune;
using MiroLin.BL;
using MiroLin.BL.XEye;
using System.Linq.Expressions;
using System.Linq;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Intercompany;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransfer_Editability : PaymentTransferBase_Editability
        <BalancingTransfer
        , BalancingTransferParticipants
        , BalancingTransferProperties
        >
    {
        /// <summary>
        /// Starts from base.Configure(), so every shared payment transfer rule stays in force and
        /// this lock is chained after them.
        /// </summary>
        protected override IEntityEditabilityBuilderInitial<BalancingTransfer> Configure()
        {
            // Once any cash flow is Actual, both accounts become read-only in every state. Rule
            // priority is 0.
            return base.Configure()
                .SetRule2BeReadOnly(this.Term(t => t.CashFlows.Any(f => f.Status == CashFlowStatus.Actual)), 0)
                  .ApplyAlways()
                  .ForFields(t => t.Participants.AccToCr, t => t.Participants.AccToDb)
                  .WithExplainMessage(SR.TransactionCashFlowIsActual);
        }
    }
}
