/*
 * Validates a bank branch. The constructor registers a warning rule, tagged for the warnings
 * context, that flags a branch still referenced by treasury, payment or counterparty accounts.
 * IsValid checks the BIC identifier and the country, and records every failure before returning
 * false.
 */
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentBankBranchValidator : SetupWithWarningsValidatorBase<IBankBranch, int>
	{
		public PaymentBankBranchValidator()
		{
			// The three lookups are joined with ||, so the search stops at the first kind of
			// account found for this branch id; only counterparty accounts may have no branch,
			// hence their null check.
			ValidateInstance.By((setup, ctx) => WarningValidation(setup, ctx, id => PaymentSetupValidatorsHelper.IsSetupInUseForTreasury(a => a.Branch.Id == id, null) ||
				PaymentSetupValidatorsHelper.IsSetupInUseForPayment((Account a) => a.Branch.Id == id, null) ||
				PaymentSetupValidatorsHelper.IsSetupInUseForPayment((CounterPartyAccount a) => a.Branch != null && a.Branch.Id == id, null))).WithTags(ValidationContexts.WARNINGS_ARR);
		}

		protected internal override bool IsValid(IBankBranch setup, IConstraintValidatorContext ctx)
		{
			if (setup == null) throw new ArgumentNullException(nameof(setup));
			if (ctx == null) throw new ArgumentNullException(nameof(ctx));

			var ok = true;

			// Only the first identifier whose type code is "BIC" is read; if none exists, bic is
			// null and the mandatory message is added.
			var bic = setup.Identifiers.FirstOrDefault(b => b.Identifier.Type.Code == "BIC")?.Identifier?.IdentifierCode;
			if (string.IsNullOrEmpty(bic))
			{
				ok = false;
				ctx.AddInvalid(SR.ErrBicIdentifierIsMandatory);
			}
			else
			{
				// Accepts exactly 12, 11 or 8 characters, and because \S already covers letters
				// and digits, any non-whitespace character counts: "ABCDEFGH" passes, while a
				// 9-character code gets the length message.
				if (!System.Text.RegularExpressions.Regex.Match(bic, "^([a-zA-Z0-9\\S]{12})$|^([a-zA-Z0-9\\S]{11})$|^([a-zA-Z0-9\\S]{8})$").Success)
				{
					ok = false;
					ctx.AddInvalid(SR.ErrBicIdentifierHasWrongLength);
				}
			}

			if (string.IsNullOrWhiteSpace(setup.Country?.Id))
			{
				ok = false;
				ctx.AddInvalid(SR.ErrCountryIsMandatory, nameof(setup.Country));
			}

			return ok;
		}
	}

}
