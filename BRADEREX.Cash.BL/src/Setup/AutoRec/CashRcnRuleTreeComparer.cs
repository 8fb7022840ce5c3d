/*
 * Extends the rule tree comparison so the cash-specific fields take part. After the base
 * configuration, the main group also compares the exceed-amount and fee flags, the amount floor,
 * the copy scheme and the three discrepancy limit properties.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using System;

	using MiroLin.Tech.BL.EntityTree;
	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnRuleTreeComparer : RcnRuleBaseTreeComparer<CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>
	{
		protected override void ConfigureMainGrp(EntityTreeSortGroup<CashRcnRule> mainGrp)
		{
			if (mainGrp == null)
			{
				throw new ArgumentNullException(nameof(mainGrp));
			}

			// The base properties are added first, and the cash properties come after them in the
			// group.
			base.ConfigureMainGrp(mainGrp);

			mainGrp.AddProperty(e => e.ExceedAmount);
			mainGrp.AddProperty(e => e.AmountFloor);
			mainGrp.AddProperty(e => e.GenerateFee);
			mainGrp.AddProperty(e => e.CopyScheme);

			mainGrp.AddProperty(e => e.DiscrCurrency);
			mainGrp.AddProperty(e => e.DiscrAmount);
			mainGrp.AddProperty(e => e.DiscrIsPercentage);
		}
	}
}
