/*
 * Makes six core fields of a balancing transfer view model read-only once any of its cash flows
 * has Actual status, adding that rule to the inherited payment-transfer editability rules.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferVM_Editability : PaymentTransferBase_Editability<BalancingTransferVM, BalancingTransferParticipants, BalancingTransferProperties>
    {
        /// <summary>
        /// An empty CashFlows collection, or one with no Actual entries, leaves these six fields
        /// editable because Any then returns false.
        /// </summary>
        protected override IEntityEditabilityBuilderInitial<BalancingTransferVM> Configure()
        {
            // Adds to the base rules rather than replacing them.
            return base.Configure()
                       .SetRule2BeReadOnly(Term(t => t.CashFlows.Any(f => f.Status == BRADEREX.Cash.BL.Data.CashFlowStatus.Actual)), 0).ApplyAlways()
                           .ForFields(t => t.TrnCcy, t => t.TrnAmount, t => t.TrnDate, t => t.GeneralInfo.Type, t => t.QP, t => t.AppliedRate)
                           .WithExplainMessage(SR.TransactionCashFlowIsActual);

        }
    }
}
