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

        // The search's own conditions (which entries, their groups, both sides' amounts, flags and texts).
        public virtual EntriesToSearch EntriesToSearch { get; set; }
        public virtual BRADEREX.Cash.BL.Data.CashFlowStatus Status { get; set; }
        public virtual BRADEREX.GeneralSetup.BL.AccountGroup AccountGroup { get; set; }
        public virtual BRADEREX.GeneralSetup.BL.CompanyGroup CompanyGroup { get; set; }
        public virtual BRADEREX.GeneralSetup.BL.BankGroup BankGroup { get; set; }
        public virtual decimal TrnAmount { get; set; }
        public virtual bool BnkIsDebit { get; set; }
        public virtual bool FlowIsDebit { get; set; }
        public virtual string BnkDescription { get; set; }
        public virtual string BnkChequeNB { get; set; }
        public virtual string FlowDescription { get; set; }
        public virtual string FlowReference { get; set; }
    }

    /// <summary>The entries the entry search looks in: bank transactions, cash flows or both (the OR of the two).</summary>
    public enum EntriesToSearch
    {
        [Display(Name = nameof(SR.BnkTransactions), ResourceType = typeof(SR))]
        BankTransactions = 1,
        [Display(Name = nameof(BRADEREX.Cash.BL.SR.CashFlows), ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        CashFlows = 2,
        [Display(Name = nameof(MiroLin.Tech.BL.SR.Both), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        Both = 3,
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
