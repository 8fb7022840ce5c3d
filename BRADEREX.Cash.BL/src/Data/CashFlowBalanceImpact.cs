/*
 * Defines the cash-flow balance-impact entity. It extends the generic cash balance-impact base
 * with Account2Cash, CashFlowBalanceImpactOrigin, CashFlowStatus and BalTypeCashCf, and adds flow
 * and budget code references.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	[DisplayResource(typeof (SR))]
	[ClassId("{850AE27B-51BC-4203-B60F-5077B69C66AF}")]
	[EntityCategory(typeof (BalanceCategoryCash), EntityUsage.AllPossible, true, 100)]
	public class CashFlowBalanceImpact : BalanceImpactCashBase<Account2Cash, CashFlowBalanceImpactOrigin, CashFlowStatus, BalTypeCashCf>
	{
		/// <summary>
		/// Virtual so that NHibernate can proxy the reference, both here and on BudgetCode.
		/// </summary>
		public virtual FlowCode FlowCode { get; set; }
		public virtual BudgetCode BudgetCode { get; set; }
	}
}
