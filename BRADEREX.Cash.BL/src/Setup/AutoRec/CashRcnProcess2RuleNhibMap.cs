/*
 * Maps process-to-rule links through the base map with "CPRCS2RUL". It stores the three
 * discrepancy limit properties under DLIMAMNT, DLIMISPERC and DLIMCUR, the same names the rule map
 * uses.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL;
	using MiroLin.Tech.BL.RecEngine;
	using BRADEREX.GeneralSetup.BL;

	public class CashRcnProcess2RuleNhibMap : RcnProc2RuleBaseNhibMap<CashRcnProcess2Rule, CashRcnProcess, CashRcnRule>
	{
		public CashRcnProcess2RuleNhibMap() : base("CPRCS2RUL")
		{
			this.BasePropName(x => x.DiscrAmount, "DLIMAMNT");
			this.BasePropName(x => x.DiscrIsPercentage, "DLIMISPERC");
			this.BasePropName(x => x.DiscrCurrency, "DLIMCUR");
		}
	}
}
