/*
 * Validates a payment-transfer JSON payload in two stages. The constructor first registers a
 * not-null-and-not-empty rule on each required payload field. It then registers an instance-level
 * check that casts the payload's Transaction to T and runs three setup validators on the debtor
 * side: the debtor account identifier, the branch of the debtor account's master Account, and that
 * account's owner company. Failures are reported on the outer context under
 * "Participants.AccToDb". Derived validators call ValidateInstance.By again with checks for their
 * own transaction type.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.SCServiceCommunication;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	public class PaymentTransferBaseJsonValidator<TJSON, T, TParticipants, TProperties> : ValidationDefEx<TJSON> 
		where TJSON : PaymentTransferBaseJson
		where T : PaymentTransferBase<TParticipants, TProperties>
		where TParticipants : PaymentTransferBaseParticipants, new()
		where TProperties : PaymentTransferBaseProperties, new()
	{
		public PaymentTransferBaseJsonValidator()
		{
			Define(x => x.TransactionType).NotNullableAndNotEmpty();
			Define(x => x.InitiatingPartyName).NotNullableAndNotEmpty();
			Define(x => x.InitiatingPartyNationalId).NotNullableAndNotEmpty();
			Define(x => x.InitiatingPartyCountryCode).NotNullableAndNotEmpty();
			Define(x => x.DebtorName1).NotNullableAndNotEmpty();
			Define(x => x.DebtorCountryCode).NotNullableAndNotEmpty();
			Define(x => x.DebtorAcctCountryCode).NotNullableAndNotEmpty();
			Define(x => x.DebtorAcctId).NotNullableAndNotEmpty();
			Define(x => x.DebtorAcctType).NotNullableAndNotEmpty();
			Define(x => x.BeneficiaryCode).NotNullableAndNotEmpty();
			Define(x => x.BeneficiaryName).NotNullableAndNotEmpty();
			Define(x => x.BeneficiaryCountryCode).NotNullableAndNotEmpty();
			Define(x => x.CreditorName).NotNullableAndNotEmpty();
			Define(x => x.CreditorCountryCode).NotNullableAndNotEmpty();
			Define(x => x.CreditorAgtBIC).NotNullableAndNotEmpty();
			Define(x => x.CreditorAgtCountryCode).NotNullableAndNotEmpty();
			Define(x => x.CreditorAcctId).NotNullableAndNotEmpty();
			Define(x => x.CreditorAcctType).NotNullableAndNotEmpty();
			Define(x => x.TransactionAmount).NotNullableAndNotEmpty();
			Define(x => x.TransactionAmountDecimalNb).NotNullableAndNotEmpty();
			Define(x => x.TransactionTransfertCurrency).NotNullableAndNotEmpty();
			Define(x => x.TransactionReference).NotNullableAndNotEmpty();
			Define(x => x.TransactionExecutionDate).NotNullableAndNotEmpty();
			Define(x => x.TransactionIntraCompanyIndicator).NotNullableAndNotEmpty();
			Define(x => x.TransactionUrgentIndicator).NotNullableAndNotEmpty();

			// setup validations
			ValidateInstance.By(delegate(TJSON json, NHibernate.Validator.Engine.IConstraintValidatorContext ctx)
			{
				bool res = true;
				// This is a direct cast, so a Transaction that is not a T throws
				// InvalidCastException instead of failing validation; the derived validators use
				// "as" and pass non-matching types.
				var trn = (T)json.Transaction;

				var debID = trn.Participants.DebID;
				// Each check gets its own fresh context, so InvalidMessages holds only that
				// validator's messages when they are copied to the outer context.
				var errCtx1 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				var isValid = new PaymentBankAccountIdentifierValidator().IsValid(debID, errCtx1);
				if (!isValid)
				{
					// The failure is attributed to the identifier's Owner rather than to the
					// identifier itself.
					ctx.AddInvalidLinkedSetup(errCtx1.InvalidMessages, debID.Owner, "Participants.AccToDb");
					res = false;
				}

				// The debtor account is reached through Master and must be an Account, or the cast
				// throws.
				var acc = (Account) trn.Participants.AccToDb.Master;

				var branch = acc.Branch;
				var errCtx2 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				isValid = new PaymentBankBranchValidator().IsValid(branch, errCtx2);
				if (!isValid)
				{
					ctx.AddInvalidLinkedSetup(errCtx2.InvalidMessages, branch, "Participants.AccToDb");
					res = false;
				}

				var company = acc.AccOwner;
				var errCtx3 = new NHibernate.Validator.Engine.ConstraintValidatorContext(string.Empty, string.Empty);
				isValid = new PaymentCompanyValidator().IsValid(company, errCtx3);
				if (!isValid)
				{
					ctx.AddInvalidLinkedSetup(errCtx3.InvalidMessages, company, "Participants.AccToDb");
					res = false;
				}

				// No check returns early, so all three always run and every failure is reported;
				// the result is true only if all passed.
				return res;
			});
		}
	}
}
