/*
 * Validates a company. The constructor registers a warning rule, tagged for the warnings context,
 * that flags a company still owning treasury or payment accounts. IsValid requires a description,
 * a main identifier with a code and a country, and collects every failure before returning.
 */
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentCompanyValidator : SetupWithWarningsValidatorBase<ICompany, int>
	{
		public PaymentCompanyValidator()
		{
			ValidateInstance.By((cmp, ctx) => WarningValidation(cmp, ctx, id => PaymentSetupValidatorsHelper.IsSetupInUseForTreasury(a => a.AccOwner.Id == id, null) ||
																				PaymentSetupValidatorsHelper.IsSetupInUseForPayment((Account a) => a.AccOwner.Id == id, null))).WithTags(ValidationContexts.WARNINGS_ARR);
		}

		protected internal override bool IsValid(ICompany setup, IConstraintValidatorContext ctx)
		{
			if (setup == null) throw new ArgumentNullException(nameof(setup));
			if (ctx == null) throw new ArgumentNullException(nameof(ctx));
			var ok = true;
			// Only a null or empty description fails here; a description of spaces passes, unlike
			// the whitespace test used for the country.
			if (string.IsNullOrEmpty(setup.Description))
			{
				ok = false;
				ctx.AddInvalid(SR.ErrDescriptionIsMandatory);
			}

			//if company identification is not set as main
			if (string.IsNullOrEmpty(setup.Identifiers.FirstOrDefault(i => i.Main)?.Identifier?.IdentifierCode))
			{
				ok = false;
				ctx.AddInvalid(SR.ErrMainIdentifierIsMandatory);
			}

			if (string.IsNullOrWhiteSpace(setup.Country?.Id))
			{
				ok = false;
				// Unlike the branch validator, this message is added without a property name.
				ctx.AddInvalid(SR.ErrCountryIsMandatory);
			}

			return ok;
		}
	}

}
