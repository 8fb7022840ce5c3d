/*
 * Validates a counterparty. The constructor registers a warning rule, tagged for the warnings
 * context, that flags a counterparty still owning counterparty accounts. IsValid fails a
 * counterparty that is inactive, has no description or has no country, and adds each message
 * before returning false.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentCounterPartyValidator : SetupWithWarningsValidatorBase<ICounterParty, int>
	{
		public PaymentCounterPartyValidator()
		{
			ValidateInstance.By((cp, ctx) => WarningValidation(cp, ctx, id => PaymentSetupValidatorsHelper.IsSetupInUseForPayment((CounterPartyAccount a) => a.AccOwner.Id == id, null)))
				.WithTags(ValidationContexts.WARNINGS_ARR);
		}

		protected internal override bool IsValid(ICounterParty setup, IConstraintValidatorContext ctx)
		{
			if (setup == null) throw new ArgumentNullException(nameof(setup));
			if (ctx == null) throw new ArgumentNullException(nameof(ctx));
			var ok = true;
			// Being active is a hard rule here, so an inactive counterparty never passes IsValid.
			if (!setup.Active)
			{
				ok = false;
				ctx.AddInvalid(SR.ErrCounterpartyShouldBeActive);
			}

			if (string.IsNullOrEmpty(setup.Description))
			{
				ok = false;
				ctx.AddInvalid(SR.ErrDescriptionIsMandatory);
			}

			if (string.IsNullOrWhiteSpace(setup.Country?.Id))
			{
				ok = false;
				ctx.AddInvalid(SR.ErrCountryIsMandatory);
			}

			return ok;
		}
	}
}
