/*
 * Sets how process-to-rule links are ordered in an entity tree. The base main sort group is
 * extended with the discrepancy currency, amount and percentage flag.
 */
using System;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	public class CashRcnProcess2RuleTreeComparer : RcnProc2RuleBaseTreeComparer<
		CashRcnProcess2Rule, CashRcnProcess, CashRcnRule>
	{
		protected override void ConfigureMainGrp(EntityTreeSortGroup<CashRcnProcess2Rule> mainGrp)
		{
			// The check comes before the base call, so a null group fails here.
			if(mainGrp == null)
				throw new ArgumentNullException("mainGrp");

			base.ConfigureMainGrp(mainGrp);

			// These three are appended after the base properties, in this order.
			mainGrp.AddProperty(e => e.DiscrCurrency);
			mainGrp.AddProperty(e => e.DiscrAmount);
			mainGrp.AddProperty(e => e.DiscrIsPercentage);
		}
	}
}
