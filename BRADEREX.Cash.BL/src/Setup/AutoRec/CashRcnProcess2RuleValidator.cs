/*
 * Checks a process-to-rule link's discrepancy settings. They are checked only when the rule's
 * StatementRelation is Paramaters and DiscrAmount is not zero.
 */
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	public class CashRcnProcess2RuleValidator : ValidationDefEx<CashRcnProcess2Rule>
	{
		/// <summary>
		/// Rule must be set; a link without one is refused on it, and the instance check passes it.
		/// </summary>
		public CashRcnProcess2RuleValidator()
		{
			Define(x => x.Rule).NotNullable();

            ValidateInstance.By(delegate (CashRcnProcess2Rule p2rule, IConstraintValidatorContext validationContext)
            {
                bool isValid = true;

                // An amount of 0 skips both checks, whatever the currency or percentage flag.
                if (p2rule.Rule?.StatementRelation == StatementRelation.Paramaters && p2rule.DiscrAmount != 0)
				{
					// A fixed amount needs a currency, but a percentage does not. For example,
					// amount 5 with no currency and no percentage fails here.
					if (p2rule.DiscrCurrency == null && !p2rule.DiscrIsPercentage)
					{
						isValid = false;
						validationContext.AddInvalid<CashRcnProcess2Rule, GeneralSetup.BL.Currency>(SR.Val_CurShouldBeDefined, r => r.DiscrCurrency);
					}

					// Runs independently of the currency check, so amount -3 with no currency and
					// no percentage reports both errors.
					if (p2rule.DiscrAmount < 0)
					{
						isValid = false;
						validationContext.AddInvalid<CashRcnProcess2Rule, decimal>(SR.Val_DiscrShouldBeGreaterThan0, r => r.DiscrAmount);
					}
				}

                return isValid;
            });
        }
    }
}
