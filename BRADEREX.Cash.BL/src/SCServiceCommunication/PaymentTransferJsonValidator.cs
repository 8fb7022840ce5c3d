/*
 * Adds creditor-side checks for a PaymentTransfer on top of the inherited debtor checks. A payload
 * whose Transaction is not a PaymentTransfer passes this check unchanged. The creditor identifier,
 * the counterparty that owns the creditor account, and that account's branch are validated only
 * when IsCreOccPrty is false. Failures are reported under "Participants.AccToCr".
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.SCServiceCommunication;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	public class PaymentTransferJsonValidator : PaymentTransferBaseJsonValidator<PaymentTransferJson, PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
	{
		public PaymentTransferJsonValidator()
		{

			ValidateInstance.By(delegate (PaymentTransferJson json, NHibernate.Validator.Engine.IConstraintValidatorContext ctx)
			{
				var trn = json.Transaction as PaymentTransfer;
				if (trn == null)
				{
					return true;
				}
				var res = true;

				var errCtx6 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				var cre = trn.Participants.CreID;
				// Because of the short-circuit, the identifier validator never runs when
				// IsCreOccPrty is true, so errCtx6 stays empty and the check counts as passed.
				var isValid = trn.IsCreOccPrty || new PaymentCounterPartyAccountIdentifierValidator().IsValid(cre, errCtx6);
				if (!isValid)
				{
					ctx.AddInvalidLinkedSetup(errCtx6.InvalidMessages, cre.Owner, "Participants.AccToCr");
					res = false;
				}

				if (!trn.IsCreOccPrty)
				{
					// AccToCr is cast directly rather than through Master, and it must be a
					// CounterPartyAccount or the cast throws.
					var acc2 = (CounterPartyAccount)trn.Participants.AccToCr;

					var cp = acc2.AccOwner;
					var errCtx5 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
					isValid = new PaymentCounterPartyValidator().IsValid(cp, errCtx5);
					if (!isValid)
					{
						ctx.AddInvalidLinkedSetup(errCtx5.InvalidMessages, cp, "Participants.AccToCr");
						res = false;
					}

					var b = acc2.Branch;
					var errCtx7 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
					// A missing branch counts as valid here, unlike the debtor-side branch check
					// in the base validator.
					isValid = b == null || new PaymentBankBranchValidator().IsValid(b, errCtx7);
					if (!isValid)
					{
						ctx.AddInvalidLinkedSetup(errCtx7.InvalidMessages, b, "Participants.AccToCr");
						res = false;
					}
				}

				return res;
			});
		}
	}
}
