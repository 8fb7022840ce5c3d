namespace BRADEREX.Cash.BL.Setup
{
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.BL.BMT;

    using NHibernate.Validator.Engine;

    using MiroLin.BL;
    using MiroLin.Tools;
    using SR = BRADEREX.Cash.BL.SR;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Validation.CustomValidation.Core;

    /// <summary>
    /// Class validateur du paramétrage des règles de substitution d'un code budget.
    /// </summary>
    public class BudgetCodeSubstitutionRuleValidator : BestMatchTriangleValidator<BudgetCodeSubstitutionRule, int, Account2Cash>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BudgetCodeSubstitutionRuleValidator"/> class.
        /// </summary>
        public BudgetCodeSubstitutionRuleValidator()
        {
            // Start positions begin at 1, matching the property's default.
            DefineComparison<int>(e => e.StartPosition).Compare(Relation.GreaterOrEqualTo, 1);

            Define(x => x.BudgetCode).NotNullable();
            ValidateInstance.By((rule, validationContext) =>
            {
                var valid = true;

                // A value is meaningless without a field to look in.
                if (rule.CashFlowField == null && !string.IsNullOrWhiteSpace(rule.CashFlowFieldValue))
                {
                    valid = false;
                    validationContext.AddInvalid<BudgetCodeSubstitutionRule, string>(SR.ValidationErrCashFlowFieldMustBeFilled, x => x.CashFlowField);
                }

                // Scanning needs both a field and a non-blank value to search.
                if (rule.IsSubstring)
                {
                    if (rule.CashFlowField == null)
                    {
                        valid = false;
                        validationContext.AddInvalid<BudgetCodeSubstitutionRule, string>(SR.ValidationErrCashFlowFieldWithScan, x => x.CashFlowField);
                    }

                    if (string.IsNullOrWhiteSpace(rule.CashFlowFieldValue))
                    {
                        valid = false;
                        validationContext.AddInvalid<BudgetCodeSubstitutionRule, string>(SR.ValidationErrCashFlowFieldValueWithScan, x => x.CashFlowFieldValue);
                    }
                }

                return valid;
            });

            ValidateInstance.By(IsCashFlowFieldTypeValid);
            ValidateInstance.By(IsCashFlowFieldValueValid);
        }

        /// <summary>
        /// Checks if Cash Flow Field is not empty and has correct type.
        /// </summary>
        /// <param name="rule">BudgetCodeSubstitutionRule instance.</param>
        /// <param name="validationContext">The NH validator context.</param>
        /// <returns>True if CF field is correct.</returns>
        private bool IsCashFlowFieldTypeValid(BudgetCodeSubstitutionRule rule, IConstraintValidatorContext validationContext)
        {
            if (rule.CashFlowField == null)
            {
                return true;
            }

            // The field path must end on a string property of a cash flow or a SEPA cash flow; any
            // other type or owner is rejected.
            var cfPropertyPathInfo = new PropertyPathInfo(rule.CashFlowField);

            if (cfPropertyPathInfo.PropertyType == typeof(string))
            {
                if (cfPropertyPathInfo.PropertyEntityType == typeof(Data.CashFlow) || cfPropertyPathInfo.PropertyEntityType == typeof(Data.CashFlowWithSepa))
                {
                    return true;
                }
            }

            validationContext.AddInvalid<BudgetCodeSubstitutionRule, string>(SR.ValidationErrCashFlowFieldMustBeString, x => x.CashFlowField);

            return false;
        }

        /// <summary>
        /// Checks if Cash Flow field value associated to rule is not empty.
        /// </summary>
        /// <param name="rule">BudgetCodeSubstitutionRule instance.</param>
        /// <param name="validationContext">The NH validator context.</param>
        /// <returns>True if CF field value is correct.</returns>
        private bool IsCashFlowFieldValueValid(BudgetCodeSubstitutionRule rule, IConstraintValidatorContext validationContext)
        {
            // Once a field is chosen, a non-blank value becomes required.
            if (rule.CashFlowField == null)
            {
                return true;
            }

            if (!string.IsNullOrWhiteSpace(rule.CashFlowFieldValue))
            {
                return true;
            }

            var cfValueCaption = LocalizationHelper.GetPropertyCaption(typeof(BudgetCodeSubstitutionRule), nameof(BudgetCodeSubstitutionRule.CashFlowFieldValue));
            validationContext.AddInvalid<BudgetCodeSubstitutionRule, string>(string.Format(Cult.Inv(), MiroLin.BL.SR.ValidationErrPropRequired, cfValueCaption), x => x.CashFlowFieldValue);

            return false;
        }
    }
}
