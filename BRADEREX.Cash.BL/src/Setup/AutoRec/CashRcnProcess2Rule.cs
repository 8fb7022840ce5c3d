/*
 * Links a cash reconciliation process to a rule and carries the link's own discrepancy limit, made
 * of an amount, its currency and a percentage flag, plus a fee flag. CashRcnPrm reads this limit
 * instead of the rule's when the rule's statement relation is Paramaters. The attribute on
 * DiscrAmount ties the amount to DiscrCurrency.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL.Attributes;
	using MiroLin.BL.Localization;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.Tools;

	using BRADEREX.GeneralSetup.BL;
	using BRADEREX.Cash.BL.Modularity;
	using MiroLin.BL.EntityUsage;

	[ClassId("50E8040F-FE6A-4483-94EB-5E7A79CDD5F2")]
	[DisplayResource(typeof(SR))]
	[EntityCategory(typeof(SetupRecCategoryCash), EntityUsage.None, false, 100)]
	public class CashRcnProcess2Rule : RcnProc2RuleBase<CashRcnProcess, CashRcnRule>,
		IIntCashDiscrLimWithCur
	{
		public virtual Currency DiscrCurrency { get; set; }

		[AmountForCurrency(nameof(DiscrCurrency))]
		public virtual decimal DiscrAmount { get; set; }

		public virtual bool DiscrIsPercentage { get; set; }

		public virtual bool GenerateFee { get; set; }
	}
}
