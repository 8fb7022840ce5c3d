/*
 * Validates a BankAccountIdentifierC by passing it straight to
 * PaymentSetupValidatorsHelper.IsAccountIdValid, with Account as the second type argument.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentBankAccountIdentifierValidator : SetupValidatorBase<BankAccountIdentifierC, long>
	{
		protected internal override bool IsValid(BankAccountIdentifierC setup, IConstraintValidatorContext ctx)
		{
			return PaymentSetupValidatorsHelper.IsAccountIdValid<BankAccountIdentifierC, Account>(setup, ctx);
		}
	}
}
