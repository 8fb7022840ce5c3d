/*
 * An empty subclass of CashFlowBalanceImpact2 with its own class id. GlBalanceImpact2INhibMap maps
 * it to a separate table, and the Cf2 processing base uses it as its row type.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.Data
{
	[DisplayResource(typeof (SR))]
	[ClassId("4677F293-5946-4ED2-9023-B71BC4818550")]
	[EntityCategory(typeof (BalanceCategoryCash), EntityUsage.AllPossible, true, 100)]
	public class CashFlowBalanceImpact2I : CashFlowBalanceImpact2
	{

	}
}
