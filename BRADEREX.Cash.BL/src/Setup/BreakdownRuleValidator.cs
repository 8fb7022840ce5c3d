/*
 * Validates BreakdownRule: Code must be unique and non-empty, RlSteps non-empty, step percentages
 * must total exactly 100, and no step may be 0.
 */
using System.Linq;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Setup
{
    public class BreakdownRuleValidator : ValidationDefEx<BreakdownRule>
    {
        public BreakdownRuleValidator()
        {
            this.DefineUniqueIndex(x => x.Code);

            this.Define(x => x.Code)
                .NotNullableAndNotEmpty();

            this.Define(x => x.RlSteps)
                .NotNullableAndNotEmpty();

            // Both checks run so one pass reports every error; the zero check breaks at the first
            // zero step, so it is reported once. Steps of 60 and 40 pass, while 100 and 0 total
            // 100 but fail on the zero.
            this.ValidateInstance.By((rule, validationContext) =>
            {
                bool res = true;
                if (rule.RlSteps.Sum(x => x.Percentage) != 100)
                {
                    res = false;
                    validationContext.AddInvalid(string.Format(SR.ValidationErrSumOfPercMustBe100, rule.RlSteps.Sum(x => x.Percentage)));
                }

                foreach (var step in rule.RlSteps)
                {
                    if (step.Percentage == 0)
                    {
                        res = false;
                        validationContext.AddInvalid(SR.ValidationErrPercentageCannotBeZero);
                        break;
                    }
                }

                return res;
            });
        }
    }
}
