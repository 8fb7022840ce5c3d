/*
 * Validates StringToSearchRule in three checks. BankTrnField must be neither null nor empty.
 * StartPosition must be at least 1, so 0 or -1 is refused. The path in BankTrnField must resolve
 * to a property of type string.
 */
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.Cash.BL.Setup
{
	public class StringToSearchRuleValidator : BestMatchTriangleValidator<StringToSearchRule, long, Account2Cash>
	{
		public StringToSearchRuleValidator()
		{
			Define(e => e.BankTrnField).NotNullableAndNotEmpty();
			DefineComparison(e => e.StartPosition).Compare(Relation.GreaterOrEqualTo, 1);

			ValidateInstance.By((rule, validationContext) =>
			{
				// An empty field is refused by the rule above: it has no path to resolve.
				if (string.IsNullOrEmpty(rule.BankTrnField))
					return true;
				// PropertyPathInfo resolves the path text to a property type; any other type, such
				// as an int field, records the message against BankTrnField and makes the instance
				// check return false.
				var propertyPathInfo = new PropertyPathInfo(rule.BankTrnField);
				if (propertyPathInfo.PropertyType != typeof(string))
				{
					validationContext.AddInvalid<StringToSearchRule, string>(
						SR.ValidationErrBnkTrnFieldMustBeString,
						x => x.BankTrnField);
					return false;
				}
				return true;
			});
		}
	}
}
