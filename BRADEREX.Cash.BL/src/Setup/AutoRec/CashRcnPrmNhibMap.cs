/*
 * Maps reconciliation parameters through the shared base map, passing "RUL_PRM".
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnPrmNhibMap : RcnRuleParamBaseNhibMap<CashRcnPrm, CashRcnRule>
	{
		public CashRcnPrmNhibMap()
				: base("RUL_PRM")
		{
		}
	}
}
