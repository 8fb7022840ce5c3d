/*
 * Maps cash rule elements using the generic element base map unchanged.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnRuleElementNhibMap : RcnRuleElementBaseNhibMap<CashRcnRuleElement, CashRcnRule>
	{
	}
}
