/*
 * Validates a BankAccountIdentifierCP through the same
 * PaymentSetupValidatorsHelper.IsAccountIdValid check as the bank-side identifier validator, with
 * CounterPartyAccount as the second type argument.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentCounterPartyAccountIdentifierValidator : SetupValidatorBase<BankAccountIdentifierCP, long>
	{
		protected internal override bool IsValid(BankAccountIdentifierCP setup, IConstraintValidatorContext ctx)
		{
			return PaymentSetupValidatorsHelper.IsAccountIdValid<BankAccountIdentifierCP, CounterPartyAccount>(setup, ctx);
		}
	}
}
