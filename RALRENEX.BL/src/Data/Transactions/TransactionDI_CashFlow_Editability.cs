/*
 * Builds the editability rules for cash flows. Rule 1 makes Description and Reference read-only on
 * unreconciled cash flows whose generator is a DI transaction. Rule 2 decides when Status is
 * read-only, falling back to the general cash-flow status rule for other generators or a missing
 * account. Neither rule applies while a reconciliation context is active.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Validation.Editability;
using static MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState;
using static MiroLin.Tech.BL.RecEngine.RcnStatementEx;
using static BRADEREX.Cash.BL.Data.CashFlowRecEditability;


namespace RALRENEX.BL.Data.Transactions
{
    public class TransactionDI_CashFlow_Editability: EntityEditabilityBuilder<CashFlow>
    {
        protected override IEntityEditabilityBuilderInitial<CashFlow> Configure()
        {
            return 
                SetRule2BeReadOnly(Term(t => IsDiTrnCashFlow(t, cf => cf.Generator is ITransactionDI && cf.RecState == NotReconciled)), 1)
                    .ApplyAlways()
                        .ForFields(t => t.Description, 
                            t => t.Reference)
                        .WithExplainMessage(BRADEREX.Cash.BL.SR.ValidationErrUpdateReconciledSt)
                    .SetRule2BeReadOnly(Term(t => 
                        {
                        // During reconciliation, the status stays editable.
                        if (t.IsReconciliationContextActive())
                            return false;
                        
                        if (!(t.Generator is ITransactionDI))
                            return CashFlowStatusIsReadonlyRule(t);

                        if(t.Account == null)
                            return CashFlowStatusIsReadonlyRule(t);
                        // A DI transaction cash flow on a non-interco account keeps its status
                        // editable.
                        if (!t.Account.Master.IsInterco)
                            return false;
                        var pContext = IocContainer.Get<IOprnContext>();
                        var isInitialized = pContext.IsContextActive(TransactionCreationContext.Renegotiation);
                        // An interco cash flow locks its status only when its generator also has a
                        // non-interco cash flow and no renegotiation context is active; an
                        // all-interco transaction therefore leaves the status editable.
                        return t.Generator.CashFlows.Any(x => !x.Account.Master.IsInterco) && !isInitialized;
                        }), 2)
                    .ApplyAlways()
                    .ForFields(t => t.Status)
                    .WithExplainMessage(BRADEREX.Cash.BL.SR.ValidationErrUpdateReconciledSt);
        }
        /// <summary>
        /// Checks the shared preconditions, namely no active reconciliation context and a generator
        /// being present, before evaluating the supplied predicate.
        /// </summary>
        internal static bool IsDiTrnCashFlow(CashFlow t, Func<CashFlow, bool> isReadOnly)
        {
            return !t.IsReconciliationContextActive() 
                   && t.Generator != null 
                   && isReadOnly(t);
        }
    }
}
