/*
 * Validates cash rules. The copy scheme must always be set. For Explicit rules with a nonzero
 * discrepancy amount, a fixed amount needs a currency and the amount cannot be negative.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using BRADEREX.GeneralSetup.BL;

	using NHibernate.Validator.Engine;

	using MiroLin.Tech.BL.RecEngine;

	public class CashRcnRuleValidator : RcnRuleBaseValidator<CashRcnRule, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>
	{
		public CashRcnRuleValidator()
		{
			this.Define(x => x.CopyScheme).NotNullable();

			this.ValidateInstance.By((rule, validationContext) =>
			{
				bool result = true;

				// Paramaters rules skip these checks because their limit comes from the process
				// link, and a zero amount skips them too. A fixed -5 with no currency fails both
				// checks and gets two errors.
				if (rule.StatementRelation == StatementRelation.Explicit
					&& rule.DiscrAmount != decimal.Zero)
				{
					if (rule.DiscrCurrency == null && !rule.DiscrIsPercentage)
					{
						result = false;
						validationContext.AddInvalid<CashRcnRule, object>(BRADEREX.Cash.BL.SR.Val_CurShouldBeDefined, r => r.DiscrCurrency);
					}
					
					if (rule.DiscrAmount < 0)
					{
						result = false;
						validationContext.AddInvalid<CashRcnRule, object>(BRADEREX.Cash.BL.SR.Val_DiscrShouldBeGreaterThan0, r => r.DiscrAmount);
					}
				}

				return result;
			});
		}
	}
}
