/*
 * Adds an instance rule on top of the base rule validator that checks discrepancy settings on
 * explicit rules and reports each failure against the offending property.
 */
using System.Linq.Expressions;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Setup
{
	public class RcnRuleValidator :
		RcnRuleBaseValidator<RcnRule, RcnPrm
		, RcnRuleElement, RcnProcess, RcnProcess2Rule>
	{
		public RcnRuleValidator()
			: base()
		{
			ValidateInstance.By(
				(rule, validationContext) =>
				{
					var result = true;
					// Both checks run only for Explicit rules with a nonzero amount; a zero amount
					// skips them, so a missing currency is then accepted.
					if (rule.StatementRelation == StatementRelation.Explicit
						&& rule.DiscrAmount != 0m)
					{
						if (rule.DiscrCurrency == null
							&& rule.DiscrIsPercentage == false)
						{
							result = false;
							validationContext.AddInvalid<RcnRule,
								BRADEREX.GeneralSetup.BL.Currency>
								(SR.Val_CurShouldBeDefined,
								r => r.DiscrCurrency);
						}

						// Checked independently of the currency check, so an amount of -5 with no
						// currency and no percentage reports two errors.
						if (rule.DiscrAmount < 0m)
						{
							result = false;
							validationContext.AddInvalid<RcnRule, decimal>(
							   SR.Val_DiscrShouldBeGreaterThan0, r => r.DiscrAmount);
						}
					}

					return result;
				});
		}
	}
}
