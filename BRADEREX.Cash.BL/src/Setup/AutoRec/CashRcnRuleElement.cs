/*
 * Declares cash reconciliation rule elements, with every member coming from the engine's element
 * base bound to CashRcnRule.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.Tools;


	[ClassId("15C322EB-C241-4DA2-9597-D70B58748EBA")]
	[DisplayResource(typeof(SR))]
	public class CashRcnRuleElement : RcnRuleElementBase<CashRcnRule>
	{
	}
}
