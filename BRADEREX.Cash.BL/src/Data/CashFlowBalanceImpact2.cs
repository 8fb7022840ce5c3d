/*
 * Defines the second cash-flow balance-impact entity. Its base class takes no origin type, and it
 * adds no flow or budget codes; CashFlowBalanceImpact2NhibMap maps it to BALI_CF2.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;

namespace BRADEREX.Cash.BL.Data
{
	[DisplayResource(typeof (SR))]
	[EntityCategory(typeof (BalanceCategoryCash), EntityUsage.AllPossible, true, 100)]
	public class CashFlowBalanceImpact2 : BalanceImpactCashBase2<Account2Cash, CashFlowStatus, BalTypeCashCf>
	{

	}
}
