/*
 * Maps cash rules through the generic rule map with "RUL". It stores the three discrepancy limit
 * properties under DLIMAMNT, DLIMISPERC and DLIMCUR, matching the process-to-rule map.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using NHibernate.Mapping.ByCode;
	using NHibernate.Mapping.ByCode.Conformist;

	using MiroLin.BL;
	using MiroLin.Tech.BL.RecEngine;
	using BRADEREX.GeneralSetup.BL;

	public class CashRcnRuleNhibMap : RcnRuleBaseNhibMap<CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>
	{
		public CashRcnRuleNhibMap() : base("RUL")
		{
			this.BasePropName(x => x.DiscrAmount, "DLIMAMNT");
			this.BasePropName(x => x.DiscrIsPercentage, "DLIMISPERC");
			this.BasePropName(x => x.DiscrCurrency, "DLIMCUR");
		}
	}
}
