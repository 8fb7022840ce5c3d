/*
 * Makes every field of a CashFlowWithSepa read-only, with an explaining message, when its master
 * has a reconciliation-type result and no reconciliation context is active; inside that context
 * the fields stay editable.
 */
using System.Linq;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    public class CashFlowWithSepaEditability : EntityEditabilityBuilder<CashFlowWithSepa>
    {
        protected override IEntityEditabilityBuilderInitial<CashFlowWithSepa> Configure()
        {
            return SetRule2BeReadOnly(Term(t => !t.Master.IsReconciliationContextActive() &&
                                                t.Master.Results.Any(r => r.Result.ResTp == RcnType.Reconciliation)), 0).ApplyAlways().ForAllFields().WithExplainMessage(SR.ValidationErrUpdateReconciledSt);
        }
    }
}
