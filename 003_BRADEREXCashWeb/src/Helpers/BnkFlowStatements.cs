using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Helpers
{
    /// <summary>
    /// Statement lines of the manual reconciliation of cash flows; the id is the EntityId of its filter validator.
    /// </summary>
    [DisplayEntityName("ManRcnStatement", typeof(SR))]
    [ClassId(CLASS_ID)]
    public class ManualRcnBnkFlowStatement : BnkFlowBaseStatement
    {
        public const string CLASS_ID = "4A01C304-C8ED-41C4-984D-8F97D4FC3D2F";
    }

    /// <summary>
    /// Statement lines of the entry search; the id is the EntityId of its filter validator.
    /// </summary>
    [ClassId(CLASS_ID)]
    public class EntrySearchRcnBnkFlowStatement : BnkFlowBaseStatement
    {
        public const string CLASS_ID = "4A01C304-C8ED-41C4-984D-8F97D4FC3D23";

        public virtual RcnTypeExtended ResTp { get; set; }
    }

    /// <summary>
    /// Reconciliation state of a statement line, the result's RcnType widened by proposals and "not reconciled".
    /// </summary>
    public enum RcnTypeExtended : byte
    {
        [Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_Reconciled), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        Reconciliation,
        [Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_Canceled), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        Cancellation,
        [Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_ReconciliationProposal), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        ReconProposition,
        [Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_CancellationProposal), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        CancellProposition,
        [Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_NotReconciled), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        NotReconciled
    }
}
