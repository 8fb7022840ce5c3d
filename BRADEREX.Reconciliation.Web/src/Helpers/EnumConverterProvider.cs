/*
 * Two enums for display, each member tied to a localized name through a Display attribute with a
 * resource type. EntriesToSearch numbers its members 1 to 3, so no member has the default value
 * zero.
 */
using BRADEREX.Reconciliation.BL.Data;
using FastEnumUtility;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Reconciliation.Web.Helpers {
	public enum EntriesToSearch {
		[Display(Name = nameof(SR.BnkStatements), ResourceType = typeof(SR))]
		BnkStatement = 1,
		[Display(Name = nameof(SR.GlStatements), ResourceType = typeof(SR))]
		GlEntry = 2,
		[Display(Name = nameof(MiroLin.Tech.BL.SR.Both), ResourceType = typeof(MiroLin.Tech.BL.SR))]
		Both = 3,
	}
	/// <summary>
	/// Backed by byte and numbered 0 to 4 in declaration order, while the Display Order values set
	/// a different display sequence: NotReconciled, ReconProposition, Reconciliation,
	/// CancellProposition, Cancellation. Changing the declaration order changes the stored numbers
	/// but not the displayed order.
	/// </summary>
	public enum RcnTypeExtended : byte {
		[Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_Reconciled), ResourceType = typeof(MiroLin.Tech.BL.SR), Order = 2)]
		Reconciliation,
		[Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_Canceled), ResourceType = typeof(MiroLin.Tech.BL.SR), Order = 4)]
		Cancellation,
		[Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_ReconciliationProposal), ResourceType = typeof(MiroLin.Tech.BL.SR), Order = 1)]
		ReconProposition,
		[Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_CancellationProposal), ResourceType = typeof(MiroLin.Tech.BL.SR), Order = 3)]
		CancellProposition,
		[Display(Name = nameof(MiroLin.Tech.BL.SR.ReconciledEntityState_NotReconciled), ResourceType = typeof(MiroLin.Tech.BL.SR), Order = 0)]
		NotReconciled
	}
}
