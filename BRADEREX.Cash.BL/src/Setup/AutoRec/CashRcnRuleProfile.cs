/*
 * Supplies the cash rule profile, using the generic rule profile with the cash entity types.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using BRADEREX.GeneralSetup.BL;

	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnRuleProfile : RcnRuleBaseProfile<CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>
	{
	}
}
