/*
 * Defines the treasury transfer payload and its mapper, neither of which adds anything to its
 * base, and a validator for the creditor side of a BalancingTransfer. The validator checks the
 * creditor identifier with the bank account validator, then the owner company and the branch of
 * the master Account behind AccToCr. A payload whose Transaction is not a BalancingTransfer passes
 * this check. Each failure is reported under "Participants.AccToCr", and all three checks run so
 * that every failure is collected.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.SCServiceCommunication;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	public class TreasuryTransferJson : PaymentTransferBaseJson
	{
		public TreasuryTransferJson()
		{
		}
	}

	public class TreasuryTransferSetupMapper : PaymentTransferSetupMapperBase<TreasuryTransferJson>
	{
		public TreasuryTransferSetupMapper()
		{
			// No additional mappings
		}
	}

	public class TreasuryTransferJsonValidator : PaymentTransferBaseJsonValidator<TreasuryTransferJson, BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties>
	{
		public TreasuryTransferJsonValidator()
		{
			ValidateInstance.By(delegate (TreasuryTransferJson json, NHibernate.Validator.Engine.IConstraintValidatorContext ctx)
			{
				var trn = json.Transaction as BalancingTransfer;
				if (trn == null)
				{
					return true;
				}
				var res = true;

				var cre = trn.Participants.CreID;
				var errCtx1 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				// The creditor here is a bank account, so it is checked with the same validator
				// the base uses for the debtor, not the counterparty one.
				var isValid = new PaymentBankAccountIdentifierValidator().IsValid(cre, errCtx1);
				if (!isValid)
				{
					ctx.AddInvalidLinkedSetup(errCtx1.InvalidMessages, cre.Owner, "Participants.AccToCr");
					res = false;
				}

				// As on the debtor side, the account is reached through Master and must be an
				// Account, or the cast throws.
				var accToCr = (Account)trn.Participants.AccToCr.Master;

				var company = accToCr.AccOwner;
				var errCtx3 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				isValid = new PaymentCompanyValidator().IsValid(company, errCtx3);
				if (!isValid)
				{
					ctx.AddInvalidLinkedSetup(errCtx3.InvalidMessages, company, "Participants.AccToCr");
					res = false;
				}

				var branch = accToCr.Branch;
				var errCtx4 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				// Unlike the PaymentTransfer creditor check, a null branch is not skipped here; it
				// is passed straight to the validator.
				isValid = new PaymentBankBranchValidator().IsValid(branch, errCtx4);
				if (!isValid)
				{
					ctx.AddInvalidLinkedSetup(errCtx4.InvalidMessages, branch, "Participants.AccToCr");
					res = false;
				}
				return res;
			});
		}
	}
}
