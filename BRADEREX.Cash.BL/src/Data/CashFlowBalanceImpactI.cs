/*
 * An empty subclass of CashFlowBalanceImpact with its own class id. GlBalanceImpactINhibMap maps
 * it to its own table, and the Cf processing base uses it as its row type.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	[DisplayResource(typeof (SR))]
	[ClassId("3714FA5E-901A-4F60-90B0-323451FB0FE8")]
	[EntityCategory(typeof (BalanceCategoryCash), EntityUsage.AllPossible, true, 100)]
	public class CashFlowBalanceImpactI : CashFlowBalanceImpact
	{
	}
}
