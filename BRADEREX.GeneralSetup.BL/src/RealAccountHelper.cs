using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	public class RealAccountHelper
	{
		protected RealAccountHelper()
		{
		}

		/// <summary>
		/// Priority: main IBAN, main local, main free-form, then the same three types
		/// without the main flag. Within a step the first match in collection order wins; returns
		/// null if no identifier has one of these types.
		/// </summary>
		protected static IBankAccountIdentifier SelectAid(IReadOnlyCollection<IBankAccountIdentifier> identifiers)
		{
			var aid = identifiers.FirstOrDefault(id => id.Main && id.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban) ??
			          identifiers.FirstOrDefault(id => id.Main && id.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local) ??
			          identifiers.FirstOrDefault(id => id.Main && id.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm) ??
			          identifiers.FirstOrDefault(id => id.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban) ??
			          identifiers.FirstOrDefault(id => id.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local) ??
			          identifiers.FirstOrDefault(id => id.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm);

			return aid;
		}

		public static string AccountIdValueGet(IReadOnlyCollection<IBankAccountIdentifier> identifiers)
		{
			var id = SelectAid(identifiers);
			// Null when no identifier fits.
			return id?.Value;
		}
	}
}
