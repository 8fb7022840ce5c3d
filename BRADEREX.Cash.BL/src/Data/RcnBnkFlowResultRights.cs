/*
 * Declares the rights for RcnBnkFlowResult, their order and their binding to the repository.
 * RcnBnkFlowResultRights names the rights node. The comparer places the reconciliation-specific
 * rights among the standard create and update rights before the base rules run.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.BL.Data
{
    [ClassId("BC617226-80BC-447D-91BC-CAEEA84A80FE")]
    public class RcnBnkFlowResultRights : RcnResultRights<RcnBnkFlowResult>
    {
        public override string NodeName
        {
            get { return SR.ReconciliationRights; }
        }
    }

    public class RcnBnkFlowResultRightsComparer : BaseRightsComparer<RcnBnkFlowResultRights>
    {
        protected override void ApplyCustomRule()
        {
            // Each call anchors on the right placed by the call before it, so these five lines
            // must stay in this order to chain the reconciliation, pre-reconciliation and
            // pre-cancel rights after CreateRight.
            InsertAfter(SimpleRight<CreateRecRight>.Inst, SimpleRight<CreateRight>.Inst);
            InsertAfter(SimpleRight<CreatePreRecRight>.Inst, SimpleRight<CreateRecRight>.Inst);
            InsertAfter(SimpleRight<FinishPreRecRight>.Inst, SimpleRight<CreatePreRecRight>.Inst);
            InsertAfter(SimpleRight<CreatePreCancelRight>.Inst, SimpleRight<FinishPreRecRight>.Inst);
            InsertAfter(SimpleRight<FinishPreCancelRight>.Inst, SimpleRight<CreatePreCancelRight>.Inst);

            // Places DeleteRecRight after UpdateRight, separate from the create chain.
            InsertAfter(SimpleRight<DeleteRecRight>.Inst, SimpleRight<UpdateRight>.Inst);

            // Runs only after the custom insertions above.
            base.ApplyCustomRule();
        }
    }

    public class RcnBnkFlowResultRightDef: RepositoryFunctionalRightDef<RcnBnkFlowResult, long, RcnBnkFlowResultRepository, RcnBnkFlowResultRights>
    {
    }
}
