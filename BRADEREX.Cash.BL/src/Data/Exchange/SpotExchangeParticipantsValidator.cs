/*
 * Validates spot exchange participants: company, counterparty and both main accounts are required.
 * A custom instance check requires both accounts to belong to the company and to have different
 * currencies.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	public class SpotExchangeParticipantsValidator : TransactionParticipantsValidator<SpotExchangeParticipants>
	{
		public SpotExchangeParticipantsValidator()
		{
			Define(x => x.Company)
				.NotNullable();
			Define(x => x.Counterparty)
				.NotNullable();
			Define(x => x.InitialAccount)
				.NotNullable();
			Define(x => x.CntrvAccount)
				.NotNullable();

			// All three checks always run and each adds its own error, so every problem is
			// reported at once; the result is false if any check failed.
			ValidateInstance.By(
				(participants, validationContext) =>
				{
					var bt = true;
					// Through ?. a missing account yields null, which differs from a set company
					// id, so it is reported here as well as by NotNullable.
					if(participants.InitialAccount?.Master.AccOwner.Id != participants.Company?.Id)
					{
						bt = false;
						validationContext.AddInvalid<SpotExchangeParticipants, Account2Cash>(SR.ErrorInitialAccMustBelongToCmp, a => a.InitialAccount);
					}

					if(participants.CntrvAccount?.Master.AccOwner.Id != participants.Company?.Id)
					{
						bt = false;
						validationContext.AddInvalid<SpotExchangeParticipants, Account2Cash>(SR.ErrorCntrvAccMustBelongToCmp, a => a.CntrvAccount);
					}

					if(participants.InitialAccount?.Master.Currency.Id == participants.CntrvAccount?.Master.Currency.Id)
					{
						bt = false;
						validationContext.AddInvalid<SpotExchangeParticipants, Account2Cash>(SR.ErrorCntrvAndInitialAccCcyMustBeDifferent, a => a.CntrvAccount);
					}

					return bt;
				}
			);
		}
	}
}
