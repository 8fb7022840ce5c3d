/*
 * Validates reconciliation parameters purely through the shared parameter validator, adding no
 * rules.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnPrmValidator : RcnRuleParamBaseValidator<CashRcnPrm, CashRcnRule>
	{
	}
}
